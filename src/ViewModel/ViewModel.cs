/*
 * View model for the main window. It holds the list of log files to merge and the list of
 * regex/time-format patterns, and routes every toolbar button through one string-keyed command.
 * The constructor loads patterns from TimeStampPatterns.txt beside the executable, takes the
 * shared LogHandler and LicenseObj singletons, checks integrity and license, and sets the title.
 * Patterns are saved one per line as regex, delimiter, format, which is the order GetFormats reads
 * back. A Scan passes an output path, the file names and a copy of the patterns to
 * LogHandler.MargeLogs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Text;
using AdvancedLogsMarge.General;
using ObservableCollectionExtention;
using AdvancedLogsMerge;
using SingletonEx;
using ViewModelBase;
using RelayCommand;
using CsvGen;
using Helper;



namespace ViewModel
{
    /// <summary>
    /// The class is used as Viw model for the Main windov (.xaml)
    /// </summary>
    public class ViewModel : ViewModelBase.ViewModelBase
    {
        /// <summary>
        /// GetVersion returns this value, and the About window displays it.
        /// </summary>
        private const string VERSION = "1.0";
        #region Members

        /// <summary>
        /// This is the same shared instance the About window licenses, so a key entered there
        /// changes the IsLicensed value read here.
        /// </summary>
        private LicenseObj _licObj;
        /// <summary>
        /// The shared handler that runs the merge; its InProgress and StopScanning members drive
        /// the progress bar and the stop command.
        /// </summary>
        private LogHandler _logHandler;
        /// <summary>
        /// Full path of the default pattern file, set once in the constructor and used by both
        /// startup loading and the savePattern command.
        /// </summary>
        private readonly string PATTERN_CONFIG_FILE;
        /// <summary>
        /// Public backing field behind PatternList. Scan iterates this field directly, so assigning
        /// a new PatternList also changes what Scan reads.
        /// </summary>
        public ObservableCollectionExt<TimeFromat> _patternList = new ObservableCollectionExt<TimeFromat>();
        public ObservableCollectionExt<string> _fileList = new ObservableCollectionExt<string>();

        private TimeFromat _selectedPattern;
        private string _selectedFileName;

        /// <summary>
        /// Static, so one captured grid is shared by every ViewModel instance. ScrollToLastItem
        /// reads it without a null check, so the attached property must be set before it runs.
        /// </summary>
        private static System.Windows.Controls.DataGrid dataGrid = null;

        /// <summary>
        /// Created on the first read of SetToolBarAction and reused after that.
        /// </summary>
        private ICommand _toolBarAction;
        #endregion

        #region Properties

        /// <summary>
        /// Property "Title" set|get
        /// </summary>
        public String Title { get; set; }

        /// <summary>
        /// EditPattern and EditFormat have no change notice of their own; the SelectedPattern
        /// setter raises it for them.
        /// </summary>
        public String EditPattern { get; set; }

        public String EditFormat { get; set; }
       
        public ObservableCollectionExt<TimeFromat> PatternList {
            get
            {  return _patternList;}
            set
            {
                _patternList = value;
            }
        }

        public ObservableCollectionExt<string> FileList
        {
            get{return _fileList;}
            set{_fileList = value;}
        }


        public TimeFromat SelectedPattern 
        {
            get { return _selectedPattern; }
            // Setting null leaves EditPattern and EditFormat at their old values but still raises
            // both notices. delPatternFromList assigns an empty pattern instead, so both edit
            // boxes clear.
            set
            {
                _selectedPattern = value;
                if (value != null)
                {
                    EditPattern = value.RegexPattern;
                    EditFormat = value.Format;
                }
                OnPropertyChanged("EditPattern");
                OnPropertyChanged("EditFormat");
            }
        }
        /// <summary>
        /// This property raises no change notice; the view writes it and delFile reads it.
        /// </summary>
        public string SelectedFileName
        {
            get { return _selectedFileName; }
            set
            {
                _selectedFileName = value;
            }
        }

        /// <summary>
        /// Holds a Visibility name as text, "Visible" or "Hidden", for the binding to convert.
        /// </summary>
        public string ProgressBarVisibility { get; set; }
        #endregion

        #region Creator
        /// <summary>
        /// Constructor
        /// </summary>
        public ViewModel()
        {
            // BaseDirectory ends with a path separator, so plain concatenation gives a file beside
            // the executable.
            PATTERN_CONFIG_FILE = AppDomain.CurrentDomain.BaseDirectory + "TimeStampPatterns.txt";

            // GetFormats returns null for a missing file, so the list starts empty. A line without
            // the delimiter makes it throw, which escapes this constructor.
            var filePatternList = HelperClass.GetFormats(PATTERN_CONFIG_FILE);
            if (filePatternList != null)
                PatternList.AddRange(filePatternList);

            _logHandler = Singleton.Instance<LogHandler>();
            
            ProgressBarVisibility = "Hidden";
            _licObj = Singleton.Instance<LicenseObj>();

            // Shutdown only requests an exit, so the constructor keeps going and still runs the
            // license check and sets the title.
            if (!_licObj.VerifyIntegrity())
                Application.Current.Shutdown();

            // ValidateLicense has to run before IsLicensed is read for the title below.
            _licObj.ValidateLicense();
            
            Title = "Advanced Logs Merge";
            if (!_licObj.IsLicensed)
              Title += " - Unregistered version";
            
            OnPropertyChanged("Title");
            
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get version
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            return VERSION;
        }

        /// <summary>
        /// update window title, after registration
        /// </summary>
        public void UpdateTitle()
        {
            // Removes the suffix the constructor adds for unlicensed runs; a title without it is
            // left as it is.
            Title = Title.Replace(" - Unregistered version", "");
            OnPropertyChanged("Title");
        }
        
        /// <summary>
        /// delegate all event to ToolBarCommands method
        /// </summary>
        public ICommand SetToolBarAction
        {
            get
            {
                if (_toolBarAction == null)
                    _toolBarAction = new RelayCommand<string>(ToolBarCommands);
                return _toolBarAction;
            }
        }

        /// <summary>
        /// Execute a given command,
        /// </summary>
        /// <param name="command"></param>
        public void ToolBarCommands(string command)
        {
            
            
            // Each button passes its command name; an unknown name falls to default and does
            // nothing.
            switch (command)
            {
                 case "clearFileList":
                    ClearFileList();
                    break;
                case "addFile":
                    AddFile();
                    break;
                 case "delFile":
                    // Removes the first entry equal to the selected file name, if one exists.
                    FileList.Remove(SelectedFileName);
                    OnPropertyChanged("FileList");
                    break;
                case "clearPatternList":
                    PatternList.Clear();
                    OnPropertyChanged("PatternList");
                    break;
                case "delPatternFromList":
                    PatternList.Remove(SelectedPattern);
                    // A blank pattern, rather than null, also clears EditPattern and EditFormat
                    // through the SelectedPattern setter.
                    SelectedPattern = new TimeFromat(string.Empty, string.Empty);
                    OnPropertyChanged("PatternList");
                    break;
                case "savePattern":
                    var answer = HelperClass.ShowWarningMessageBox("Overwrite Pattern list?");
                    if (!answer)
                        break;

                    StringBuilder builderPatternList = new StringBuilder();
                    foreach (var pattern in PatternList)
                    {
                        // Each line is regex, delimiter, format, matching the item[0]/item[1]
                        // order GetFormats uses when reading.
                        builderPatternList.AppendLine(pattern.RegexPattern+HelperClass.delimiter+pattern.Format);
                    }
                    // SaveTextTofile catches its own errors, and the confirmation below is shown
                    // either way.
                    HelperClass.SaveTextTofile(PATTERN_CONFIG_FILE, builderPatternList.ToString());
                    HelperClass.ShowMessageBox("Pattern List Updated");
                    break;
                case "savePatternAs":
                    StringBuilder builder = new StringBuilder();
                    foreach (var pattern in PatternList)
                    {
                        builder.AppendLine(pattern.RegexPattern + HelperClass.delimiter + pattern.Format);
                    }
                    // An empty file name makes SaveTextTofile ask for a path; cancelling that
                    // dialog writes nothing.
                    HelperClass.SaveTextTofile(string.Empty, builder.ToString());
                    break;
                case "loadPattern":
                    var filename = HelperClass.OpenFile();
                    if (String.IsNullOrEmpty(filename))
                        break;
                    List<TimeFromat> patternList = null;
                    try
                    {
                        patternList = HelperClass.GetFormats(filename);
                    }
                    catch (Exception ex)
                    {
                        // A line without the delimiter, or a file that cannot be read, loads nothing.
                        HelperClass.ShowMessageBox(ex.Message);
                    }
                    // Loaded patterns are appended to the current list, not replacing it.
                    // GetFormats returns null for a missing file, and nothing is loaded.
                    if (patternList == null)
                        break;
                    foreach (TimeFromat timeFromat in patternList)
                    {
                        PatternList.Add(timeFromat);
                    }
                    break;
                case "Scan":
                    // Both lists must be non-empty, otherwise only a message is shown.
                    bool result = (FileList.Count != 0) && (PatternList.Count != 0);
                    if (!result)
                        HelperClass.ShowMessageBox("Please add files & Patterns");
                    else
                    {
                        if (!_licObj.IsLicensed)
                            MessageBox.Show("Unregistered version will merge the first 100 lines.", "Unregistered version limitation");
                        // Copies the patterns into a separate plain list before handing them to
                        // MargeLogs.
                        var timeList = new List<TimeFromat>();
                        foreach (var pattern in _patternList)
                        {
                            timeList.Add(pattern);
                        }
                        // The save dialog opens here. Its path, which is empty if the dialog was
                        // cancelled, goes straight to MargeLogs.
                        _logHandler.MargeLogs(HelperClass.SaveFileDialog("Log file", "*.txt"),
                            FileList.GetAsStringList(), timeList);
                        // Reads InProgress right after MargeLogs returns, so the bar shows only if
                        // the handler still reports work at that moment.
                        UpdateProgressBarVisibility();
                    }
                    break;
                case "StopScan":
                    // This only sets a flag on the shared handler; when scanning actually stops is
                    // up to LogHandler.
                    _logHandler.StopScanning = true;
                    break;
                case "OpenEditor":
                    var window = new Date_Time_Fromat();
                    // ShowDialog blocks this command until the format window closes.
                    window.ShowDialog();
                    break;
                default:
                    break;
            }
            
            
        }

        public void UpdateProgressBarVisibility()
        {
            if (_logHandler.InProgress)
                ProgressBarVisibility = "Visible";
            else
                ProgressBarVisibility = "Hidden";
            OnPropertyChanged("ProgressBarVisibility");
        }
        /// <summary>
        /// Add a new seach pattern to the given list
        /// </summary>
        /// <param name="regex"></param>
        /// <param name="datePattern"></param>
        public void AddSearchPattern(string regex, string datePattern)
        {
            // Both texts must be non-empty, otherwise nothing is added and no notice is raised.
            if (!string.IsNullOrEmpty(regex) && !string.IsNullOrEmpty(datePattern))
            {
                // TimeFromat takes the format first and the regex second, the same order
                // GetFormats uses.
                PatternList.Add(new TimeFromat(datePattern, regex));
                OnPropertyChanged("PatternList");
            }
        }
        #endregion

        #region Events

        #endregion

        #region Private methods

        /// <summary>
        /// Add file to the list 
        /// </summary>
        private void AddFile()
        {
            // Multi-select dialog. Cancelling returns no names and the list stays unchanged,
            // though the change notice below is still raised.
            var files = HelperClass.OpenFileDialog();
            foreach (var file in files)
            {
                if (!string.IsNullOrEmpty(file))
                    FileList.Add(file);
            }
            OnPropertyChanged("FileList");
            
        }

        /// <summary>
        /// Clear selected files list 
        /// </summary>
        private void ClearFileList()
        {
            // This swaps in a new collection instead of clearing the old one, so the binding only
            // sees the change through the notice below.
            FileList = new ObservableCollectionExt<string>();
            OnPropertyChanged("FileList");
        }


        private void ScrollToLastItem()
        {
            if (dataGrid.Items.Count > 0)
            {
                // Expects the grid's first visual child to be a Decorator holding a ScrollViewer,
                // as in the default DataGrid template. Any other shape skips the scroll.
                var border = VisualTreeHelper.GetChild(dataGrid, 0) as Decorator;
                if (border != null)
                {
                    var scroll = border.Child as ScrollViewer;
                    if (scroll != null)
                    {
                        scroll.ScrollToEnd();
                    }
                }
            }
        }

        #endregion

        #region Attached Properties
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {            
            // Keeps the last grid assigned through the attached property, or null when the target
            // is not a DataGrid.
            dataGrid = obj as DataGrid;           
        }

        

        /// <summary>
        /// Attached property named DataGrid. Setting it in XAML calls OnDataGridChanged, which is
        /// how the static field receives its grid.
        /// </summary>
        public static readonly DependencyProperty DataGridProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(DataGrid), typeof(ViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        public static void SetDataGrid(DependencyObject element, DataGrid value)
        {
            element.SetValue(DataGridProperty, value);
        }

        public static DataGrid GetDataGrid(DependencyObject element)
        {
            return (DataGrid)element.GetValue(DataGridProperty);
        }
        #endregion
    }
}
