/*
 * Runs four delete operations in a fixed order against a FileRenamer. They remove a count of
 * letters at the start, end or a column, text inside chosen bracket pairs, extra spaces, and
 * occurrences of a search string. Every control raises PreviewChanged when it changes, and the
 * position combo shows the column box only for the column position. Both combo boxes are filled on
 * Load, and Rename casts their SelectedValue to RenameType, so they must be filled before Rename
 * runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanraVik;

namespace FileRenameSoftware
{
    public class PanelDelete : UserControl, IRenamePanel
    {
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox cbRemoveCurly;
        private System.Windows.Forms.CheckBox cbRemoveSquare;
        private System.Windows.Forms.CheckBox cbRemoveParen;
        private System.Windows.Forms.CheckBox cbRemoveSpacesAll;
        private System.Windows.Forms.CheckBox cbRemoveSpacesStart;
        private System.Windows.Forms.CheckBox cbRemoveSpacesEnd;
        private System.Windows.Forms.ComboBox cbPositionType;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.NumericUpDown udCountLetters;
        private System.Windows.Forms.NumericUpDown udColumn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.CheckBox cbCaseSensitive;
        private System.Windows.Forms.ComboBox cbReplaceType;
        private System.ComponentModel.IContainer components;

        public event EventHandler PreviewChanged;

        public PanelDelete()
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
            this.label16 = new System.Windows.Forms.Label();
            this.cbPositionType = new System.Windows.Forms.ComboBox();
            this.cbRemoveCurly = new System.Windows.Forms.CheckBox();
            this.cbRemoveSquare = new System.Windows.Forms.CheckBox();
            this.cbRemoveParen = new System.Windows.Forms.CheckBox();
            this.cbRemoveSpacesStart = new System.Windows.Forms.CheckBox();
            this.cbRemoveSpacesEnd = new System.Windows.Forms.CheckBox();
            this.cbRemoveSpacesAll = new System.Windows.Forms.CheckBox();
            this.udCountLetters = new System.Windows.Forms.NumericUpDown();
            this.udColumn = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.cbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.cbReplaceType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udCountLetters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(108, 6);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(35, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "letters";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPositionType
            // 
            this.cbPositionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPositionType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbPositionType.Location = new System.Drawing.Point(142, 3);
            this.cbPositionType.Name = "cbPositionType";
            this.cbPositionType.Size = new System.Drawing.Size(85, 21);
            this.cbPositionType.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cbPositionType, "Remove position.");
            this.cbPositionType.SelectedIndexChanged += new System.EventHandler(this.cbPositionType_SelectedIndexChanged);
            this.cbPositionType.Click += new System.EventHandler(this.cbPositionType_SelectedIndexChanged);
            // 
            // cbRemoveCurly
            // 
            this.cbRemoveCurly.AutoSize = true;
            this.cbRemoveCurly.Location = new System.Drawing.Point(208, 51);
            this.cbRemoveCurly.Name = "cbRemoveCurly";
            this.cbRemoveCurly.Size = new System.Drawing.Size(37, 17);
            this.cbRemoveCurly.TabIndex = 2;
            this.cbRemoveCurly.Text = "{ }";
            this.toolTip1.SetToolTip(this.cbRemoveCurly, "Remove text between curly brackets.");
            this.cbRemoveCurly.CheckedChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbRemoveSquare
            // 
            this.cbRemoveSquare.AutoSize = true;
            this.cbRemoveSquare.Location = new System.Drawing.Point(154, 51);
            this.cbRemoveSquare.Name = "cbRemoveSquare";
            this.cbRemoveSquare.Size = new System.Drawing.Size(35, 17);
            this.cbRemoveSquare.TabIndex = 1;
            this.cbRemoveSquare.Text = "[ ]";
            this.toolTip1.SetToolTip(this.cbRemoveSquare, "Remove text between square brackets.");
            this.cbRemoveSquare.CheckedChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbRemoveParen
            // 
            this.cbRemoveParen.AutoSize = true;
            this.cbRemoveParen.Location = new System.Drawing.Point(111, 51);
            this.cbRemoveParen.Name = "cbRemoveParen";
            this.cbRemoveParen.Size = new System.Drawing.Size(35, 17);
            this.cbRemoveParen.TabIndex = 0;
            this.cbRemoveParen.Text = "( )";
            this.toolTip1.SetToolTip(this.cbRemoveParen, "Remove text between parenthesis.");
            this.cbRemoveParen.CheckedChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbRemoveSpacesStart
            // 
            this.cbRemoveSpacesStart.AutoSize = true;
            this.cbRemoveSpacesStart.Location = new System.Drawing.Point(154, 73);
            this.cbRemoveSpacesStart.Name = "cbRemoveSpacesStart";
            this.cbRemoveSpacesStart.Size = new System.Drawing.Size(46, 17);
            this.cbRemoveSpacesStart.TabIndex = 2;
            this.cbRemoveSpacesStart.Text = "start";
            this.toolTip1.SetToolTip(this.cbRemoveSpacesStart, "Remove spaces from the beginning.");
            this.cbRemoveSpacesStart.CheckedChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbRemoveSpacesEnd
            // 
            this.cbRemoveSpacesEnd.AutoSize = true;
            this.cbRemoveSpacesEnd.Location = new System.Drawing.Point(208, 73);
            this.cbRemoveSpacesEnd.Name = "cbRemoveSpacesEnd";
            this.cbRemoveSpacesEnd.Size = new System.Drawing.Size(44, 17);
            this.cbRemoveSpacesEnd.TabIndex = 1;
            this.cbRemoveSpacesEnd.Text = "end";
            this.toolTip1.SetToolTip(this.cbRemoveSpacesEnd, "Remove spaces at the end.");
            this.cbRemoveSpacesEnd.CheckedChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbRemoveSpacesAll
            // 
            this.cbRemoveSpacesAll.AutoSize = true;
            this.cbRemoveSpacesAll.Location = new System.Drawing.Point(110, 73);
            this.cbRemoveSpacesAll.Name = "cbRemoveSpacesAll";
            this.cbRemoveSpacesAll.Size = new System.Drawing.Size(36, 17);
            this.cbRemoveSpacesAll.TabIndex = 0;
            this.cbRemoveSpacesAll.Text = "all";
            this.toolTip1.SetToolTip(this.cbRemoveSpacesAll, "Remaove all extra spaces.");
            this.cbRemoveSpacesAll.CheckedChanged += new System.EventHandler(this.cbRemoveSpacesAll_CheckedChanged);
            // 
            // udCountLetters
            // 
            this.udCountLetters.Location = new System.Drawing.Point(60, 4);
            this.udCountLetters.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.udCountLetters.Name = "udCountLetters";
            this.udCountLetters.Size = new System.Drawing.Size(45, 20);
            this.udCountLetters.TabIndex = 0;
            this.udCountLetters.ValueChanged += new System.EventHandler(this.generic_Changed);
            this.udCountLetters.Validated += new System.EventHandler(this.UpDown_Validated);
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
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(110, 28);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(70, 20);
            this.tbSearch.TabIndex = 1;
            this.toolTip1.SetToolTip(this.tbSearch, "Text to de;ete.");
            this.tbSearch.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbCaseSensitive
            // 
            this.cbCaseSensitive.AutoSize = true;
            this.cbCaseSensitive.Location = new System.Drawing.Point(186, 30);
            this.cbCaseSensitive.Name = "cbCaseSensitive";
            this.cbCaseSensitive.Size = new System.Drawing.Size(93, 17);
            this.cbCaseSensitive.TabIndex = 3;
            this.cbCaseSensitive.Text = "case sensitive";
            this.toolTip1.SetToolTip(this.cbCaseSensitive, "String search is case sensitive.");
            this.cbCaseSensitive.CheckedChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbReplaceType
            // 
            this.cbReplaceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReplaceType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbReplaceType.Location = new System.Drawing.Point(60, 28);
            this.cbReplaceType.Name = "cbReplaceType";
            this.cbReplaceType.Size = new System.Drawing.Size(46, 21);
            this.cbReplaceType.TabIndex = 4;
            this.toolTip1.SetToolTip(this.cbReplaceType, "Which occurrence of text to delete.");
            this.cbReplaceType.SelectedIndexChanged += new System.EventHandler(this.generic_Changed);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Delete text between";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Delete";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Delete extra space";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Delete text";
            // 
            // PanelDelete
            // 
            this.Controls.Add(this.cbReplaceType);
            this.Controls.Add(this.cbRemoveSpacesStart);
            this.Controls.Add(this.cbCaseSensitive);
            this.Controls.Add(this.cbRemoveCurly);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbRemoveSpacesEnd);
            this.Controls.Add(this.cbPositionType);
            this.Controls.Add(this.cbRemoveSpacesAll);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbRemoveSquare);
            this.Controls.Add(this.cbRemoveParen);
            this.Controls.Add(this.udCountLetters);
            this.Controls.Add(this.udColumn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label16);
            this.Name = "PanelDelete";
            this.Size = new System.Drawing.Size(280, 92);
            this.Load += new System.EventHandler(this.PanelDelete_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udCountLetters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udColumn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns the string as an int, or -1 when Convert.ToInt32 throws on bad format or
        /// overflow; a null string converts to 0, and a real "-1" cannot be told apart from a
        /// failure.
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
        /// Each step acts on the name the previous one left. Both up-downs are capped at 500, so
        /// converting them to int cannot overflow; for example, deleting 3 letters at column 5
        /// passes count 3 and column 5.
        /// </summary>
        public void Rename(FileRenamer renamer, int index, bool isExtIncluded)
        {
            int count = Convert.ToInt32(udCountLetters.Value);
            int column = Convert.ToInt32(udColumn.Value);
            RenameType positionType = (RenameType)cbPositionType.SelectedValue;
            // The column value is passed even for Start or End, when its box is hidden.
            renamer.DeleteCountedLetters(isExtIncluded, count, positionType, column);

            renamer.DeleteTextBetween(isExtIncluded, cbRemoveParen.Checked, cbRemoveSquare.Checked, cbRemoveCurly.Checked);

            // When "all" is ticked the start and end boxes are disabled, so any tick left on them
            // is ignored here. This runs after bracket removal, so it also sees spaces left beside
            // removed bracketed text.
            renamer.DeleteExtraSpaces(isExtIncluded, cbRemoveSpacesAll.Checked,
                cbRemoveSpacesEnd.Enabled && cbRemoveSpacesEnd.Checked,
                cbRemoveSpacesStart.Enabled && cbRemoveSpacesStart.Checked);

            RenameType rType = (RenameType)cbReplaceType.SelectedValue;
            // Deleting text is done as a replace with an empty string; the combo chooses which
            // occurrence is matched.
            renamer.ReplaceText(isExtIncluded, rType, tbSearch.Text, "", cbCaseSensitive.Checked);
        }

        public void OnPreviewChanged()
        {
            if (PreviewChanged != null)
                PreviewChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every assignment fires its change handler, so PreviewChanged may be raised several
        /// times; selecting position index 0 also reruns the show/hide logic for the column box.
        /// </summary>
        public void Reset()
        {
            udCountLetters.Value = 0;
            cbPositionType.SelectedIndex = 0;
            udColumn.Value = 0;
            cbRemoveParen.Checked = false;
            cbRemoveSquare.Checked = false;
            cbRemoveCurly.Checked = false;
            cbRemoveSpacesAll.Checked = false;
            cbRemoveSpacesEnd.Checked = false;
            cbRemoveSpacesStart.Checked = false;
            cbReplaceType.SelectedIndex = 0;
            tbSearch.Clear();
            cbCaseSensitive.Checked = false;
        }

        private void generic_Changed(object sender, EventArgs e)
        {
            OnPreviewChanged();
        }

        private void cbRemoveSpacesAll_CheckedChanged(object sender, EventArgs e)
        {
            cbRemoveSpacesEnd.Enabled = !cbRemoveSpacesAll.Checked;
            cbRemoveSpacesStart.Enabled = !cbRemoveSpacesAll.Checked;
            OnPreviewChanged();
        }

        /// <summary>
        /// Other position values leave the column box's visibility as it was.
        /// </summary>
        private void cbPositionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RenameType positionType = (RenameType)cbPositionType.SelectedValue;
            switch (positionType)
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

        private void PanelDelete_Load(object sender, EventArgs e)
        {
            ComboItemLists.FillComboBox(cbPositionType, ComboItemLists.RemoveList);
            ComboItemLists.FillComboBox(cbReplaceType, ComboItemLists.ReplaceList);
        }

        private void UpDown_Validated(object sender, EventArgs e)
        {
            decimal temp = ((NumericUpDown)sender).Value;
        }
    }
}
