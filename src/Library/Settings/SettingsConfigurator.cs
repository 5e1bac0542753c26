namespace AutoUpdater.Library.Settings
{
    using System.Configuration;

    /// <summary>
    /// Settings in the program's config file.
    /// </summary>
    public sealed class SettingsConfigurator
    {
        /// <summary>
        /// Section name in the config file.
        /// </summary>
        private const string SECTION_NAME = "autoUpdater";

        /// <summary>
        /// Config file.
        /// </summary>
        private readonly Configuration _configuration;

        /// <summary>
        /// Section.
        /// </summary>
        private readonly AutoUpdaterConfigurationSection _section;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SettingsConfigurator()
        {
            // The program's own .exe.config, declared by App.config.
            _configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            _section = (AutoUpdaterConfigurationSection)_configuration.GetSection(SECTION_NAME);
        }

        /// <summary>
        /// Gets or sets the time of the last check, ticks; setting saves it.
        /// </summary>
        public long LastUpdate
        {
            get
            {
                return _section.LastUpdate;
            }

            set
            {
                _section.LastUpdate = value;
                _configuration.Save(ConfigurationSaveMode.Modified);
            }
        }

        /// <summary>
        /// Gets the current settings.
        /// </summary>
        /// <returns>Settings.</returns>
        public Models.Settings GetSettings()
        {
            return new Models.Settings
                {
                    PeriodicallyCheck = _section.PeriodicallyCheck,
                    LoadOnStartup = _section.LoadOnStartup
                };
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="settings">Settings.</param>
        public void SaveSettings(Models.Settings settings)
        {
            _section.PeriodicallyCheck = settings.PeriodicallyCheck;
            _section.LoadOnStartup = settings.LoadOnStartup;
            _configuration.Save(ConfigurationSaveMode.Modified);
        }
    }
}
