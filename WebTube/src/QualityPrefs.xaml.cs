using System.Windows;
using WebTube.BLL;


namespace WebTube {
    public partial class QualityPrefs : System.Windows.Window {
        
        public QualityPrefs() {
            InitializeComponent();
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "If prefs are passed through as null, there are other bigger issues at play.")]
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            foreach (VideoFormatType type in VideoFormatManager.QualityPreference) {
                lstQualities.Items.Add(type);
            }
        }
        
        private void btnMoveUp_Click(object sender, RoutedEventArgs e) {
            int selectedItemIndex = lstQualities.SelectedIndex;
            
            // If an item has been selected and its not the first item, it can be moved up
            if (selectedItemIndex != -1 && selectedItemIndex != 0) {
                // Get the item and remove it
                VideoFormatType previousItem = (VideoFormatType)lstQualities.SelectedItem;
                // The item is removed and then inserted one place earlier; the selection is set
                // again because removing it clears the selection.
                lstQualities.Items.RemoveAt(selectedItemIndex);
                
                // Add it back at the previous position
                lstQualities.Items.Insert(selectedItemIndex - 1, previousItem);
                lstQualities.SelectedIndex = selectedItemIndex - 1;
            }
        }
        
        private void btnMoveDown_Click(object sender, RoutedEventArgs e) {
            int selectedItemIndex = lstQualities.SelectedIndex;
            
            // If an item has been selected and its not the last item, it can be moved down
            if (selectedItemIndex != -1 && selectedItemIndex != (lstQualities.Items.Count - 1)) {
                // Get the item and remove it
                VideoFormatType nextItem = (VideoFormatType)lstQualities.SelectedItem;
                // The same remove-and-insert as Move Up, one place later; the bounds check stops
                // the last item from moving past the end.
                lstQualities.Items.RemoveAt(selectedItemIndex);
                
                // Add it back at the next position
                lstQualities.Items.Insert(selectedItemIndex + 1, nextItem);
                lstQualities.SelectedIndex = selectedItemIndex + 1;
            }
        }
        
        private void btnSave_Click(object sender, RoutedEventArgs e) {
            // Format the new settings and save the changes
            string settings = string.Empty;
            foreach (VideoFormatType type in lstQualities.Items) {
                // The list is saved as comma-separated integer enum values in display order, for
                // example "38,37,22".
                settings += (int)type + ",";
            }
            if (settings.Length > 0) {
                // This trims the trailing comma; with an empty list the saved string stays empty.
                settings = settings.Remove(settings.Length - 1, 1);
            }
            
            // The format manager is updated before saving, so the new order applies at once
            // without a restart.
            VideoFormatManager.GetInstance().SetQualityPreferences(settings);
            
            // Update the local config
            GlobalSettings.Properties["QualityPreference"] = settings;
            WebTube.Properties.Settings.Default.QualityPreference = settings;
            WebTube.Properties.Settings.Default.Save();
            
            // Close the window
            this.Close();
        }
    }
}
