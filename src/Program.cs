namespace AutoUpdater
{
    using System;
    using System.Windows.Forms;
    using System.Threading;

    using AutoUpdater.Controllers;
    using AutoUpdater.Helpers;
    using AutoUpdater.Properties;

    /// <summary>
    /// Main class.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Mutex for start one copy.
        /// </summary>
        private static Mutex _mutex;

        /// <summary>
        /// Check another copy alredy started.
        /// </summary>
        /// <returns>True - another copy alredy started, false - else.</returns>
        private static bool AnotherCopyStarted()
        {
            bool createdNew;
            // The product name is the mutex name; the field keeps the mutex reachable while the
            // program runs.
            _mutex = new Mutex(false, Application.ProductName, out createdNew);
            // createdNew is false when another process already holds a mutex of that name.
            return !createdNew;
        }

        /// <summary>
        /// Main entry point.
        /// </summary>
        /// <param name="args">Arguments.</param>
        [MTAThread]
        private static void Main(string[] args)
        {
            // Only the first argument is read; others are ignored.
            var arg = args.Length > 0 ? args[0] : string.Empty;
            // With -go the portal is opened without the single-instance check, tray or controller.
            if (arg == "-go")
            {
                BrowserHelper.Start(Resources.SiteMainUrl);
                return;
            }

            // check another copy not alredy started
            if (AnotherCopyStarted())
            {
                // show message about start another copy
                MessageBox.Show(
                    Resources.ProgramAlreadyStartedMessage,
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                // close another copy
                Application.Exit();
                // Both exits run with no message loop yet; the return ends the process.
                Application.ExitThread();
                return;
            }

            // Visual styles must be enabled before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // main controller
            using (var controller = new MainController())
            {
                // The using disposes the controllers after the message loop ends.
                controller.Execute();
            }
        }
    }
}
