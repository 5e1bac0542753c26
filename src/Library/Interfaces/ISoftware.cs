namespace AutoUpdater.Library.Interfaces
{
    /// <summary>
    /// Installed software; the names are the ones the update server reads.
    /// </summary>
    public interface ISoftware
    {
        /// <summary>Display name.</summary>
        string name { get; }

        /// <summary>Display version.</summary>
        string client_version { get; }
    }
}
