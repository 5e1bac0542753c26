namespace AutoUpdater.Library.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Registry key.
    /// </summary>
    public interface IRegistryKey : IDisposable
    {
        /// <summary>Key name.</summary>
        string Name { get; }

        /// <summary>Gets the names of the sub keys.</summary>
        /// <returns>Names, or null when the key is missing.</returns>
        IEnumerable<string> GetSubKeyNames();

        /// <summary>Gets the software of the sub key.</summary>
        /// <param name="subKeyName">Sub key name.</param>
        /// <returns>Software, or null when the sub key has no DisplayName.</returns>
        ISoftware GetSoftware(string subKeyName);
    }
}
