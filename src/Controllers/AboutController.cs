namespace AutoUpdater.Controllers
{
    using System;

    using AutoUpdater.Views;

    /// <summary>
    /// About controller.
    /// </summary>
    public sealed class AboutController : IDisposable
    {
        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            using (var aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
            }
        }

        /// <cref>IDisposable.Dispose</cref>
        public void Dispose()
        {
            // The window is disposed when it closes; nothing else is held.
        }
    }
}
