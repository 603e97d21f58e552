using System;
using System.Windows;
using WebTube.BLL;


namespace WebTube {
    
    
    public partial class Settings : System.Windows.Window {
        
        public Settings() {
            InitializeComponent();
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "If settings is passed through as null, there are other bigger issues at play.")]
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            PopulateSettings();
        }
        
        /// <summary>
        /// Populates the GUI with settings from the local config.
        /// </summary>
        private void PopulateSettings() {
            txtDownloadDir.Text = GlobalSettings.Properties["DownloadDIR"];
            // ProxyUse is stored as text, so Convert.ToBoolean throws on anything other than
            // "True" or "False", ignoring case.
            bool? proxyUse = Convert.ToBoolean(GlobalSettings.Properties["ProxyUse"]);
            chkProxyUse.IsChecked = proxyUse;
            txtProxyAddress.Text = GlobalSettings.Properties["ProxyIP"];
            txtProxyPort.Text = GlobalSettings.Properties["ProxyPort"];
            
            // The proxy fields are enabled only while the checkbox is ticked, both on load and
            // through the Checked and Unchecked handlers.
            txtProxyAddress.IsEnabled = txtProxyPort.IsEnabled = proxyUse.Value;
        }
        
        private void btnSave_Click(object sender, RoutedEventArgs e) {
            string errorMessage = string.Empty;
            
            bool valid = ValidateSettings(out errorMessage);
            
            if (valid) {
                // Each value goes both to GlobalSettings, for the running session, and to the
                // saved user settings, so the two stay the same.
                WebTube.Properties.Settings.Default.DownloadDIR = GlobalSettings.Properties["DownloadDIR"] = txtDownloadDir.Text;
                // IsChecked.ToString() writes "True" or "False", the same form PopulateSettings
                // reads back.
                WebTube.Properties.Settings.Default.ProxyUse = GlobalSettings.Properties["ProxyUse"] = chkProxyUse.IsChecked.ToString();
                WebTube.Properties.Settings.Default.ProxyIP = GlobalSettings.Properties["ProxyIP"] = txtProxyAddress.Text;
                WebTube.Properties.Settings.Default.ProxyPort = GlobalSettings.Properties["ProxyPort"] = txtProxyPort.Text;
                
                WebTube.Properties.Settings.Default.Save();
                
                this.Close();
            }
            else {
                MessageBox.Show(errorMessage, "WebTube - Settings Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        
        private bool ValidateSettings(out string errorMessage) {
            bool valid = true;
            errorMessage = string.Empty;
            
            // Validate that the path is valid. This will consult the operating system, this is not a simple regex check
            if (!FileSanitizer.IsValidDirectory(txtDownloadDir.Text)) {
                errorMessage = "The directory path you have entered is invalid.\r\n\r\nIf this is valid, please check that:\r\n1. You have sufficient security privileges for the directory you have specified.\r\n2. You have given this application adequate security privileges. Please try re-running this application as an administrative user.";
                return false;
            }
            
            // If the user selected to use a proxy, the following criteria must be met
            if (chkProxyUse.IsChecked.Value) {
                // The proxy IP and proxy port cannot be empty
                if (txtProxyAddress.Text.Equals(string.Empty) || txtProxyPort.Text.Equals(string.Empty)) {
                    errorMessage = "Please specify a proxy address and port when using a proxy server.";
                    return false;
                }
                
                // The proxy port must be a valid number
                int portNum = 0;
                // Only numeric form is checked here, so a value such as 0 or 70000 is still
                // accepted.
                if (!int.TryParse(txtProxyPort.Text, out portNum)) {
                    errorMessage = "The proxy port must be a valid number when using a proxy server.";
                    return false;
                }
            }
            
            return valid;
        }
        
        /// <summary>
        /// When the proxy is enabled, the proxy settings buttons should be accessible
        /// </summary>
        private void chkProxyUse_Checked(object sender, RoutedEventArgs e) {
            txtProxyAddress.IsEnabled = txtProxyPort.IsEnabled = chkProxyUse.IsChecked.Value;
        }
        
        /// <summary>
        /// When the proxy is disabled, the proxy settings buttons should not be accessible
        /// </summary>
        private void chkProxyUse_Unchecked(object sender, RoutedEventArgs e) {
            txtProxyAddress.IsEnabled = txtProxyPort.IsEnabled = chkProxyUse.IsChecked.Value;
        }
    }
}
