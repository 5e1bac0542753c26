namespace AutoUpdater.Controllers
{
    using System;

    using AutoUpdater.Helpers;
    using AutoUpdater.Library.Settings;
    using AutoUpdater.Models;
    using AutoUpdater.Views;

    /// <summary>
    /// Settings controller.
    /// </summary>
    public sealed class SettingsController : IDisposable
    {
        /// <summary>
        /// Settings.
        /// </summary>
        private readonly SettingsConfigurator _settingsConfigurator;

        /// <summary>
        /// Handler of changed settings.
        /// </summary>
        private readonly EventHandler<EventArgs<Settings>> _settingsChanged;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="settingsConfigurator">Settings.</param>
        /// <param name="settingsChanged">Handler of changed settings.</param>
        public SettingsController(
            SettingsConfigurator settingsConfigurator,
            EventHandler<EventArgs<Settings>> settingsChanged)
        {
            _settingsConfigurator = settingsConfigurator;
            _settingsChanged = settingsChanged;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public void Execute()
        {
            // The dialog shows the saved settings; only its OK calls ChangeSettings.
            using (var settingsForm = new SettingsForm(this, _settingsConfigurator.GetSettings()))
            {
                settingsForm.ShowDialog();
            }
        }

        /// <summary>
        /// Saves and applies the settings.
        /// </summary>
        /// <param name="settings">Settings.</param>
        public void ChangeSettings(Settings settings)
        {
            _settingsConfigurator.SaveSettings(settings);
            _settingsChanged(this, new EventArgs<Settings>(settings));
        }

        /// <cref>IDisposable.Dispose</cref>
        public void Dispose()
        {
            // The dialog is disposed when it closes; nothing else is held.
        }
    }
}
