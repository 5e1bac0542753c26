/*
 * Wraps one RegistryKey behind IRegistryKey. GetSoftware opens a named child key in a nested
 * adapter, reads its DisplayName and DisplayVersion as strings, and builds a Software entry only
 * when a display name is present. Missing values read as empty strings.
 */
namespace AutoUpdater.Library.Adapters
{
    using System;
    using System.Collections.Generic;

    using AutoUpdater.Library.Interfaces;
    using AutoUpdater.Models;
    using AutoUpdater.Properties;

    using Microsoft.Win32;

    /// <summary>
    /// Registry key adapter.
    /// </summary>
    public sealed class RegistryKeyAdapter : IRegistryKey
    {
        /// <summary>Wrapped registry key.</summary>
        private readonly RegistryKey _registryKey;

        /// <summary>Main constructor.</summary>
        /// <param name="registryKey">Wrapped registry key.</param>
        public RegistryKeyAdapter(RegistryKey registryKey)
        {
            // Null is accepted here; Dispose and GetSubKeyNames check for it.
            _registryKey = registryKey;
        }

        /// <see cref="IRegistryKey.Name"/>
        public string Name
        {
            get { return _registryKey.Name; }
        }

        /// <see cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            if (_registryKey != null)
            {
                _registryKey.Close();
            }
        }

        /// <see cref="IRegistryKey.GetSubKeyNames"/>
        public IEnumerable<string> GetSubKeyNames()
        {
            return _registryKey != null ? _registryKey.GetSubKeyNames() : null;
        }

        /// <see cref="IRegistryKey.GetSoftware"/>
        public ISoftware GetSoftware(string subKeyName)
        {
            ISoftware software = null;
            // The using block closes the child key on every path, whether a Software is built,
            // null is returned or reading throws.
            using (var key = new RegistryKeyAdapter(_registryKey.OpenSubKey(subKeyName)))
            {
                try
                {
                    var displayName = key.GetValue("DisplayName");
                    // A key with no DisplayName, or an empty one, yields null; for example, a
                    // child holding only DisplayVersion returns null.
                    if (!string.IsNullOrEmpty(displayName))
                    {
                        var displayVersion = key.GetValue("DisplayVersion");
                        software = new Software
                            {
                                name = displayName,
                                client_version = displayVersion
                            };
                    }
                }
                catch (Exception exception)
                {
                    // Any read error is rethrown with the localized registry error title, and the
                    // original is kept as the inner exception.
                    throw new Exception(Resources.RegistryErrorTitle, exception);
                }
            }

            return software;
        }

        /// <cref>RegistryKey.GetValue</cref>
        private string GetValue(string keyName)
        {
            // A missing value becomes an empty string, and other value types go through ToString;
            // for example, a DWORD of 5 reads as "5".
            return (_registryKey.GetValue(keyName) ?? string.Empty).ToString();
        }
    }
}
