/*
 * Opens the main window on a new temporary folder filled with the given files and subfolders, and
 * gives tests lookups of its controls and of the file list's columns. Disposing closes the form
 * and deletes the folder. Every test in the assembly runs one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileRenameSoftware;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The main window as Program creates it, listing a new temporary folder. A name that ends in "/"
/// is made a subfolder; a file holds its own name.
/// </summary>
sealed class Window : IDisposable
{
    public readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    public readonly FormMain Form = Program.CreateMainForm();

    public Window(params string[] names)
    {
        Directory.CreateDirectory(Dir);
        foreach (string name in names)
        {
            if (name.EndsWith("/")) Directory.CreateDirectory(Path.Combine(Dir, name));
            else File.WriteAllText(Path.Combine(Dir, name), name);
        }
        // The form is shown and its pending messages handled before the folder is loaded.
        Form.Show();
        Application.DoEvents();
        Form.LoadFolder(Dir);
    }

    /// <summary>
    /// Searches only the form's direct children, and a missing name throws from the [0] index.
    /// </summary>
    public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, false)[0];

    public T Get<T>(string panel, string name) where T : Control => (T)Form.Controls.Find(panel, false)[0].Controls.Find(name, false)[0];

    /// <summary>
    /// Each row's subitem at the index, in list order: 1 holds the new name and 2 the status.
    /// </summary>
    public string[] Column(int index) =>
        Get<ListView>("lvFiles").Items.Cast<ListViewItem>().Select(item => item.SubItems[index].Text).ToArray();

    public string[] NewNames => Column(1);

    public string[] Statuses => Column(2);

    /// <summary>
    /// Bare names in ordinal order, so a comparison does not depend on how the file system lists
    /// them.
    /// </summary>
    public string[] OnDisk => Directory.GetFileSystemEntries(Dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();

    /// <summary>
    /// The form is disposed before the folder and its contents are deleted.
    /// </summary>
    public void Dispose()
    {
        Form.Dispose();
        Directory.Delete(Dir, true);
    }
}
