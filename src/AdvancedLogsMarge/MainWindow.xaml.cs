/*
 * Code-behind for the main window. It binds to the shared ViewModel singleton and passes menu and
 * button clicks to it, or shuts the application down, or opens the About window.
 */
using AdvancedLogsMarge.General;
using CsvGen;
using Helper;
using SingletonEx;
using ViewModel;

namespace AdvancedLogsMarge
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow1
    {
        private ViewModel.ViewModel _viewModel;

        

        public MainWindow1()
        {
            InitializeComponent();
            // Singleton.Instance hands out one shared object, so this window and LogHandler's
            // completion handler update the same view model.
            _viewModel = Singleton.Instance<ViewModel.ViewModel>();

            DataContext = _viewModel;
            
            
        }

        private void exitBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void aboutBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var about=new AboutWin();
            // ShowDialog blocks this window until About closes; About_Click below uses Show, which
            // does not block.
            about.ShowDialog();
        }


        private void exitMni_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void savePatternAsMni_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Commands reach the view model as string names that ToolBarCommands dispatches on.
            _viewModel.ToolBarCommands("savePatternAs");
        }

        
        private void loadPatternMni_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _viewModel.ToolBarCommands("loadPattern");
        }

        private void About_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var about=new AboutWin();
            about.Show();
        
        }
        

        

        private void addSearchPatternBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The regex and date format typed into regexControl become a new search pattern in the
            // view model.
            _viewModel.AddSearchPattern(regexControl.RexExPattern, regexControl.DateTimeFormat);
                
        }
        
    }
}
