/*
 * Inserts typed text into a file name at the start, the end, or a chosen column through a
 * FileRenamer. The position combo, filled on Load, decides whether the column up-down is shown,
 * and every edit raises PreviewChanged for the host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanraVik;

namespace FileRenameSoftware
{
    public class PanelInsert : UserControl, IRenamePanel
    {
        private System.Windows.Forms.ComboBox cbPositionType;
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.NumericUpDown udColumn;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components;

        public event EventHandler PreviewChanged;

        public PanelInsert()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposing components also disposes the tooltip, which was created with it as its
        /// container.
        /// </summary>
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
            this.cbPositionType = new System.Windows.Forms.ComboBox();
            this.tbText = new System.Windows.Forms.TextBox();
            this.udColumn = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // cbPositionType
            // 
            this.cbPositionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPositionType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbPositionType.Location = new System.Drawing.Point(151, 3);
            this.cbPositionType.Name = "cbPositionType";
            this.cbPositionType.Size = new System.Drawing.Size(76, 21);
            this.cbPositionType.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cbPositionType, "Insert position.");
            this.cbPositionType.SelectedIndexChanged += new System.EventHandler(this.cbPositionType_SelectedIndexChanged);
            // 
            // tbText
            // 
            this.tbText.Location = new System.Drawing.Point(42, 3);
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(103, 20);
            this.tbText.TabIndex = 0;
            this.toolTip1.SetToolTip(this.tbText, "Text to insert.");
            this.tbText.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // udColumn
            // 
            this.udColumn.Location = new System.Drawing.Point(233, 4);
            this.udColumn.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.udColumn.Name = "udColumn";
            this.udColumn.Size = new System.Drawing.Size(40, 20);
            this.udColumn.TabIndex = 6;
            this.udColumn.Visible = false;
            this.udColumn.ValueChanged += new System.EventHandler(this.generic_Changed);
            this.udColumn.Validated += new System.EventHandler(this.UpDown_Validated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Insert";
            // 
            // PanelInsert
            // 
            this.Controls.Add(this.cbPositionType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.udColumn);
            this.Name = "PanelInsert";
            this.Size = new System.Drawing.Size(280, 28);
            this.Load += new System.EventHandler(this.PanelInsert_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udColumn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns the parsed int, or -1 if Convert.ToInt32 throws on bad format or overflow; a
        /// null string gives 0.
        /// </summary>
        private int TryParse(string str)
        {
            int res = -1;
            try
            {
                res = Convert.ToInt32(str);
                return res;
            }
            catch (Exception)
            {
            }
            return res;
        }             

        /// <summary>
        /// The column value, 0 to 500, is passed for every position type, and an empty text box is
        /// passed on as well; how each position uses them is up to InsertText.
        /// </summary>
        public void Rename(FileRenamer renamer, int index, bool isExtIncluded)
        {
            RenameType type = (RenameType)cbPositionType.SelectedValue;
            int col = Convert.ToInt32(udColumn.Value);
            renamer.InsertText(isExtIncluded, tbText.Text, type, col);
        }

        public void OnPreviewChanged()
        {
            if (PreviewChanged != null)
                PreviewChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reselecting position index 0 reruns the show/hide logic, and each reset step may raise
        /// PreviewChanged.
        /// </summary>
        public void Reset()
        {
            tbText.Clear();
            cbPositionType.SelectedIndex = 0;
            udColumn.Value = 0;
        }

        private void generic_Changed(object sender, EventArgs e)
        {
            OnPreviewChanged();
        }

        /// <summary>
        /// Start and End need no column, so the up-down is hidden; other values leave its
        /// visibility unchanged.
        /// </summary>
        private void cbPositionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RenameType pos = (RenameType)cbPositionType.SelectedValue;
            switch (pos)
            {
                case RenameType.Start:
                case RenameType.End:
                    udColumn.Hide();
                    break;
                case RenameType.Column:
                    udColumn.Show();
                    break;
            }

            OnPreviewChanged();
        }

        private void PanelInsert_Load(object sender, EventArgs e)
        {
            ComboItemLists.FillComboBox(cbPositionType, ComboItemLists.InsertList);
        }

        private void UpDown_Validated(object sender, EventArgs e)
        {
            decimal temp = ((NumericUpDown)sender).Value;
        }
    }
}
