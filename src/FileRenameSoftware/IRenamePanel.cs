/*
 * Defines a panel that raises PreviewChanged, can be reset, and renames through a FileRenamer at
 * an index.
 */
using System;
using LanraVik;

namespace FileRenameSoftware
{
    public interface IRenamePanel
    {
        event EventHandler PreviewChanged;

        void OnPreviewChanged();

        void Reset();

        void Rename(FileRenamer renamer, int index, bool isExtIncluded);
    }
}
