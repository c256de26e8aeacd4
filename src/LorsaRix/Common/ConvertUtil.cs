using System;

namespace LorsaRix.Common
{
    /// <summary>
    /// Conversions that give the type's default instead of throwing.
    /// </summary>
    public static class ConvertUtil
    {
        /// <summary>
        /// Safely convert object to DateTime.
        /// </summary>
        /// <param name="value">An object containing date information.</param>
        /// <returns>Converted DateTime, or DateTime.MinValue for bad input.</returns>
        public static DateTime cDate(object value)
        {
            try
            {
                return Convert.ToDateTime(value);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Safely convert object to Int.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Converted int, or 0 for bad input.</returns>
        public static int cInt(object value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
