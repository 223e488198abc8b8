/*
 * Dialog that edits one button action and encodes it as a three-byte command exposed through
 * CommandStream. The constructor splits the starting number into a page and a button, fills the
 * text boxes and radio buttons, and in goto mode fixes the button at 0 and disables the press and
 * release choice. While a box's value is out of range, TextChanged colours it red and beeps, and
 * Leave sends focus back to it. Ok parses and checks both values, builds the bytes through
 * GetCommandStream and closes with OK.
 */
using System;
using System.Windows.Forms;
using System.Media;
using System.Drawing;

namespace TelneRio
{
    public class ButtonCommand : System.Windows.Forms.Form
    {
        private int _buttonNumber;
        private int _pageNumber;
        /// <summary>
        /// Stays null until Ok passes validation, so it is still null after Cancel.
        /// </summary>
        private byte[] _commandStream;

        private System.ComponentModel.IContainer components = null;
        private Button bc_cancel;
        private Button bc_save;
        private TextBox bc_txtPageNo;
        private TextBox bc_txtButtonNo;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private RadioButton bc_rdoPress;
        private RadioButton bc_rdoRelease;

        public ButtonCommand(string buttonNumber, ButtonCommandStates state, bool gotoState)
        {
            // Above 10, the tens digit is the page and the units digit is the button, so "23"
            // gives page 2, button 3. Otherwise the whole number is the page and the button is 0,
            // which GetCommandStream encodes as the page-only command, so "3" gives page 3. A
            // non-numeric string throws from int.Parse.
            int number = int.Parse(buttonNumber);
            _commandStream = null;
            if (number > 10)
            {
                _buttonNumber = number % 10;
                _pageNumber = number / 10;
            }
            else
            {
                _buttonNumber = 0;
                _pageNumber = number;
            }
            InitializeComponent();
            bc_txtButtonNo.Text = _buttonNumber.ToString("D");
            bc_txtPageNo.Text = _pageNumber.ToString("D");

            // Any state other than Press or Release falls back to Press.
            if (state == ButtonCommandStates.Press)
                bc_rdoPress.Checked = true;
            else if (state == ButtonCommandStates.Release)
                bc_rdoRelease.Checked = true;
            else
            {
                bc_rdoPress.Checked = true;
                bc_rdoRelease.Checked = false;
            }

            // Goto mode fixes the button at 0, so Ok always builds the page-only command.
            if (gotoState)
            {
                Text = "Goto Page Command";
                bc_txtButtonNo.Enabled = false;
                bc_txtButtonNo.Text = "0";
                bc_rdoPress.Enabled = false;
                bc_rdoRelease.Enabled = false;
            }
        }

        public byte[] CommandStream
        {
            get { return (_commandStream); }
        }

        private void bc_cancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void bc_save_Click(object sender, System.EventArgs e)
        {
            try {
                // The page must parse and lie in 1 to 4. Otherwise the message is shown, the text
                // is selected for retyping and the dialog stays open.
                _pageNumber = int.Parse(bc_txtPageNo.Text);
                if (_pageNumber < 1 || _pageNumber > 4)
                {
                    System.Windows.Forms.MessageBox.Show("Invalid Page Number, should be 1-4.", "ERROR", MessageBoxButtons.OK);
                    bc_txtPageNo.Focus();
                    bc_txtPageNo.SelectAll();
                    return;
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Invalid Page Number Format, should be 1-4.", "ERROR", MessageBoxButtons.OK);
                bc_txtPageNo.Focus();
                bc_txtPageNo.SelectAll();
                return;
            }

            try {
                _buttonNumber = int.Parse(bc_txtButtonNo.Text);
                // Only the upper bound is checked, so 0 passes and yields the page-only command.
                // The box's one-character limit keeps the value to one digit.
                if (_buttonNumber > 8)
                {
                    System.Windows.Forms.MessageBox.Show("Invalid Button Number, should be 1-8.", "ERROR", MessageBoxButtons.OK);
                    bc_txtButtonNo.Focus();
                    bc_txtButtonNo.SelectAll();
                    return;
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Invalid Button Number Format, should be 1-8.", "ERROR", MessageBoxButtons.OK);
                bc_txtButtonNo.Focus();
                bc_txtButtonNo.SelectAll();
                return;
            }
            GetCommandStream(ref _commandStream);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void GetCommandStream(ref byte[] commandStream)
        {
            // Three bytes are always allocated; the page-only form fills two and leaves the third
            // at 0.
            commandStream = new byte[3];

            // 0P<-1-4
            if (_buttonNumber == 0)
            {
                commandStream[0] = 0x50;                    //'P'
                commandStream[1] = (byte)(_pageNumber);
                return;
            }

            // BP<-YX (Returns to the set page when released, can be null move), 1-4
            commandStream[0] = 0x42;                        //'B'
            if (bc_rdoPress.Checked)                //if pressed
                commandStream[1] = 0x50;                    //'P'
            else
                commandStream[1] = 0x52;                    //'R'
            // The page goes in the high four bits and the button in the low four, so page 2 with
            // button 3 gives 0x23.
            commandStream[2] = (byte)((_pageNumber << 4) | _buttonNumber);
        }

        //========================================
        // check page/button number
        //========================================
        private void bc_txtNumber_TextChanged(object sender, EventArgs e)
        {
            // Shared by both boxes, with a limit of 8 for the button box and 4 for the page box.
            // Zero, a value above the limit or unreadable text turns the text red and beeps, and a
            // valid value restores the normal colour; the edit itself is never blocked.
            try
            {
                int val;
                int limit = 4;
                if (sender == bc_txtButtonNo)
                    limit = 8;

                val = int.Parse(((TextBox)sender).Text);
                if (val == 0 || val > limit)
                    throw new Exception();                          //move to catch
                ((TextBox)sender).ForeColor = System.Drawing.SystemColors.ControlText;
            }
            catch
            {
                ((TextBox)sender).ForeColor = System.Drawing.Color.Red;
                SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// Focus is sent back to the page box while its value is 0, above 4 or unreadable.
        /// </summary>
        private void bc_txtPageNo_Leave(object sender, EventArgs e)
        {
            int val;
            if (!int.TryParse(((TextBox)sender).Text, out val))
                val = 0;                                            //treat unreadable text as invalid
            if (val == 0 || val > 4)
            {
                bc_txtPageNo.Focus();
                SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// The same check for the button box, with 8 as the upper limit.
        /// </summary>
        private void bc_txtButtonNo_Leave(object sender, EventArgs e)
        {
            int val;
            if (!int.TryParse(((TextBox)sender).Text, out val))
                val = 0;                                            //treat unreadable text as invalid
            if (val == 0 || val > 8)
            {
                bc_txtButtonNo.Focus();
                SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Build the window's controls
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ButtonCommand));
            this.bc_cancel = new Button();
            this.bc_save = new Button();
            this.bc_txtPageNo = new TextBox();
            this.bc_txtButtonNo = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.bc_rdoPress = new RadioButton();
            this.bc_rdoRelease = new RadioButton();
            this.SuspendLayout();
            // 
            // bc_cancel
            // 
            this.bc_cancel.Location = new Point(139, 101);
            this.bc_cancel.Margin = new Padding(4);
            this.bc_cancel.Name = "bc_cancel";
            this.bc_cancel.Size = new Size(71, 28);
            this.bc_cancel.TabIndex = 0;
            this.bc_cancel.Text = "Cancel";
            this.bc_cancel.UseVisualStyleBackColor = true;
            this.bc_cancel.Click += new EventHandler(this.bc_cancel_Click);
            // 
            // bc_save
            // 
            this.bc_save.Location = new Point(237, 101);
            this.bc_save.Margin = new Padding(4);
            this.bc_save.Name = "bc_save";
            this.bc_save.Size = new Size(79, 28);
            this.bc_save.TabIndex = 1;
            this.bc_save.Text = "Ok";
            this.bc_save.UseVisualStyleBackColor = true;
            this.bc_save.Click += new EventHandler(this.bc_save_Click);
            // 
            // bc_txtPageNo
            // 
            this.bc_txtPageNo.Location = new Point(101, 12);
            this.bc_txtPageNo.Margin = new Padding(4);
            this.bc_txtPageNo.MaxLength = 1;
            this.bc_txtPageNo.Name = "bc_txtPageNo";
            this.bc_txtPageNo.Size = new Size(23, 22);
            this.bc_txtPageNo.TabIndex = 2;
            this.bc_txtPageNo.Text = "1";
            this.bc_txtPageNo.TextChanged += new EventHandler(this.bc_txtNumber_TextChanged);
            this.bc_txtPageNo.Leave += new EventHandler(this.bc_txtPageNo_Leave);
            // 
            // bc_txtButtonNo
            // 
            this.bc_txtButtonNo.Location = new Point(101, 44);
            this.bc_txtButtonNo.Margin = new Padding(4);
            this.bc_txtButtonNo.MaxLength = 1;
            this.bc_txtButtonNo.Name = "bc_txtButtonNo";
            this.bc_txtButtonNo.Size = new Size(23, 22);
            this.bc_txtButtonNo.TabIndex = 3;
            this.bc_txtButtonNo.Text = "1";
            this.bc_txtButtonNo.TextChanged += new EventHandler(this.bc_txtNumber_TextChanged);
            this.bc_txtButtonNo.Leave += new EventHandler(this.bc_txtButtonNo_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(17, 16);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(67, 17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Page No.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(16, 48);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(75, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "Button No.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(135, 16);
            this.label3.Margin = new Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 17);
            this.label3.TabIndex = 6;
            this.label3.Text = "1-4";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(133, 48);
            this.label4.Margin = new Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(29, 17);
            this.label4.TabIndex = 7;
            this.label4.Text = "1-8";
            // 
            // bc_rdoPress
            // 
            this.bc_rdoPress.AutoSize = true;
            this.bc_rdoPress.Location = new Point(203, 11);
            this.bc_rdoPress.Margin = new Padding(4);
            this.bc_rdoPress.Name = "bc_rdoPress";
            this.bc_rdoPress.Size = new Size(65, 21);
            this.bc_rdoPress.TabIndex = 8;
            this.bc_rdoPress.TabStop = true;
            this.bc_rdoPress.Text = "Press";
            this.bc_rdoPress.UseVisualStyleBackColor = true;
            // 
            // bc_rdoRelease
            // 
            this.bc_rdoRelease.AutoSize = true;
            this.bc_rdoRelease.Location = new Point(203, 44);
            this.bc_rdoRelease.Margin = new Padding(4);
            this.bc_rdoRelease.Name = "bc_rdoRelease";
            this.bc_rdoRelease.Size = new Size(81, 21);
            this.bc_rdoRelease.TabIndex = 9;
            this.bc_rdoRelease.TabStop = true;
            this.bc_rdoRelease.Text = "Release";
            this.bc_rdoRelease.UseVisualStyleBackColor = true;
            // 
            // ButtonCommand
            // 
            this.AcceptButton = this.bc_save;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(332, 144);
            this.Controls.Add(this.bc_rdoRelease);
            this.Controls.Add(this.bc_rdoPress);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bc_txtButtonNo);
            this.Controls.Add(this.bc_txtPageNo);
            this.Controls.Add(this.bc_save);
            this.Controls.Add(this.bc_cancel);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.Name = "ButtonCommand";
            this.Text = "ButtonCommand";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
