/*
 * Shows the application version and takes a license key. The constructor builds VersionName from
 * the shared ViewModel. The OK handler closes the window at once when the shared LicenseObj is
 * already licensed or the key box is empty. Otherwise it submits the key and closes only if that
 * turns the license on.
 */
using System;
using SingletonEx;
using ViewModel;
using AdvancedLogsMarge.General;

namespace AdvancedLogsMarge
{
    /// <summary>
    /// Interaction logic for AboutWin.xaml
    /// </summary>
    public partial class AboutWin
    {
        public string VersionName { get; set; }
        
        public AboutWin()
        {
            InitializeComponent();
            VersionName = "Version: " + Singleton.Instance<ViewModel.ViewModel>().GetVersion();
            
            // VersionName raises no change notice, so it has to be assigned before the window
            // binds to itself here.
            this.DataContext = this; 
            
        }

        private void okBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Singleton.Instance<LicenseObj>().IsLicensed)
                this.Close();
            else
            {
                if (!string.IsNullOrEmpty(licenseTxb.Text))
                {
                    Singleton.Instance<LicenseObj>().DoLicense(licenseTxb.Text);
                    if (Singleton.Instance<LicenseObj>().IsLicensed)
                    {
                        // Drops the unregistered suffix from the main window title before this
                        // window closes.
                        Singleton.Instance<ViewModel.ViewModel>().UpdateTitle();
                        this.Close();
                    }
                }
                else
                    this.Close();
            }
        }
    }
}
