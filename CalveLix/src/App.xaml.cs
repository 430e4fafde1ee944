/*
 * Starts the WPF app by showing a splash window, then swaps in the main window on the UI thread
 * after a three-second background delay. A dispatcher-level handler catches unhandled UI-thread
 * exceptions, shows a crash report with version, message, stack trace, inner exception and runtime
 * version, copies that text to the clipboard, and shuts down.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace CalveLix
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Hooked in the constructor so UI-thread exceptions during startup are caught too;
            // exceptions thrown inside the background task do not reach this handler.
            Dispatcher.UnhandledException += AppDispatcherUnhandledException;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var splashScreen = new CustomSplashScreen();
            MainWindow = splashScreen;
            splashScreen.Show();

            Console.WriteLine(@"Version: {0}", Environment.Version.ToString());
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(3000);
                // Ps. only UI thread is allowed to accsess UI elements, Calling Dispatch to return it back to the UI thread.
                Dispatcher.Invoke(() =>
                {
                    var mainWindow = new MainWindow();
                    // Reassigned before the splash closes, so MainWindow never refers to a closed
                    // window.
                    MainWindow = mainWindow;
                    mainWindow.Show();
                    splashScreen.Close();
                });
            });
        }

        private void AppDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            var innerException = "";
            if (e.Exception.InnerException != null)
            {
                innerException = e.Exception.InnerException.ToString();
            }

            // Suppresses the default crash so the dialog can run; Shutdown still ends the app
            // afterwards.
            e.Handled = true;
            var version = Assembly.GetAssembly(typeof(MainWindow)).GetName().Version.ToString();
            var errorMessage = string.Format("CalveLix - V.{0}\nAn application error occurred.\n\nError:\n{1}\nStack trace:\n{2}\nInnerException:\n{3}\n.NET version\n{4}", 
                version,
                e.Exception.Message,
                e.Exception.StackTrace, 
                innerException,
                System.Environment.Version.ToString());

            var crashReport = new CrashReport(errorMessage);
            crashReport.ShowDialog();
            // Runs only once the user closes the modal report.
            Clipboard.SetText(errorMessage);
            Current.Shutdown();
        }
    }
}
