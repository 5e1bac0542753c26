namespace AutoUpdater.Library.Interfaces
{
    /// <summary>
    /// Registry.
    /// </summary>
    public interface IRegistry
    {
        /// <summary>
        /// Gets the key of software installed for all users.
        /// </summary>
        /// <returns>Uninstall key of HKLM.</returns>
        IRegistryKey GetLocalMachineSoftwareKey();

        /// <summary>
        /// Gets the key of software installed for the current user.
        /// </summary>
        /// <returns>Uninstall key of HKCU.</returns>
        IRegistryKey GetCurrentUserSoftwareKey();

        /// <summary>
        /// Gets the key of 32-bit software installed on 64-bit systems.
        /// </summary>
        /// <returns>Uninstall key of HKLM under Wow6432Node.</returns>
        IRegistryKey GetLocalMachineSoftwareX64Key();

        /// <summary>
        /// Adds the program to autorun or removes it.
        /// </summary>
        /// <param name="autorun">True - add, false - remove.</param>
        /// <returns>True - done, false - else.</returns>
        bool SetAutorun(bool autorun);
    }
}
