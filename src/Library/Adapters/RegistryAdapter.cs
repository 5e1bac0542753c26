/*
 * Gives the program registry access through IRegistry. Three methods open the per-machine,
 * per-user and 32-bit-on-64-bit uninstall lists and wrap each one in a RegistryKeyAdapter, which
 * then owns the opened key and closes it on Dispose. SetAutorun adds or removes this program's
 * value in the current user's Run key.
 */
namespace AutoUpdater.Library.Adapters
{
    using System.Windows.Forms;

    using AutoUpdater.Library.Interfaces;

    using Microsoft.Win32;

    /// <summary>
    /// Registry adapter.
    /// </summary>
    public class RegistryAdapter : IRegistry
    {
        /// <summary>Path in system registry for installed software.</summary>
        public const string SOFTWARE_UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>Path in system registry for installed 32-bit software on 64-bit systems.</summary>
        public const string SOFTWARE_UNINSTALL_X64_KEY = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Each value under this key is a name/path pair; SetAutorun uses the product name as the
        /// value name and the executable path as the data.
        /// </summary>
        private const string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run\";

        /// <see cref="AutoUpdater.Library.Interfaces.IRegistry.GetLocalMachineSoftwareKey"/>
        public IRegistryKey GetLocalMachineSoftwareKey()
        {
            // OpenSubKey opens read-only and returns null for an absent key; the adapter accepts
            // null and then returns null from GetSubKeyNames.
            return new RegistryKeyAdapter(
                Registry.LocalMachine.OpenSubKey(
                    SOFTWARE_UNINSTALL_KEY));
        }

        /// <see cref="AutoUpdater.Library.Interfaces.IRegistry.GetCurrentUserSoftwareKey"/>
        public IRegistryKey GetCurrentUserSoftwareKey()
        {
            return new RegistryKeyAdapter(
                Registry.CurrentUser.OpenSubKey(
                    SOFTWARE_UNINSTALL_KEY));
        }

        /// <see cref="AutoUpdater.Library.Interfaces.IRegistry.GetLocalMachineSoftwareX64Key"/>
        public IRegistryKey GetLocalMachineSoftwareX64Key()
        {
            return new RegistryKeyAdapter(
                Registry.LocalMachine.OpenSubKey(
                    SOFTWARE_UNINSTALL_X64_KEY));
        }

        /// <see cref="AutoUpdater.Library.Interfaces.IRegistry.SetAutorun"/>
        public bool SetAutorun(bool autorun)
        {
            // CreateSubKey opens the key writable and creates it first if it is absent.
            var key = Registry.CurrentUser.CreateSubKey(RUN_KEY);
            if (key == null)
            {
                return false;
            }

            try
            {
                if (autorun)
                {
                    key.SetValue(Application.ProductName, Application.ExecutablePath);
                }
                else
                {
                    // DeleteValue throws on a missing value, so the value is deleted only if
                    // present; turning autorun off twice still returns true.
                    if (key.GetValue(Application.ProductName) != null)
                    {
                        key.DeleteValue(Application.ProductName);
                    }
                }

                // On an exception the catch closes the key.
                key.Close();
            }
            catch
            {
                // Any failure to write or delete, such as denied access, closes the key and
                // reports false, which makes the caller show an error balloon.
                key.Close();
                return false;
            }

            return true;
        }
    }
}
