using System;

namespace Common
{
    /// <summary>
    /// Number parsing shared by the tag readers.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Parse text as an int.
        /// </summary>
        /// <returns>The number, or -1 when the text is not one.</returns>
        public static int TryParse(string str)
        {
            int ret;
            return int.TryParse(str, out ret) ? ret : -1;
        }

        /// <summary>
        /// Parse text as an int.
        /// </summary>
        /// <returns>The number, or 0 when the text is not one.</returns>
        public static int TryParse0(string str)
        {
            int ret;
            return int.TryParse(str, out ret) ? ret : 0;
        }
    }
}
