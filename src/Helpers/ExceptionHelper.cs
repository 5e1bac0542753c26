namespace AutoUpdater.Helpers
{
    using System;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;

    using AutoUpdater.Controllers;
    using AutoUpdater.Properties;

    /// <summary>
    /// Helper for exceptions.
    /// </summary>
    public sealed class ExceptionHelper
    {
        /// <summary>
        /// Runs the method and shows what it throws.
        /// </summary>
        /// <param name="owner">Controller that shows the messages.</param>
        /// <param name="action">Method.</param>
        public static void DoSafeMethod(MainController owner, Action action)
        {
            try
            {
                action();
            }
            catch (WebException)
            {
                // An unreachable server and an error answer alike are shown as a connection error.
                owner.ShowMessage(
                    Resources.ConnectionErrorTitle,
                    Resources.UrlNotFoundConnectionErrorMessage,
                    ToolTipIcon.Error);
            }
            catch (Exception exception)
            {
                owner.ShowMessage(Resources.ErrorTitle, exception.Message, ToolTipIcon.Error);
            }
        }

        /// <summary>
        /// Runs the method off the UI thread and shows what it throws.
        /// </summary>
        /// <param name="owner">Controller that shows the messages.</param>
        /// <param name="action">Method.</param>
        public void DoAsyncSafeMethod(MainController owner, Action action)
        {
            // A background thread does not keep the process alive after Exit.
            var thread = new Thread(() => DoSafeMethod(owner, action));
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
