/*
 * Replaces a file's extension with typed text and/or changes the extension's case through a
 * FileRenamer. Both controls raise PreviewChanged on change so the host preview stays current, and
 * Rename reads them fresh each time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanraVik;

namespace FileRenameSoftware
{
    public class PanelExtension : UserControl, IRenamePanel
    {
        private System.Windows.Forms.TextBox tbNewExtension;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox cbCase;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;

        public event EventHandler PreviewChanged;

        public PanelExtension()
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
            this.tbNewExtension = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbCase = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbNewExtension
            // 
            this.tbNewExtension.Location = new System.Drawing.Point(87, 3);
            this.tbNewExtension.Name = "tbNewExtension";
            this.tbNewExtension.Size = new System.Drawing.Size(96, 20);
            this.tbNewExtension.TabIndex = 0;
            this.toolTip1.SetToolTip(this.tbNewExtension, "Change file extension to.");
            this.tbNewExtension.TextChanged += new System.EventHandler(this.tbNewExtension_TextChanged);
            // 
            // cbCase
            // 
            this.cbCase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCase.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbCase.Location = new System.Drawing.Point(87, 29);
            this.cbCase.Name = "cbCase";
            this.cbCase.Size = new System.Drawing.Size(96, 21);
            this.cbCase.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cbCase, "Change file extension case.");
            this.cbCase.SelectedIndexChanged += new System.EventHandler(this.cbCase_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 6);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(78, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "New Extension";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Extension Case";
            // 
            // PanelExtension
            // 
            this.Controls.Add(this.cbCase);
            this.Controls.Add(this.tbNewExtension);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label10);
            this.Name = "PanelExtension";
            this.Size = new System.Drawing.Size(280, 55);
            this.Load += new System.EventHandler(this.PanelExtension_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// An empty text box means keep the extension. The new extension is set before the case
        /// change, so the case change acts on the typed extension. Neither call takes
        /// isExtIncluded.
        /// </summary>
        public void Rename(FileRenamer renamer, int index, bool isExtIncluded)
        {
            if (tbNewExtension.Text.Length > 0)
            {
                renamer.ExtensionChangeTo(tbNewExtension.Text);
            }
            if (cbCase.SelectedIndex != 0)
            {
                renamer.ExtensionCaseChange((RenameType)cbCase.SelectedValue);
            }
        }

        public void OnPreviewChanged()
        {
            if (PreviewChanged != null)
                PreviewChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clearing the text and reselecting index 0 each fire their handler only if the value
        /// actually changes, so PreviewChanged is raised up to twice.
        /// </summary>
        public void Reset()
        {
            tbNewExtension.Clear();
            cbCase.SelectedIndex = 0;
        }

        private void cbCase_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnPreviewChanged();
        }

        private void cbExtIsName_CheckedChanged(object sender, EventArgs e)
        {
            // Not used
        }        

        private void tbNewExtension_TextChanged(object sender, EventArgs e)
        {
            OnPreviewChanged();
        }

        private void PanelExtension_Load(object sender, EventArgs e)
        {
            // Clone gives this combo box its own shallow copy of the case array rather than the
            // same array instance the text case panel uses.
            ComboItemLists.FillComboBox(cbCase, (ComboItem[])ComboItemLists.CaseList.Clone());
        }
    }
}
