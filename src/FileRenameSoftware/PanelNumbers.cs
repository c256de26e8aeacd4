/*
 * Builds the numbering part of a rename from two independent options: adding a formatted sequence
 * number with optional text around it, and padding an existing number in the name to a chosen
 * digit count. In each combo the first item means "off", and a real choice turns that option on.
 * Rename applies the add step before the extend step for each file and passes the file's index
 * through so the renamer can work out that file's number. The combos are filled by the Load
 * handler, and every input's change event raises PreviewChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FileRenameSoftware
{
    /// <summary>
    /// A user control for the numbers panel.
    /// </summary>
    public class PanelNumbers : UserControl, IRenamePanel
    {
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cbAutoFormat;
        private System.Windows.Forms.TextBox tbText1;
        private System.Windows.Forms.TextBox tbText2;
        /// <summary>
        /// Created inside the components container, so Dispose releases it.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox cbFixDigitOccurrence;
        /// <summary>
        /// These spinners keep the default minimum of 0, so Rename checks for zero values itself.
        /// </summary>
        private System.Windows.Forms.NumericUpDown udAutoDigitCount;
        private System.Windows.Forms.NumericUpDown udStartWith;
        private System.Windows.Forms.NumericUpDown udIncrementBy;
        private System.Windows.Forms.NumericUpDown udFixDigitCount;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label1;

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
        /// Initializes and creates the user control.
        /// </summary>
        public PanelNumbers()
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
            this.label27 = new System.Windows.Forms.Label();
            this.tbText1 = new System.Windows.Forms.TextBox();
            this.cbAutoFormat = new System.Windows.Forms.ComboBox();
            this.cbFixDigitOccurrence = new System.Windows.Forms.ComboBox();
            this.udFixDigitCount = new System.Windows.Forms.NumericUpDown();
            this.udIncrementBy = new System.Windows.Forms.NumericUpDown();
            this.udStartWith = new System.Windows.Forms.NumericUpDown();
            this.udAutoDigitCount = new System.Windows.Forms.NumericUpDown();
            this.tbText2 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udFixDigitCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udIncrementBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udStartWith)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udAutoDigitCount)).BeginInit();
            this.SuspendLayout();
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(242, 6);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(31, 13);
            this.label27.TabIndex = 0;
            this.label27.Text = "digits";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbText1
            // 
            this.tbText1.Location = new System.Drawing.Point(146, 72);
            this.tbText1.Name = "tbText1";
            this.tbText1.Size = new System.Drawing.Size(44, 20);
            this.tbText1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.tbText1, "Text to display before auto number.");
            this.tbText1.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbAutoFormat
            // 
            this.cbAutoFormat.DropDownStyle =
                System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutoFormat.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbAutoFormat.Location = new System.Drawing.Point(82, 47);
            this.cbAutoFormat.Name = "cbAutoFormat";
            this.cbAutoFormat.Size = new System.Drawing.Size(83, 21);
            this.cbAutoFormat.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cbAutoFormat, "How to insert automatic numbers.");
            this.cbAutoFormat.SelectedIndexChanged += new System.EventHandler(this.generic_Changed);
            // 
            // cbFixDigitOccurrence
            // 
            this.cbFixDigitOccurrence.DropDownStyle =
                System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFixDigitOccurrence.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbFixDigitOccurrence.Location = new System.Drawing.Point(82, 3);
            this.cbFixDigitOccurrence.Name = "cbFixDigitOccurrence";
            this.cbFixDigitOccurrence.Size = new System.Drawing.Size(83, 21);
            this.cbFixDigitOccurrence.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cbFixDigitOccurrence, "Which existing number to modify.");
            this.cbFixDigitOccurrence.SelectedIndexChanged += new System.EventHandler(this.generic_Changed);
            // 
            // udFixDigitCount
            // 
            this.udFixDigitCount.Location = new System.Drawing.Point(208, 4);
            this.udFixDigitCount.Name = "udFixDigitCount";
            this.udFixDigitCount.Size = new System.Drawing.Size(30, 20);
            this.udFixDigitCount.TabIndex = 7;
            this.udFixDigitCount.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.udFixDigitCount.ValueChanged += new System.EventHandler(this.generic_Changed);
            this.udFixDigitCount.Validated += new System.EventHandler(this.UpDown_Validated);
            // 
            // udIncrementBy
            // 
            this.udIncrementBy.Location = new System.Drawing.Point(244, 47);
            this.udIncrementBy.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.udIncrementBy.Name = "udIncrementBy";
            this.udIncrementBy.Size = new System.Drawing.Size(30, 20);
            this.udIncrementBy.TabIndex = 5;
            this.udIncrementBy.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udIncrementBy.ValueChanged += new System.EventHandler(this.generic_Changed);
            this.udIncrementBy.Validated += new System.EventHandler(this.UpDown_Validated);
            // 
            // udStartWith
            // 
            this.udStartWith.Location = new System.Drawing.Point(208, 48);
            this.udStartWith.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.udStartWith.Name = "udStartWith";
            this.udStartWith.Size = new System.Drawing.Size(30, 20);
            this.udStartWith.TabIndex = 4;
            this.udStartWith.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udStartWith.ValueChanged += new System.EventHandler(this.generic_Changed);
            this.udStartWith.Validated += new System.EventHandler(this.UpDown_Validated);
            // 
            // udAutoDigitCount
            // 
            this.udAutoDigitCount.Location = new System.Drawing.Point(171, 48);
            this.udAutoDigitCount.Name = "udAutoDigitCount";
            this.udAutoDigitCount.Size = new System.Drawing.Size(30, 20);
            this.udAutoDigitCount.TabIndex = 2;
            this.udAutoDigitCount.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.udAutoDigitCount.ValueChanged += new System.EventHandler(this.generic_Changed);
            this.udAutoDigitCount.Validated += new System.EventHandler(this.UpDown_Validated);
            // 
            // tbText2
            // 
            this.tbText2.Location = new System.Drawing.Point(230, 72);
            this.tbText2.Name = "tbText2";
            this.tbText2.Size = new System.Drawing.Size(44, 20);
            this.tbText2.TabIndex = 3;
            this.toolTip1.SetToolTip(this.tbText2, "Text to display after auto number.");
            this.tbText2.TextChanged += new System.EventHandler(this.generic_Changed);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Add Numbers";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(240, 32);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Step";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(205, 32);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Start";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(168, 32);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(33, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Digits";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(79, 33);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(39, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Format";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(196, 75);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(28, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "after";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(81, 77);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "Text before";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Adjust numbers";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(185, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "to";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PanelNumbers
            // 
            this.Controls.Add(this.cbFixDigitOccurrence);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.udIncrementBy);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.udStartWith);
            this.Controls.Add(this.cbAutoFormat);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.udAutoDigitCount);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.tbText2);
            this.Controls.Add(this.udFixDigitCount);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tbText1);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label17);
            this.Name = "PanelNumbers";
            this.Size = new System.Drawing.Size(280, 97);
            this.Load += new System.EventHandler(this.PanelNumbers_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udFixDigitCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udIncrementBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udStartWith)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udAutoDigitCount)).EndInit();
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
        public void Rename(LanraVik.FileRenamer renamer,
                           int index, bool isExtIncluded)
        {
            // The -1 values are never used unless the controls are read first; count is reused by
            // the extend step below.
            int count = -1;
            int start = -1;
            int incr = -1;

            // add number
            if (cbAutoFormat.SelectedIndex > 0)
            {
                // Start and step have a maximum of int.MaxValue, and the digit spinners keep the
                // default maximum of 100, so these conversions stay within int range.
                count = Convert.ToInt32(udAutoDigitCount.Value);
                start = Convert.ToInt32(udStartWith.Value);
                incr = Convert.ToInt32(udIncrementBy.Value);

                // The add step is skipped when its values are out of range: for example, Digits 0
                // or Step 0 means no number is added even though a format is chosen.
                if ((count > 0) && (start >= 0) && (incr > 0))
                {
                    LanraVik.RenameType format =
                        (LanraVik.RenameType)cbAutoFormat.SelectedValue;

                    // The file's index goes to the renamer, which works out this file's number
                    // from start and step.
                    renamer.AutoNumberAdd(isExtIncluded, format,
                                         count, tbText1.Text, tbText2.Text, start,
                                         incr, index);
                }
            }

            // fix digit
            if (cbFixDigitOccurrence.SelectedIndex > 0)
            {
                count = Convert.ToInt32(udFixDigitCount.Value);

                // Digits 0 means no change, even if an occurrence is chosen.
                if (count > 0)
                {
                    LanraVik.RenameType where =
                        (LanraVik.RenameType)cbFixDigitOccurrence.SelectedValue;

                    renamer.AutoNumberExtend(isExtIncluded, where, count);
                }
            }
        }

        /// <summary>
        /// Called when the prospective output changes.
        /// </summary>
        public void OnPreviewChanged()
        {
            // The check skips the call when no handler is attached.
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
            // These defaults match the designer values. Each assignment that changes a value fires
            // its change event, so a reset can raise PreviewChanged several times. The combos must
            // already be filled by the Load handler for SelectedIndex 0 to be valid.
            cbAutoFormat.SelectedIndex = 0;
            udAutoDigitCount.Value = 2;
            tbText1.Clear();
            tbText2.Clear();
            udStartWith.Value = 1;
            udIncrementBy.Value = 1;

            cbFixDigitOccurrence.SelectedIndex = 0;
            udFixDigitCount.Value = 2;
        }

        private void generic_Changed(object sender, System.EventArgs e)
        {
            OnPreviewChanged();
        }

        private void PanelNumbers_Load(object sender, EventArgs e)
        {
            // Fills the two combos whose SelectedValue Rename casts. Unlike the MP3 panel, the
            // load step raises no PreviewChanged here unless filling the combo itself changes the
            // selection.
            ComboItemLists.FillComboBox(cbAutoFormat, ComboItemLists.AddNumberList);

            ComboItemLists.FillComboBox(cbFixDigitOccurrence,
                ComboItemLists.ExtendNumberList);
        }

        private void UpDown_Validated(object sender, EventArgs e)
        {
            NumericUpDown theSender = (NumericUpDown)sender;
            decimal theValue = theSender.Value;
        }
    }
}
