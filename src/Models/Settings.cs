namespace AutoUpdater.Models
{
    /// <summary>
    /// Settings.
    /// </summary>
    public class Settings
    {
        /// <summary>Periodically check updates.</summary>
        public bool PeriodicallyCheck { get; set; }

        /// <summary>Load with Windows.</summary>
        public bool LoadOnStartup { get; set; }
    }
}
