/*
 * Builds the MP3 tag part of a rename from one of two modes: a single preset pattern ("Common
 * styles") or a custom chain of up to three tags with text before, between and after them. Every
 * input's change event is wired in the designer code to a handler that ends by raising
 * PreviewChanged, so the host can refresh its preview. The Load handler must run first: it fills
 * the four combo boxes, then runs the enable cascade so the custom controls match the selections.
 * Rename reads the current selections and passes them to the renamer as either a common call or a
 * free-style call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FileRenameSoftware
{
    /// <summary>
    /// A user control for the MP3 panel.
    /// </summary>
    public class PanelMp3 : UserControl, IRenamePanel
    {
        /// <summary>
        /// Created inside the components container, so Dispose releases it along with the
        /// container.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox tbSeperator1;
        private System.Windows.Forms.ComboBox cbMp3Tag1;
        private System.Windows.Forms.ComboBox cbMp3Tag2;
        private System.Windows.Forms.TextBox tbSeperator2;
        private System.Windows.Forms.TextBox tbSeperator0;
        private System.Windows.Forms.ComboBox cbMp3Tag3;
        private System.Windows.Forms.TextBox tbSeperator3;
        private System.Windows.Forms.RadioButton rbCommon;
        private System.Windows.Forms.ComboBox cbCommonMp3Tag;
        private System.Windows.Forms.RadioButton rbFreeStyle;
        private System.Windows.Forms.CheckBox cbSkipIfEmptyTag;

        /// <summary>
        /// Event that is thrown when the user control
        /// changes the prospective output.
        /// </summary>
        public event EventHandler PreviewChanged;

        /// <summary>
        /// Owns the tooltip; disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Default constructor that creates the user control.
        /// </summary>
        public PanelMp3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used by the parent to clean up resources.
        /// Not used by the user.
        /// </summary>
        /// <param name="disposing">confirm if the parent
        /// wants to clean up the resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbSeperator1 = new System.Windows.Forms.TextBox();
            this.cbMp3Tag1 = new System.Windows.Forms.ComboBox();
            this.cbMp3Tag3 = new System.Windows.Forms.ComboBox();
            this.tbSeperator3 = new System.Windows.Forms.TextBox();
            this.tbSeperator0 = new System.Windows.Forms.TextBox();
            this.cbMp3Tag2 = new System.Windows.Forms.ComboBox();
            this.tbSeperator2 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbCommonMp3Tag = new System.Windows.Forms.ComboBox();
            this.rbCommon = new System.Windows.Forms.RadioButton();
            this.rbFreeStyle = new System.Windows.Forms.RadioButton();
            this.cbSkipIfEmptyTag = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // tbSeperator1
            // 
            this.tbSeperator1.Location = new System.Drawing.Point(184, 28);
            this.tbSeperator1.Name = "tbSeperator1";
            this.tbSeperator1.Size = new System.Drawing.Size(40, 20);
            this.tbSeperator1.TabIndex = 2;
            this.toolTip1.SetToolTip(this.tbSeperator1, "Text to insert between Tag1 and Tag2.");
            this.tbSeperator1.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbMp3Tag1
            // 
            this.cbMp3Tag1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMp3Tag1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbMp3Tag1.Location = new System.Drawing.Point(106, 27);
            this.cbMp3Tag1.Name = "cbMp3Tag1";
            this.cbMp3Tag1.Size = new System.Drawing.Size(72, 21);
            this.cbMp3Tag1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cbMp3Tag1, "Tag1: First tag to use.");
            this.cbMp3Tag1.SelectedIndexChanged += new System.EventHandler(this.cbMp3TagX_SelectedIndexChanged);
            // 
            // cbMp3Tag3
            // 
            this.cbMp3Tag3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMp3Tag3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbMp3Tag3.Location = new System.Drawing.Point(106, 81);
            this.cbMp3Tag3.Name = "cbMp3Tag3";
            this.cbMp3Tag3.Size = new System.Drawing.Size(72, 21);
            this.cbMp3Tag3.TabIndex = 5;
            this.toolTip1.SetToolTip(this.cbMp3Tag3, "Tag3: Third tag to use.");
            this.cbMp3Tag3.SelectedIndexChanged += new System.EventHandler(this.cbMp3TagX_SelectedIndexChanged);
            // 
            // tbSeperator3
            // 
            this.tbSeperator3.Location = new System.Drawing.Point(184, 82);
            this.tbSeperator3.Name = "tbSeperator3";
            this.tbSeperator3.Size = new System.Drawing.Size(40, 20);
            this.tbSeperator3.TabIndex = 6;
            this.toolTip1.SetToolTip(this.tbSeperator3, "Text to append to end of file name.");
            this.tbSeperator3.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // tbSeperator0
            // 
            this.tbSeperator0.Location = new System.Drawing.Point(60, 28);
            this.tbSeperator0.Name = "tbSeperator0";
            this.tbSeperator0.Size = new System.Drawing.Size(40, 20);
            this.tbSeperator0.TabIndex = 0;
            this.toolTip1.SetToolTip(this.tbSeperator0, "Text to append to the beginning of file name.");
            this.tbSeperator0.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbMp3Tag2
            // 
            this.cbMp3Tag2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMp3Tag2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbMp3Tag2.Location = new System.Drawing.Point(106, 54);
            this.cbMp3Tag2.Name = "cbMp3Tag2";
            this.cbMp3Tag2.Size = new System.Drawing.Size(72, 21);
            this.cbMp3Tag2.TabIndex = 3;
            this.toolTip1.SetToolTip(this.cbMp3Tag2, "Tag2: Second tag to use.");
            this.cbMp3Tag2.SelectedIndexChanged += new System.EventHandler(this.cbMp3TagX_SelectedIndexChanged);
            // 
            // tbSeperator2
            // 
            this.tbSeperator2.Location = new System.Drawing.Point(184, 55);
            this.tbSeperator2.Name = "tbSeperator2";
            this.tbSeperator2.Size = new System.Drawing.Size(40, 20);
            this.tbSeperator2.TabIndex = 4;
            this.toolTip1.SetToolTip(this.tbSeperator2, "Text to insert between Tag2 and Tag3.");
            this.tbSeperator2.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbCommonMp3Tag
            // 
            this.cbCommonMp3Tag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCommonMp3Tag.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbCommonMp3Tag.Location = new System.Drawing.Point(106, 3);
            this.cbCommonMp3Tag.Name = "cbCommonMp3Tag";
            this.cbCommonMp3Tag.Size = new System.Drawing.Size(150, 21);
            this.cbCommonMp3Tag.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cbCommonMp3Tag, "Common mp3 file name formats.");
            this.cbCommonMp3Tag.SelectedIndexChanged += new System.EventHandler(this.generic_Changed);
            // 
            // rbCommon
            // 
            this.rbCommon.AutoSize = true;
            this.rbCommon.Checked = true;
            this.rbCommon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbCommon.Location = new System.Drawing.Point(3, 4);
            this.rbCommon.Name = "rbCommon";
            this.rbCommon.Size = new System.Drawing.Size(95, 17);
            this.rbCommon.TabIndex = 1;
            this.rbCommon.TabStop = true;
            this.rbCommon.Text = "Common styles";
            this.toolTip1.SetToolTip(this.rbCommon, "Rename file using one of the common mp3 file name formats.");
            this.rbCommon.UseVisualStyleBackColor = false;
            this.rbCommon.CheckedChanged += new System.EventHandler(this.radioButtonX_CheckedChanged);
            // 
            // rbFreeStyle
            // 
            this.rbFreeStyle.AutoSize = true;
            this.rbFreeStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbFreeStyle.Location = new System.Drawing.Point(3, 29);
            this.rbFreeStyle.Name = "rbFreeStyle";
            this.rbFreeStyle.Size = new System.Drawing.Size(60, 17);
            this.rbFreeStyle.TabIndex = 2;
            this.rbFreeStyle.Text = "Custom";
            this.toolTip1.SetToolTip(this.rbFreeStyle, "Rename file using a combination of free form mp3 tags.");
            this.rbFreeStyle.UseVisualStyleBackColor = false;
            this.rbFreeStyle.CheckedChanged += new System.EventHandler(this.radioButtonX_CheckedChanged);
            // 
            // cbSkipIfEmptyTag
            // 
            this.cbSkipIfEmptyTag.AutoSize = true;
            this.cbSkipIfEmptyTag.Checked = true;
            this.cbSkipIfEmptyTag.CheckState =
                    System.Windows.Forms.CheckState.Checked;
            this.cbSkipIfEmptyTag.Location = new System.Drawing.Point(3, 108);
            this.cbSkipIfEmptyTag.Name = "cbSkipIfEmptyTag";
            this.cbSkipIfEmptyTag.Size = new System.Drawing.Size(189, 17);
            this.cbSkipIfEmptyTag.TabIndex = 3;
            this.cbSkipIfEmptyTag.Tag = "";
            this.cbSkipIfEmptyTag.Text = "Skip file if necesary tags are empty";
            this.toolTip1.SetToolTip(this.cbSkipIfEmptyTag, "Do not rename file if some of the necessary tags are not present.");
            this.cbSkipIfEmptyTag.CheckedChanged +=
                new System.EventHandler(this.generic_Changed);
            // 
            // PanelMp3
            // 
            this.Controls.Add(this.tbSeperator0);
            this.Controls.Add(this.tbSeperator3);
            this.Controls.Add(this.cbCommonMp3Tag);
            this.Controls.Add(this.cbMp3Tag3);
            this.Controls.Add(this.rbFreeStyle);
            this.Controls.Add(this.tbSeperator1);
            this.Controls.Add(this.cbMp3Tag1);
            this.Controls.Add(this.tbSeperator2);
            this.Controls.Add(this.cbMp3Tag2);
            this.Controls.Add(this.rbCommon);
            this.Controls.Add(this.cbSkipIfEmptyTag);
            this.Name = "PanelMp3";
            this.Size = new System.Drawing.Size(280, 127);
            this.Load += new System.EventHandler(this.PanelMp3_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private int TryParse(String str)
        {
            int ret = -1;

            try
            {
                ret = Convert.ToInt32(str);
                return ret;
            }
            catch (Exception)
            {
                return ret;
            }
        }

        /// <summary>
        /// Does the renaming using the renamer object.
        /// </summary>
        /// <param name="renamer">Renamer to do renaming with</param>
        /// <param name="index">Index of current file (0 based)</param>
        /// <param name="isExtIncluded">extension included</param>
        public void Rename(LanraVik.FileRenamer renamer, int index, bool isExtIncluded)
        {
            // Exactly one of the two radio buttons is checked at a time, so only one renamer call
            // is made per file.
            if (rbCommon.Checked)
            {
                // Unboxing SelectedValue needs the combo to have been filled by the Load handler;
                // an unfilled combo gives a null value, which cannot be unboxed to the enum.
                LanraVik.RenameType mp3Tag =
                    (LanraVik.RenameType)cbCommonMp3Tag.SelectedValue;

                // Choosing None in the preset list means no MP3 rename for this file.
                if (mp3Tag != LanraVik.RenameType.None)
                {
                    renamer.Mp3Common(mp3Tag, cbSkipIfEmptyTag.Checked);
                }
            }
            else if (rbFreeStyle.Checked)
            {
                // tag1
                LanraVik.RenameType mp3Tag1 =
                    (LanraVik.RenameType)cbMp3Tag1.SelectedValue;

                // tag2
                LanraVik.RenameType mp3Tag2 = LanraVik.RenameType.None;
                // A disabled combo is treated as None even if it still holds a selection, so
                // hidden choices left over from earlier edits never reach the renamer.
                if (cbMp3Tag2.Enabled)
                {
                    mp3Tag2 = (LanraVik.RenameType)cbMp3Tag2.SelectedValue;
                }

                // tag 3
                LanraVik.RenameType mp3Tag3 = LanraVik.RenameType.None;
                if (cbMp3Tag3.Enabled)
                {
                    mp3Tag3 = (LanraVik.RenameType)cbMp3Tag3.SelectedValue;
                }

                // The separator texts are always passed, even when their boxes are disabled, so a
                // leftover value in a disabled box still reaches the renamer.
                renamer.Mp3FreeStyle(tbSeperator0.Text, mp3Tag1,
                                     tbSeperator1.Text, mp3Tag2,
                                     tbSeperator2.Text, mp3Tag3,
                                     tbSeperator3.Text,
                                     cbSkipIfEmptyTag.Checked);
            }
        }

        /// <summary>
        /// Called when the prospective output changes.
        /// </summary>
        public void OnPreviewChanged()
        {
            // The check skips the call when no handler is attached; otherwise invoking the event
            // would throw.
            if (PreviewChanged != null)
            {
                PreviewChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reset to original state.
        /// </summary>
        public void Reset()
        {
            // Each assignment fires its control's change event, so a reset raises PreviewChanged
            // several times and reruns the enable cascade when the tag combos change. The combos
            // must already be filled, because setting SelectedIndex to 0 on an empty combo throws.
            cbSkipIfEmptyTag.Checked = true;
            rbCommon.Checked = true;
            cbCommonMp3Tag.SelectedIndex = 0;
            // Setting Tag1 to its first item makes the cascade disable every control after it.
            cbMp3Tag1.SelectedIndex = 0;
            cbMp3Tag2.SelectedIndex = 0;
            cbMp3Tag3.SelectedIndex = 0;
            tbSeperator0.Clear();
            tbSeperator1.Clear();
            tbSeperator2.Clear();
            tbSeperator3.Clear();
        }

        private void generic_Changed(object sender, System.EventArgs e)
        {
            OnPreviewChanged();
        }

        private void cbMp3TagX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables the custom controls in a chain: each tag slot and the separator before it
            // are usable only when the previous slot has a tag. For example, Tag1 at index 0
            // disables text 0, text 1 and Tag2; Tag2 is then disabled, so text 2 and Tag3 go off,
            // and finally text 3 goes off too.
            if (0 == cbMp3Tag1.SelectedIndex)
            {
                tbSeperator0.Enabled = false;
                tbSeperator1.Enabled = false;
                cbMp3Tag2.Enabled = false;
            }
            else
            {
                tbSeperator0.Enabled = true;
                tbSeperator1.Enabled = true;
                cbMp3Tag2.Enabled = true;
            }

            // This checks Enabled as well as the index because a disabled Tag2 can still hold a
            // non-zero selection from before.
            if ((false == cbMp3Tag2.Enabled) || (0 == cbMp3Tag2.SelectedIndex))
            {
                tbSeperator2.Enabled = false;
                cbMp3Tag3.Enabled = false;
            }
            else
            {
                tbSeperator2.Enabled = true;
                cbMp3Tag3.Enabled = true;
            }

            if ((false == cbMp3Tag3.Enabled) || (0 == cbMp3Tag3.SelectedIndex))
            {
                tbSeperator3.Enabled = false;
            }
            else
            {
                tbSeperator3.Enabled = true;
            }

            // Runs after the enable states are final, so the preview reflects the Tag2 and Tag3
            // values Rename will actually read.
            OnPreviewChanged();
        }

        private void radioButtonX_CheckedChanged(object sender,
            EventArgs e)
        {
            OnPreviewChanged();
        }

        private void PanelMp3_Load(object sender, EventArgs e)
        {
            ComboItemLists.FillComboBox(cbCommonMp3Tag,
                ComboItemLists.Mp3CommonList);

            ComboItemLists.FillComboBox(cbMp3Tag1,
                ComboItemLists.Mp3TagList);

            // Tag2 and Tag3 each get their own shallow copy of the array rather than the instance
            // passed for Tag1.
            ComboItemLists.FillComboBox(cbMp3Tag2,
                (ComboItem[])ComboItemLists.Mp3TagList.Clone());

            ComboItemLists.FillComboBox(cbMp3Tag3,
                (ComboItem[])ComboItemLists.Mp3TagList.Clone());

            // Lets the drop-down show up to 9 items before it needs a scroll bar.
            cbCommonMp3Tag.MaxDropDownItems = 9;
            cbMp3Tag1.MaxDropDownItems = 9;
            cbMp3Tag2.MaxDropDownItems = 9;
            cbMp3Tag3.MaxDropDownItems = 9;

            // The null arguments are harmless because neither handler reads its sender or event
            // arguments. This call sets the first enable states from the new selections.
            cbMp3TagX_SelectedIndexChanged(null, null);
            radioButtonX_CheckedChanged(null, null);
        }
    }
}
