/*
 * The main window that hosts the six panels. It lists a folder's subfolders and files, one
 * FileRenamer each, rebuilds the preview whenever a panel or the extension box changes, and
 * renames. For the renamer at zero-based position i, the preview resets it and runs every panel's
 * Rename in the order they stand, top to bottom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LanraVik;

namespace FileRenameSoftware
{
    public class FormMain : Form
    {
        private System.Windows.Forms.TextBox tbFolder;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chNewName;
        private System.Windows.Forms.ColumnHeader chStatus;
        private FileRenameSoftware.PanelMp3 panelMp3;
        private FileRenameSoftware.PanelCase panelCase;
        private FileRenameSoftware.PanelDelete panelDelete;
        private FileRenameSoftware.PanelInsert panelInsert;
        private FileRenameSoftware.PanelNumbers panelNumbers;
        private FileRenameSoftware.PanelExtension panelExtension;
        private System.Windows.Forms.CheckBox cbIncludeExt;
        private System.Windows.Forms.Button buttonRename;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;

        /// <summary>
        /// Rename runs in this array's order, so a later panel sees the earlier ones' output: in
        /// the tests Case turns "a b" into "A B" before Insert adds a lower-case "x".
        /// </summary>
        private IRenamePanel[] panels;
        /// <summary>
        /// Counts panel Load events; renaming waits until it reaches panels.Length.
        /// </summary>
        private int loadedPanels = 0;
        /// <summary>
        /// Entry i is also row i of lvFiles; LoadFolder and UpdateRow keep the two aligned.
        /// </summary>
        private List<FileRenamer> renamers = new List<FileRenamer>();

        public FormMain()
        {
            InitializeComponent();
            panels = new IRenamePanel[] { panelMp3, panelCase, panelDelete, panelInsert, panelNumbers, panelExtension };
        }

        private void InitializeComponent()
        {
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chNewName = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.panelMp3 = new FileRenameSoftware.PanelMp3();
            this.panelCase = new FileRenameSoftware.PanelCase();
            this.panelDelete = new FileRenameSoftware.PanelDelete();
            this.panelInsert = new FileRenameSoftware.PanelInsert();
            this.panelNumbers = new FileRenameSoftware.PanelNumbers();
            this.panelExtension = new FileRenameSoftware.PanelExtension();
            this.cbIncludeExt = new System.Windows.Forms.CheckBox();
            this.buttonRename = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // tbFolder
            // 
            this.tbFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFolder.Location = new System.Drawing.Point(6, 6);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(802, 20);
            this.tbFolder.TabIndex = 0;
            this.tbFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFolder_KeyDown);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(814, 4);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // lvFiles
            // 
            this.lvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chNewName,
            this.chStatus});
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.Location = new System.Drawing.Point(292, 32);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(597, 528);
            this.lvFiles.TabIndex = 11;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 230;
            // 
            // chNewName
            // 
            this.chNewName.Text = "New Name";
            this.chNewName.Width = 230;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 110;
            // 
            // panelMp3
            // 
            this.panelMp3.Location = new System.Drawing.Point(6, 32);
            this.panelMp3.Name = "panelMp3";
            this.panelMp3.TabIndex = 2;
            this.panelMp3.PreviewChanged += new System.EventHandler(this.panel_PreviewChanged);
            this.panelMp3.Load += new System.EventHandler(this.panel_Load);
            // 
            // panelCase
            // 
            this.panelCase.Location = new System.Drawing.Point(6, 165);
            this.panelCase.Name = "panelCase";
            this.panelCase.TabIndex = 3;
            this.panelCase.PreviewChanged += new System.EventHandler(this.panel_PreviewChanged);
            this.panelCase.Load += new System.EventHandler(this.panel_Load);
            // 
            // panelDelete
            // 
            this.panelDelete.Location = new System.Drawing.Point(6, 224);
            this.panelDelete.Name = "panelDelete";
            this.panelDelete.TabIndex = 4;
            this.panelDelete.PreviewChanged += new System.EventHandler(this.panel_PreviewChanged);
            this.panelDelete.Load += new System.EventHandler(this.panel_Load);
            // 
            // panelInsert
            // 
            this.panelInsert.Location = new System.Drawing.Point(6, 322);
            this.panelInsert.Name = "panelInsert";
            this.panelInsert.TabIndex = 5;
            this.panelInsert.PreviewChanged += new System.EventHandler(this.panel_PreviewChanged);
            this.panelInsert.Load += new System.EventHandler(this.panel_Load);
            // 
            // panelNumbers
            // 
            this.panelNumbers.Location = new System.Drawing.Point(6, 356);
            this.panelNumbers.Name = "panelNumbers";
            this.panelNumbers.TabIndex = 6;
            this.panelNumbers.PreviewChanged += new System.EventHandler(this.panel_PreviewChanged);
            this.panelNumbers.Load += new System.EventHandler(this.panel_Load);
            // 
            // panelExtension
            // 
            this.panelExtension.Location = new System.Drawing.Point(6, 459);
            this.panelExtension.Name = "panelExtension";
            this.panelExtension.TabIndex = 7;
            this.panelExtension.PreviewChanged += new System.EventHandler(this.panel_PreviewChanged);
            this.panelExtension.Load += new System.EventHandler(this.panel_Load);
            // 
            // cbIncludeExt
            // 
            this.cbIncludeExt.AutoSize = true;
            this.cbIncludeExt.Location = new System.Drawing.Point(9, 520);
            this.cbIncludeExt.Name = "cbIncludeExt";
            this.cbIncludeExt.Size = new System.Drawing.Size(108, 17);
            this.cbIncludeExt.TabIndex = 8;
            this.cbIncludeExt.Text = "Include extension";
            this.cbIncludeExt.CheckedChanged += new System.EventHandler(this.panel_PreviewChanged);
            // 
            // buttonRename
            // 
            this.buttonRename.Location = new System.Drawing.Point(130, 537);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(75, 23);
            this.buttonRename.TabIndex = 9;
            this.buttonRename.Text = "Rename";
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(211, 537);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 10;
            this.buttonReset.Text = "Reset";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(895, 566);
            this.Controls.Add(this.tbFolder);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.panelMp3);
            this.Controls.Add(this.panelCase);
            this.Controls.Add(this.panelDelete);
            this.Controls.Add(this.panelInsert);
            this.Controls.Add(this.panelNumbers);
            this.Controls.Add(this.panelExtension);
            this.Controls.Add(this.cbIncludeExt);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.lvFiles);
            this.Name = "FormMain";
            this.Text = "File Rename";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One renamer for each subfolder and each file, sorted by name, then the preview.
        /// </summary>
        public void LoadFolder(string folder)
        {
            // Both are cleared together so indexes stay paired even when reading the folder fails.
            renamers.Clear();
            lvFiles.Items.Clear();
            try
            {
                foreach (string dir in Directory.GetDirectories(folder))
                    renamers.Add(new FileRenamer(folder, Path.GetFileName(dir), true));
                foreach (string file in Directory.GetFiles(folder))
                    renamers.Add(new FileRenamer(folder, Path.GetFileName(file)));
            }
            catch (Exception ex)
            {
                // On failure the error is shown, and whatever was added before it is still listed
                // and previewed.
                MessageBox.Show(ex.Message, Text);
            }
            // Folders and files are mixed and sorted ignoring case: "b.txt", "c", "a.txt" list as
            // a.txt, b.txt, c.
            renamers.Sort((a, b) => String.Compare(a.OldName.Name, b.OldName.Name, StringComparison.CurrentCultureIgnoreCase));
            foreach (FileRenamer renamer in renamers)
                lvFiles.Items.Add(new ListViewItem(new string[] { "", "", "" }));
            UpdatePreview();
        }

        /// <summary>
        /// The panels fill their combo boxes on Load, so no panel renames before all have loaded.
        /// </summary>
        private void UpdatePreview()
        {
            lvFiles.BeginUpdate();
            for (int i = 0; i < renamers.Count; i++)
            {
                // Until then each row is still filled, but with its renamer's current, unrenamed
                // state.
                if (loadedPanels >= panels.Length)
                {
                    // Each pass starts from the original name, so changing an option replaces the
                    // old preview instead of stacking on it.
                    renamers[i].Reset();
                    // i is the row's sorted position, which lets a panel number rows: start 5,
                    // step 10 gives row 1 the number 15 in the tests.
                    foreach (IRenamePanel panel in panels)
                        panel.Rename(renamers[i], i, cbIncludeExt.Checked);
                }
                UpdateRow(i);
            }
            lvFiles.EndUpdate();
        }

        private void UpdateRow(int i)
        {
            ListViewItem item = lvFiles.Items[i];
            item.SubItems[0].Text = renamers[i].OldName.Name;
            item.SubItems[1].Text = renamers[i].NewName.Name;
            item.SubItems[2].Text = renamers[i].StatusMessage;
            item.ForeColor = renamers[i].StatusColor;
        }

        private void panel_Load(object sender, EventArgs e)
        {
            loadedPanels++;
            UpdatePreview();
        }

        private void panel_PreviewChanged(object sender, EventArgs e)
        {
            UpdatePreview();
        }

        private void tbFolder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Keeps the Enter key from going on to the text box.
                e.SuppressKeyPress = true;
                LoadFolder(tbFolder.Text);
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the typed folder; on Cancel neither box nor list changes.
            folderBrowserDialog1.SelectedPath = tbFolder.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbFolder.Text = folderBrowserDialog1.SelectedPath;
                LoadFolder(tbFolder.Text);
            }
        }

        /// <summary>
        /// Each row then shows its current name and status until an option changes.
        /// </summary>
        private void buttonRename_Click(object sender, EventArgs e)
        {
            // Rows are renamed in order; in the tests a clash on one row shows "Error" there while
            // later rows still rename.
            for (int i = 0; i < renamers.Count; i++)
            {
                renamers[i].DoRename();
                UpdateRow(i);
            }
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // UpdatePreview is not called here; the preview follows only from the panels' own
            // PreviewChanged events.
            foreach (IRenamePanel panel in panels)
                panel.Reset();
        }
    }
}
