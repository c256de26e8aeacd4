using System;
using System.IO;
using LorsaRix.Common;

namespace LorsaRix.Licensing
{
    /// <summary>
    /// General purpose utility class.
    /// </summary>
    static class Util
    {
        /// <summary>
        /// Retrieve the current working directory for the application.
        /// </summary>
        /// <returns>Full application directory path.</returns>
        public static string GetCurrentDirectory()
        {
            return PathSlash(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Add path seperator at end of path if not already there.
        /// </summary>
        /// <param name="path">Path to affect.</param>
        /// <returns>Updated path.</returns>
        public static string PathSlash(string path)
        {
            string Slash = Convert.ToString(Path.DirectorySeparatorChar);

            if (path.Length == 0) return path;
            if (path.EndsWith(Slash)) return path;
            return path + Slash;
        }

        /// <summary>
        /// Determine whether file can be written (writable).
        /// </summary>
        /// <param name="path">File path to check.</param>
        /// <returns>True if path can be written to.</returns>
        public static bool Writable(string path)
        {
            return FileUtil.Writable(path);
        }

        /// <summary>
        /// Safely convert object to DateTime.
        /// </summary>
        /// <param name="value">An object containing date information.</param>
        /// <returns>Converted DateTime.</returns>
        public static DateTime cDate(object value)
        {
            return ConvertUtil.cDate(value);
        }

        /// <summary>
        /// Safely convert object to Int.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static int cInt(object value)
        {
            return ConvertUtil.cInt(value);
        }

        /// <summary>
        /// Return only the path from a full filename.
        /// </summary>
        /// <param name="fullPath">Full file path.</param>
        /// <returns>Path only from full file path.</returns>
        public static string ExtractPath(string fullPath)
        {
            return FileUtil.ExtractPath(fullPath);
        }
    }
}
