namespace AutoUpdater.Models
{
    using AutoUpdater.Library.Interfaces;

    /// <summary>
    /// Installed software.
    /// </summary>
    public class Software : ISoftware
    {
        /// <see cref="ISoftware.name"/>
        public string name { get; set; }

        /// <see cref="ISoftware.client_version"/>
        public string client_version { get; set; }
    }
}
