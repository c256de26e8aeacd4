using System;
using System.IO;

namespace LorsaRix.Common
{
    /// <summary>
    /// File and path helpers.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Determine whether file can be written (writable).
        /// </summary>
        /// <param name="path">File path to check.</param>
        /// <returns>True if path can be opened for writing, or created when it does not exist.</returns>
        public static bool Writable(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (new FileStream(path, FileMode.Open, FileAccess.Write)) { }
                    return true;
                }
                using (new FileStream(path, FileMode.CreateNew, FileAccess.Write)) { }
                File.Delete(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Return only the path from a full filename.
        /// </summary>
        /// <param name="fullPath">Full file path.</param>
        /// <returns>Path only from full file path.</returns>
        public static string ExtractPath(string fullPath)
        {
            return Path.GetDirectoryName(fullPath);
        }
    }
}
