/*
 * Models a file or directory as a directory path plus a name split into base and extension, so
 * either part can be read or replaced alone. The path is made to end with a backslash, so FullName
 * is plain concatenation. For directories the extension stays empty, and the whole name goes into
 * NameWoutExt with trailing whitespace trimmed.
 */
using System;
using System.IO;

namespace LanraVik
{
    public class FileName
    {
        string ext = "";
        string nameWoutExt;
        string path;
        bool isDir;

        public bool IsDir
        {
            get { return isDir; }
        }

        public string Ext
        {
            set
            {
                // Directories keep an empty extension; assignments to them are ignored.
                if (!isDir)
                {
                    ext = value;
                    ext = ext.TrimEnd();

                    // A missing leading dot is added, so "txt " becomes ".txt"; an empty or
                    // all-space value leaves no extension.
                    if (ext.Length > 0 && ext[0] != '.')
                        ext = "." + ext;
                }
            }

            get { return ext; }
        }

        public string NameWoutExt
        {
            set
            {
                nameWoutExt = value;

                if (isDir)
                    nameWoutExt = nameWoutExt.TrimEnd();
            }
            get { return nameWoutExt; }
        }

        public string Name
        {
            get
            {
                if (isDir)
                    return nameWoutExt;
                else
                    return nameWoutExt + ext;
            }

            set
            {
                if (isDir)
                    NameWoutExt = value;
                else
                {
                    // The extension's length is taken before Ext trims its trailing spaces.
                    string extension = System.IO.Path.GetExtension(value);
                    Ext = extension;
                    // For "report.txt" the extension is ".txt", leaving "report" as the base name.
                    NameWoutExt = value.Substring(0, value.Length - extension.Length);
                }
            }
        }

        public string Path
        {
            get { return path; }
        }

        public string FullName
        {
            get
            {
                if (isDir)
                    return path + nameWoutExt;
                else
                    return path + nameWoutExt + ext;
            }
        }

        public FileName(string path, string name, bool isDir = false)
        {
            this.isDir = isDir;
            this.path = path;
            // For example "C:\data" becomes "C:\data\", so FullName gives "C:\data\report.txt".
            if (!this.path.EndsWith("\\"))
                this.path += "\\";
            // isDir must be set before this, since the Name setter branches on it.
            Name = name;
        }

        public FileName(FileName fileName)
        {
            this.isDir = fileName.isDir;
            this.path = fileName.path;
            // Fields are copied directly, skipping the setters' trimming and dot handling.
            this.nameWoutExt = fileName.nameWoutExt;
            this.ext = fileName.ext;
        }

        public string GetName(bool isExtIncluded)
        {
            if (isExtIncluded)
                return Name;
            else
                return NameWoutExt;
        }

        public void SetName(string name, bool isExtIncluded)
        {
            if (isExtIncluded)
                Name = name;
            else
                NameWoutExt = name;
        }
    }
}
