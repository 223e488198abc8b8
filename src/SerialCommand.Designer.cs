namespace TelneRio
{
    partial class SerialCommand
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialCommand));
            this.sc_cancel = new System.Windows.Forms.Button();
            this.sc_save = new System.Windows.Forms.Button();
            this.sc_txtascii = new System.Windows.Forms.TextBox();
            this.sc_lbCmdList = new System.Windows.Forms.ListBox();
            this.sc_lblCmdFile = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.sc_asciiMode = new System.Windows.Forms.CheckBox();
            this.sc_txtDescriptor = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sc_chkChannelB = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // sc_cancel
            // 
            this.sc_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sc_cancel.Location = new System.Drawing.Point(424, 148);
            this.sc_cancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sc_cancel.Name = "sc_cancel";
            this.sc_cancel.Size = new System.Drawing.Size(100, 28);
            this.sc_cancel.TabIndex = 0;
            this.sc_cancel.Text = "Cancel";
            this.sc_cancel.UseVisualStyleBackColor = true;
            this.sc_cancel.Click += new System.EventHandler(this.sc_cancel_Click);
            // 
            // sc_save
            // 
            this.sc_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sc_save.Location = new System.Drawing.Point(532, 148);
            this.sc_save.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sc_save.Name = "sc_save";
            this.sc_save.Size = new System.Drawing.Size(100, 28);
            this.sc_save.TabIndex = 1;
            this.sc_save.Text = "Ok";
            this.sc_save.UseVisualStyleBackColor = true;
            this.sc_save.Click += new System.EventHandler(this.sc_save_Click);
            // 
            // sc_txtascii
            // 
            this.sc_txtascii.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sc_txtascii.Location = new System.Drawing.Point(299, 59);
            this.sc_txtascii.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sc_txtascii.MaxLength = 64;
            this.sc_txtascii.Name = "sc_txtascii";
            this.sc_txtascii.Size = new System.Drawing.Size(332, 22);
            this.sc_txtascii.TabIndex = 2;
            // 
            // sc_lbCmdList
            // 
            this.sc_lbCmdList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.sc_lbCmdList.FormattingEnabled = true;
            this.sc_lbCmdList.ItemHeight = 16;
            this.sc_lbCmdList.Location = new System.Drawing.Point(16, 59);
            this.sc_lbCmdList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sc_lbCmdList.Name = "sc_lbCmdList";
            this.sc_lbCmdList.Size = new System.Drawing.Size(163, 116);
            this.sc_lbCmdList.TabIndex = 4;
            this.sc_lbCmdList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.sc_lbCmdList_MouseDoubleClick);
            // 
            // sc_lblCmdFile
            // 
            this.sc_lblCmdFile.AutoSize = true;
            this.sc_lblCmdFile.Location = new System.Drawing.Point(29, 11);
            this.sc_lblCmdFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.sc_lblCmdFile.Name = "sc_lblCmdFile";
            this.sc_lblCmdFile.Size = new System.Drawing.Size(97, 17);
            this.sc_lblCmdFile.TabIndex = 5;
            this.sc_lblCmdFile.Text = "Command File";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(295, 39);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 17);
            this.label2.TabIndex = 6;
            this.label2.Text = "Serial Command";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 39);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 17);
            this.label3.TabIndex = 7;
            this.label3.Text = "Command List";
            // 
            // sc_asciiMode
            // 
            this.sc_asciiMode.AutoSize = true;
            this.sc_asciiMode.Location = new System.Drawing.Point(299, 108);
            this.sc_asciiMode.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sc_asciiMode.Name = "sc_asciiMode";
            this.sc_asciiMode.Size = new System.Drawing.Size(102, 21);
            this.sc_asciiMode.TabIndex = 8;
            this.sc_asciiMode.Text = "ASCII Mode";
            this.sc_asciiMode.UseVisualStyleBackColor = true;
            this.sc_asciiMode.CheckedChanged += new System.EventHandler(this.sc_asciiMode_CheckedChanged);
            // 
            // sc_txtDescriptor
            // 
            this.sc_txtDescriptor.Location = new System.Drawing.Point(189, 59);
            this.sc_txtDescriptor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sc_txtDescriptor.Name = "sc_txtDescriptor";
            this.sc_txtDescriptor.Size = new System.Drawing.Size(100, 22);
            this.sc_txtDescriptor.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(189, 38);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 17);
            this.label1.TabIndex = 10;
            this.label1.Text = "Name";
            // 
            // sc_chkChannelB
            // 
            this.sc_chkChannelB.AutoSize = true;
            this.sc_chkChannelB.Location = new System.Drawing.Point(193, 108);
            this.sc_chkChannelB.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sc_chkChannelB.Name = "sc_chkChannelB";
            this.sc_chkChannelB.Size = new System.Drawing.Size(60, 21);
            this.sc_chkChannelB.TabIndex = 12;
            this.sc_chkChannelB.Text = "Ch B";
            this.sc_chkChannelB.UseVisualStyleBackColor = true;
            // 
            // SerialCommand
            // 
            this.AcceptButton = this.sc_save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 199);
            this.Controls.Add(this.sc_chkChannelB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sc_txtDescriptor);
            this.Controls.Add(this.sc_asciiMode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.sc_lblCmdFile);
            this.Controls.Add(this.sc_lbCmdList);
            this.Controls.Add(this.sc_txtascii);
            this.Controls.Add(this.sc_save);
            this.Controls.Add(this.sc_cancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "SerialCommand";
            this.Text = "SerialCommand";
            this.Load += new System.EventHandler(this.SerialCommand_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button sc_cancel;
        private System.Windows.Forms.Button sc_save;
        private System.Windows.Forms.TextBox sc_txtascii;
        private System.Windows.Forms.ListBox sc_lbCmdList;
        private System.Windows.Forms.Label sc_lblCmdFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox sc_asciiMode;
        private System.Windows.Forms.TextBox sc_txtDescriptor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox sc_chkChannelB;
    }
}
