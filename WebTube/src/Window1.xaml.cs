/*
 * Drives the main window: a username is checked for connectivity, its media list is bound to
 * listView, and chosen items are pushed onto the shared DownloadQueue. The queue's static events
 * feed back into listViewQueue, adding rows, removing them and setting a row's progress bar
 * through the dispatcher. Window_Loaded applies a theme, copies the saved user settings into
 * GlobalSettings.Properties and hands the quality order to VideoFormatManager. Two visual-tree
 * search helpers find the progress bar inside a queue row's template.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WebTube.BLL;


namespace WebTube {
    
    
    public partial class Window1 : System.Windows.Window {
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exceptions are handled in the try/catch blocks within the app.")]
        public Window1() {
            InitializeComponent();
            // These are static events on DownloadQueue, so the window subscribes once for its
            // whole lifetime; they are attached before QueueRobot.Init() so queue events raised
            // after it already reach this window.
            DownloadQueue.OnDownloadAdded += new DownloadQueue.DownloadAdded(this.DownloadQueue_OnDownloadAdded);
            DownloadQueue.OnDownloadRemoved += new DownloadQueue.DownloadRemoved(this.DownloadQueue_OnDownloadRemoved);
            DownloadQueue.OnDownloadProgress += new DownloadQueue.DownloadProgress(this.DownloadQueue_OnDownloadProgress);
            QueueRobot.Init();
            
            this.Title = string.Format("WebTube v{0} Alpha Release - WelviDor.com", this.GetApplicationVersion());
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exceptions are handled in the try/catch blocks within the app.")]
        private void cmdGetMedia_Click(object sender, RoutedEventArgs e) {
            this.GetMediaForUser();
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catch all exceptions and handle them by prompting the user user.")]
        private void GetMediaForUser() {
            // An empty username skips the lookup and only shows a warning; the controls are
            // re-enabled at the end on every path.
            if (!txtUsername.Text.Equals(string.Empty)) {
                this.ToggleGUIWhileGettingMedia(false);
                
                string username = txtUsername.Text;
                
                DownloadUserCollection users = DownloadUserCollection.GetInstance();
                DownloadUser user = new DownloadUser(username);
                
                // Connectivity is checked before any media is requested, so a failed connection
                // leaves listView bound to whatever it showed before.
                ConnectionStatus connectionStatus = user.TestUserConnectivity();
                
                if (connectionStatus.State == ConnectionState.Successful) {
                    user.SetMediaData();
                    // The user is registered in the shared collection so the Download All handler
                    // can later look it up by username.
                    users.AddUser(user);
                    
                    // An empty list replaces the previous user's too, which disables Download All.
                    listView.DataContext = user.Media.AllMedia;
                    
                    if (user.Media.AllMedia.Count == 0) {
                        MessageBox.Show("This user has no videos uploaded.", "WebTube - No Media Available", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else {
                    MessageBox.Show(string.Format("WebTube - Connection unsuccessful.\r\n\r\nReason: {0}\r\nError Info: {1}", connectionStatus.GetStateDescription(), connectionStatus.StateExceptionMessage), "Connection Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else {
                MessageBox.Show("Please specify a valid YouTube username.", "WebTube - Invalid username", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            
            this.ToggleGUIWhileGettingMedia(true);
        }
        
        private void listView_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left) {
                this.DownloadSelectedItem();
            }
        }
        
        private void cmDownload_Click(object sender, RoutedEventArgs e) {
            this.DownloadSelectedItem();
        }
        
        private void DownloadSelectedItem() {
            DownloadItem downloadItem = (DownloadItem)listView.SelectedItem;
            
            if (downloadItem != null) {
                DownloadUserCollection users = DownloadUserCollection.GetInstance();
                users.GetUser(txtUsername.Text);
                
                // The Contains check keeps an item from being queued twice when it is
                // double-clicked or chosen from the menu again.
                if (!DownloadQueue.GetInstance().Contains(downloadItem)) {
                    DownloadQueue.GetInstance().Add(downloadItem);
                }
            }
        }
        
        private void cmdDownloadAll_Click(object sender, RoutedEventArgs e) {
            if (listView.Items.Count > 0) {
                DownloadUserCollection users = DownloadUserCollection.GetInstance();
                // The user is fetched by the text now in txtUsername, and each of its media items
                // is added to the queue in list order.
                DownloadUser user = users.GetUser(txtUsername.Text);
                
                foreach (DownloadItem downloadItem in user.Media.AllMedia) {
                    DownloadQueue.GetInstance().Add(downloadItem);
                }
            }
        }
        
        private void DownloadQueue_OnDownloadAdded(object sender, DownloadItem e) {
            // Adds the queued item as a new row directly, without going through the dispatcher as
            // the other two queue handlers do.
            listViewQueue.Items.Add(e);
        }
        
        private void DownloadQueue_OnDownloadRemoved(object sender, DownloadItem e) {
            // Dispatcher.Invoke runs the removal on the window's UI thread and blocks the raising
            // thread until it finishes, so the handler works when the queue raises the event off
            // the UI thread.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                delegate() {
                    listViewQueue.Items.Remove(e);
                }
            ));
        }
        
        private void DownloadQueue_OnDownloadProgress(object sender, DownloadItem e, int percentProgress) {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                delegate() {
                    // Values outside 0 to 100 are ignored rather than passed to the bar.
                    if (percentProgress >= 0 && percentProgress <= 100) {
                        // Only the first row of listViewQueue is updated, whichever item e is; its
                        // template is searched first for the ContentPresenter and then inside that
                        // for the ProgressBar.
                        ListViewItem container = listViewQueue.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
                        
                        ContentPresenter myContentPresenter = GetFrameworkElementByType<ContentPresenter>(container);
                        
                        ProgressBar progressBar = FindVisualChild<ProgressBar>(myContentPresenter);
                        
                        progressBar.Value = percentProgress;
                    }
                }
            ));
        }
        
        /// <summary>
        /// Depth-first search: each child is tested before its own children, so for children A(B)
        /// and C the order is A, B, C and the first match wins. Any subtype of T counts; a null
        /// start or no match returns null.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject depObj) where T : DependencyObject {
            if (depObj != null) {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++) {
                    DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T) {
                        return (T)child;
                    }
                    
                    T childItem = FindVisualChild<T>(child);
                    if (childItem != null) return childItem;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Unlike FindVisualChild, the test needs the exact type T, and children that are not
        /// FrameworkElements are neither tested nor searched.
        /// </summary>
        private static T GetFrameworkElementByType<T>(FrameworkElement referenceElement) where T : FrameworkElement {
            FrameworkElement foundFrameworkElement = null;
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(referenceElement); i++) {
                foundFrameworkElement = System.Windows.Media.VisualTreeHelper.GetChild(referenceElement, i) as FrameworkElement;
                
                if (foundFrameworkElement != null && foundFrameworkElement.GetType() == typeof(T)) {
                    break;
                }
                else if (foundFrameworkElement != null) {
                    foundFrameworkElement = GetFrameworkElementByType<T>(foundFrameworkElement);
                    if (foundFrameworkElement != null && foundFrameworkElement.GetType() == typeof(T)) {
                        break;
                    }
                }
            }
            
            return foundFrameworkElement as T;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "If window is passed through as null, there are other bigger issues at play.")]
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Load the first theme
            string[] themes = WPF.Themes.ThemeManager.GetThemes();
            // The first theme the manager lists is applied to the whole application.
            WPF.Themes.ThemeManager.ApplyTheme(Application.Current, themes[0]);
            
            // Settings must be in GlobalSettings.Properties before the next line reads the quality
            // order from it, and before the Settings window reads them.
            GlobalSettings.Properties = this.GetUserSettings();
            // The stored quality order is a comma-separated string of VideoFormatType numbers, in
            // the form QualityPrefs saves.
            VideoFormatManager.GetInstance().SetQualityPreferences(GlobalSettings.Properties["QualityPreference"]);
        }
        
        /// <summary>
        /// Retrieves local user settings from the app.config file.
        /// </summary>
        private Dictionary<string, string> GetUserSettings() {
            // Each key matches its Properties.Settings name, and the Settings and QualityPrefs
            // windows write values back under these same keys.
            return new Dictionary<string, string>() {
                {"DownloadDIR", WebTube.Properties.Settings.Default.DownloadDIR},
                {"DownloadRequestTimeoutSecs", WebTube.Properties.Settings.Default.DownloadRequestTimeoutSecs},
                {"ProxyIP", WebTube.Properties.Settings.Default.ProxyIP},
                {"ProxyPort", WebTube.Properties.Settings.Default.ProxyPort},
                {"ProxyUse", WebTube.Properties.Settings.Default.ProxyUse},
                {"RSSFeedPrefix", WebTube.Properties.Settings.Default.RSSFeedPrefix},
                { "QualityPreference", WebTube.Properties.Settings.Default.QualityPreference }
            };
        }
        
        private void mnuExit_Click(object sender, RoutedEventArgs e) {
            Application currentApp = Application.Current;
            currentApp.Shutdown();
        }
        
        private void mnuAbout_Click(object sender, RoutedEventArgs e) {
            
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("WebTube v{0} - WelviDor.com", this.GetApplicationVersion()));
            sb.AppendLine(string.Empty);
            sb.Append("WebTube is a unique tool that allows a user to download YouTube videos from any username, specified by the user. ");
            sb.Append("WebTube will automatically select the highest quality video, and download to a repository based on the users name. ");
            sb.Append("This allows better organisation of media. Aside from this, the videos are renamed according to the title of the movie. ");
            sb.AppendLine("We will therefore have a good idea of what the videos contain, unlike most tools out there.");
            sb.AppendLine(string.Empty);
            sb.AppendLine("This application has been written by Alex Sample. Updates and latest downloads are available from WelviDor.com.");
            
            MessageBox.Show(sb.ToString(), "WebTube - About", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        
        private void mnuAppSettings_Click(object sender, RoutedEventArgs e) {
            // This is the Settings window class, not Properties.Settings; Show opens it modeless,
            // so the main window stays usable.
            Settings userSettings = new Settings();
            userSettings.Show();
        }
        
        private void mnuQualityPrefs_Click(object sender, RoutedEventArgs e) {
            // Also modeless; its saved order is passed to VideoFormatManager as well as being
            // stored.
            QualityPrefs userPrefs = new QualityPrefs();
            userPrefs.Show();
        }
        
        private string GetApplicationVersion() {
            string applicationVersion = string.Empty;
            Version v = new System.Reflection.AssemblyName(typeof(Window1).Assembly.FullName).Version;
            applicationVersion = string.Format("{0}.{1}", v.Major, v.Minor);
            
            return applicationVersion;
        }
        
        private void listView_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
            // Marking the event handled stops the context menu from opening when the list is empty
            // or no row is selected.
            if (listView.Items.Count == 0) {
                e.Handled = true;
            }
            
            if (listView.SelectedItem == null) {
                e.Handled = true;
            }
        }
        
        private void txtUsername_KeyUp(object sender, KeyEventArgs e) {
            // Pressing Enter in the username box runs the same fetch as the Get Media button.
            if (e.Key == Key.Return) {
                GetMediaForUser();
            }
        }
        
        private void ToggleGUIWhileGettingMedia(bool enable) {
            cmdGetMedia.IsEnabled = enable;
            listView.IsEnabled = enable;
        }
        
        private void listView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // Runs whenever GetMediaForUser rebinds listView; the new value must be a
            // List<DownloadItem>, and Download All is enabled only when it holds items.
            cmdDownloadAll.IsEnabled = ((List<DownloadItem>)e.NewValue).Count > 0;
        }
    }
}
