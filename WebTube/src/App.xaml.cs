/*
 * Catches any exception left unhandled on the UI dispatcher, shows its type name in a message box
 * and lets the application keep running.
 */
using System;
using System.Windows;


namespace WebTube {
    
    
    public partial class App : System.Windows.Application {
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exceptions are handled in the try/catch blocks within the app.")]
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
            MessageBox.Show("WebTube - An unhandled " + e.Exception.GetType().ToString() + " exception was caught and ignored.");
            
            // Marking it handled stops WPF from ending the process.
            e.Handled = true;
        }
    }
}
