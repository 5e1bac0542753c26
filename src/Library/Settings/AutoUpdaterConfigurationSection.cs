namespace AutoUpdater.Library.Settings
{
    using System.Configuration;
    
    using global::Helpers;

    /// <summary>
    /// Configuration section.
    /// </summary>
    public class AutoUpdaterConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Last update field.
        /// </summary>
        private const string LAST_UPDATE = "lastUpdate";

        /// <summary>
        /// Periodically check field.
        /// </summary>
        private const string PERIODICALLY_CHECK = "periodicallyCheck";

        /// <summary>
        /// Load on startup field.
        /// </summary>
        private const string LOAD_ON_STARTUP = "loadOnStartup";

        /// <summary>
        /// Check update path field.
        /// </summary>
        private const string CHECK_UPDATE_PATH = "updateUrl";


        /// <summary>
        /// Gets a value indicating whether [periodically check].
        /// </summary>
        [ConfigurationProperty(PERIODICALLY_CHECK, DefaultValue = "false", IsRequired = true)]
        public bool PeriodicallyCheck
        {
            // The stored value is read as text and parsed; anything unparseable counts as false.
            get
            {
                return this[PERIODICALLY_CHECK].ToString().ToBool(false);
            }

            set
            {
                // Setting changes only the in-memory section; it persists only when the
                // configuration is saved.
                this[PERIODICALLY_CHECK] = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [load on startup].
        /// </summary>
        [ConfigurationProperty(LOAD_ON_STARTUP, DefaultValue = "false", IsRequired = true)]
        public bool LoadOnStartup
        {
            get
            {
                // Same parsing as PeriodicallyCheck; unparseable text gives false.
                return this[LOAD_ON_STARTUP].ToString().ToBool(false);
            }

            set
            {
                this[LOAD_ON_STARTUP] = value;
            }
        }

        /// <summary>
        /// Gets the check update path.
        /// </summary>
        [ConfigurationProperty(CHECK_UPDATE_PATH, DefaultValue = "", IsRequired = true)]
        public string UpdateUrl
        {
            get
            {
                // An unset URL gives the empty-string default, which callers must treat as
                // missing.
                return this[CHECK_UPDATE_PATH].ToString();
            }

            set
            {
                this[CHECK_UPDATE_PATH] = value;
            }
        }

        /// <summary>
        /// Gets the last update.
        /// </summary>
        [ConfigurationProperty(LAST_UPDATE, DefaultValue = 0L, IsRequired = false)]
        public long LastUpdate
        {
            get
            {
                // The value is optional; a missing or unparseable value becomes 0.
                return this[LAST_UPDATE].ToLong(0L);
            }

            set
            {
                this[LAST_UPDATE] = value;
            }
        }
    }
}
