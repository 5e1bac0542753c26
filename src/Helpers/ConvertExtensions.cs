namespace Helpers
{
    /// <summary>
    /// Conversion of the stored config values.
    /// </summary>
    public static class ConvertExtensions
    {
        /// <summary>
        /// Parses a boolean.
        /// </summary>
        /// <param name="value">Text.</param>
        /// <param name="defaultValue">Value for text that does not parse.</param>
        /// <returns>Parsed value or the default.</returns>
        public static bool ToBool(this string value, bool defaultValue)
        {
            bool result;
            return bool.TryParse(value, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Parses a long.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="defaultValue">Value for a null or one that does not parse.</param>
        /// <returns>Parsed value or the default.</returns>
        public static long ToLong(this object value, long defaultValue)
        {
            long result;
            return value != null && long.TryParse(value.ToString(), out result) ? result : defaultValue;
        }
    }
}
