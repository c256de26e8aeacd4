/*
 * Edits the special-word list of the case panel's dictionary pass, one word a line. OK keeps the
 * non-empty lines and saves them in the program's folder, Default brings back the built-in list
 * and removes the saved file, Cancel changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVik;
using LorsaRix.Licensing;

namespace FileRenameSoftware
{
    /// <summary>
    /// Cancel has no Click handler, so closing through it or with Escape (it is the CancelButton)
    /// leaves FileRenamer.SpecialWords and the saved file untouched.
    /// </summary>
    public class FormCaseDictionary : Form
    {
        private System.Windows.Forms.TextBox tbWords;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonDefault;

        /// <summary>
        /// The saved list, read by Program at the start.
        /// </summary>
        public static string DictionaryFile
        {
            get { return Util.GetCurrentDirectory() + "SpecialWords.txt"; }
        }

        public FormCaseDictionary()
        {
            InitializeComponent();
            // Shows the list in use, one word a line; editing the box changes nothing until OK.
            tbWords.Lines = FileRenamer.SpecialWords;
        }

        private void InitializeComponent()
        {
            this.tbWords = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbWords
            // 
            this.tbWords.AcceptsReturn = true;
            this.tbWords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWords.Location = new System.Drawing.Point(6, 6);
            this.tbWords.Multiline = true;
            this.tbWords.Name = "tbWords";
            this.tbWords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbWords.Size = new System.Drawing.Size(188, 300);
            this.tbWords.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(200, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(200, 35);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonDefault
            // 
            this.buttonDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDefault.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonDefault.Location = new System.Drawing.Point(200, 77);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new System.Drawing.Size(75, 23);
            this.buttonDefault.TabIndex = 3;
            this.buttonDefault.Text = "Default";
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // FormCaseDictionary
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(281, 312);
            this.Controls.Add(this.tbWords);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonDefault);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCaseDictionary";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dictionary";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Each line is trimmed and blank lines are dropped, e.g. lines "Acme", "  GmbH " and
            // "" give ["Acme", "GmbH"].
            List<string> words = new List<string>();
            foreach (string line in tbWords.Lines)
            {
                if (line.Trim().Length > 0)
                    words.Add(line.Trim());
            }
            // WriteSpecialWords takes only the path, so the new list must be assigned first or the
            // old one would be saved.
            FileRenamer.SpecialWords = words.ToArray();
            FileRenamer.WriteSpecialWords(DictionaryFile);
        }

        /// <summary>
        /// With the built-in list back, saving removes the file.
        /// </summary>
        private void buttonDefault_Click(object sender, EventArgs e)
        {
            // Reset comes first for the same reason as in OK; this button also closes the dialog
            // with OK.
            FileRenamer.ResetSpecialWords();
            FileRenamer.WriteSpecialWords(DictionaryFile);
        }
    }
}
