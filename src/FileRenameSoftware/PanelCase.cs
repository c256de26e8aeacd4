/*
 * Applies a whole-name case change, and optionally a special-word dictionary pass, to a file name
 * through a FileRenamer. Rename reads the controls fresh on each call. Every control change raises
 * PreviewChanged so the host can rebuild the preview. The case list is filled on Load, so Rename
 * and Reset assume the panel has loaded first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanraVik;

namespace FileRenameSoftware
{
    public class PanelCase : UserControl, IRenamePanel
    {
        private System.Windows.Forms.ComboBox cbCase;
        private System.Windows.Forms.Button buttonDictionary;
        private System.Windows.Forms.CheckBox cbEnglishWords;
        private System.Windows.Forms.CheckBox cbSkip1stWord;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;

        public event EventHandler PreviewChanged;

        public PanelCase()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbCase = new System.Windows.Forms.ComboBox();
            this.cbSkip1stWord = new System.Windows.Forms.CheckBox();
            this.buttonDictionary = new System.Windows.Forms.Button();
            this.cbEnglishWords = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbCase
            // 
            this.cbCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCase.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbCase.Location = new System.Drawing.Point(64, 3);
            this.cbCase.Name = "cbCase";
            this.cbCase.Size = new System.Drawing.Size(112, 21);
            this.cbCase.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cbCase, "Change file name case.");
            this.cbCase.SelectedIndexChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbSkip1stWord
            // 
            this.cbSkip1stWord.AutoSize = true;
            this.cbSkip1stWord.Checked = true;
            this.cbSkip1stWord.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSkip1stWord.Location = new System.Drawing.Point(98, 30);
            this.cbSkip1stWord.Name = "cbSkip1stWord";
            this.cbSkip1stWord.Size = new System.Drawing.Size(92, 17);
            this.cbSkip1stWord.TabIndex = 1;
            this.cbSkip1stWord.Text = "Skip first word";
            this.toolTip1.SetToolTip(this.cbSkip1stWord, "Do not special case first word of each sentance.");
            this.cbSkip1stWord.CheckedChanged += new System.EventHandler(this.generic_Changed);
            // 
            // buttonDictionary
            // 
            this.buttonDictionary.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDictionary.Location = new System.Drawing.Point(186, 26);
            this.buttonDictionary.Name = "buttonDictionary";
            this.buttonDictionary.Size = new System.Drawing.Size(86, 23);
            this.buttonDictionary.TabIndex = 3;
            this.buttonDictionary.Text = "Edit Dictionary";
            this.toolTip1.SetToolTip(this.buttonDictionary, "Edit special word casing list.");
            this.buttonDictionary.UseVisualStyleBackColor = true;
            this.buttonDictionary.Click += new System.EventHandler(this.buttonDictionary_Click);
            // 
            // cbEnglishWords
            // 
            this.cbEnglishWords.AutoSize = true;
            this.cbEnglishWords.Checked = true;
            this.cbEnglishWords.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEnglishWords.Location = new System.Drawing.Point(6, 30);
            this.cbEnglishWords.Name = "cbEnglishWords";
            this.cbEnglishWords.Size = new System.Drawing.Size(93, 17);
            this.cbEnglishWords.TabIndex = 0;
            this.cbEnglishWords.Text = "Use dictionary";
            this.toolTip1.SetToolTip(this.cbEnglishWords, "Specal case short words, roman numerals, and special words.");
            this.cbEnglishWords.CheckedChanged += new System.EventHandler(this.words_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Text Case";
            // 
            // PanelCase
            // 
            this.Controls.Add(this.buttonDictionary);
            this.Controls.Add(this.cbSkip1stWord);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbCase);
            this.Controls.Add(this.cbEnglishWords);
            this.Name = "PanelCase";
            this.Size = new System.Drawing.Size(280, 53);
            this.Load += new System.EventHandler(this.PanelCase_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Index 0 of the case list means leave the case alone; any other item's value is cast to
        /// RenameType and passed on. The dictionary pass runs second, so it acts on the name after
        /// the case change.
        /// </summary>
        public void Rename(FileRenamer renamer, int index, bool isExtIncluded)
        {
            if (cbCase.SelectedIndex != 0)
            {
                renamer.CaseChange(isExtIncluded, (RenameType)cbCase.SelectedValue);
            }
            if (cbEnglishWords.Checked)
            {
                renamer.CaseDictionary(isExtIncluded, cbSkip1stWord.Checked);
            }
        }

        public void OnPreviewChanged()
        {
            if (PreviewChanged != null)
                PreviewChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each assignment fires its change handler, so a reset can raise PreviewChanged more than
        /// once; ticking the dictionary box, as it is at first, also enables the skip box through
        /// words_CheckedChanged.
        /// </summary>
        public void Reset()
        {
            cbCase.SelectedIndex = 0;
            cbEnglishWords.Checked = true;
            cbSkip1stWord.Checked = true;
        }

        private void generic_Changed(object sender, EventArgs e)
        {
            OnPreviewChanged();
        }

        /// <summary>
        /// Skip-first-word only matters to the dictionary pass, so it is enabled only while that
        /// pass is on.
        /// </summary>
        private void words_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbEnglishWords.Checked)
            {
                cbSkip1stWord.Enabled = false;
            }
            else
            {
                cbSkip1stWord.Enabled = true;
            }
            OnPreviewChanged();            
        }

        private void PanelCase_Load(object sender, EventArgs e)
        {
            ComboItemLists.FillComboBox(cbCase, ComboItemLists.CaseList);
            // Replaces the single-line tooltip set in InitializeComponent with a multi-line one.
            toolTip1.SetToolTip(cbEnglishWords, "Checked: Use special word casing.\n - Short English words in lower case (a, an, and, or, ...).\n - 'I' in upper case.\n - Roman numerals in upper case.");
        }

        private void buttonDictionary_Click(object sender, EventArgs e)
        {
            using (FormCaseDictionary form = new FormCaseDictionary())
            {
                form.ShowDialog();
            }
            OnPreviewChanged();
        }
    }
}
