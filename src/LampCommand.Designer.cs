namespace TelneRio
{
    partial class LampCommand
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LampCommand));
            this.lc_cancel = new System.Windows.Forms.Button();
            this.lc_save = new System.Windows.Forms.Button();
            this.lc_chkBlink = new System.Windows.Forms.CheckBox();
            this.lc_chkReset = new System.Windows.Forms.CheckBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lc_chkColor = new System.Windows.Forms.CheckBox();
            this.lc_txtColor = new System.Windows.Forms.TextBox();
            this.lc_txtPageNo = new System.Windows.Forms.TextBox();
            this.lc_txtButtonNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lc_chkAll = new System.Windows.Forms.CheckBox();
            this.lc_txtGroupNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lc_chkGroup = new System.Windows.Forms.CheckBox();
            this.lc_chkLock = new System.Windows.Forms.CheckBox();
            this.lc_chkSet = new System.Windows.Forms.CheckBox();
            this.lc_blinkSeconds = new System.Windows.Forms.NumericUpDown();
            this.lc_lblSeconds = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.lc_blinkSeconds)).BeginInit();
            this.SuspendLayout();
            // 
            // lc_cancel
            // 
            this.lc_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lc_cancel.Location = new System.Drawing.Point(80, 186);
            this.lc_cancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_cancel.Name = "lc_cancel";
            this.lc_cancel.Size = new System.Drawing.Size(100, 28);
            this.lc_cancel.TabIndex = 0;
            this.lc_cancel.Text = "Cancel";
            this.lc_cancel.UseVisualStyleBackColor = true;
            this.lc_cancel.Click += new System.EventHandler(this.lc_cancel_Click);
            // 
            // lc_save
            // 
            this.lc_save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lc_save.Location = new System.Drawing.Point(188, 186);
            this.lc_save.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_save.Name = "lc_save";
            this.lc_save.Size = new System.Drawing.Size(100, 28);
            this.lc_save.TabIndex = 1;
            this.lc_save.Text = "Ok";
            this.lc_save.UseVisualStyleBackColor = true;
            this.lc_save.Click += new System.EventHandler(this.lc_save_Click);
            // 
            // lc_chkBlink
            // 
            this.lc_chkBlink.AutoSize = true;
            this.lc_chkBlink.Location = new System.Drawing.Point(165, 79);
            this.lc_chkBlink.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_chkBlink.Name = "lc_chkBlink";
            this.lc_chkBlink.Size = new System.Drawing.Size(60, 21);
            this.lc_chkBlink.TabIndex = 2;
            this.lc_chkBlink.Text = "Blink";
            this.lc_chkBlink.UseVisualStyleBackColor = true;
            this.lc_chkBlink.CheckedChanged += new System.EventHandler(this.lc_chkBlink_CheckedChanged);
            // 
            // lc_chkReset
            // 
            this.lc_chkReset.AutoSize = true;
            this.lc_chkReset.Location = new System.Drawing.Point(167, 6);
            this.lc_chkReset.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_chkReset.Name = "lc_chkReset";
            this.lc_chkReset.Size = new System.Drawing.Size(67, 21);
            this.lc_chkReset.TabIndex = 3;
            this.lc_chkReset.Text = "Reset";
            this.lc_chkReset.UseVisualStyleBackColor = true;
            this.lc_chkReset.CheckedChanged += new System.EventHandler(this.lc_chkReset_CheckedChanged);
            // 
            // lc_chkColor
            // 
            this.lc_chkColor.AutoSize = true;
            this.lc_chkColor.Location = new System.Drawing.Point(165, 112);
            this.lc_chkColor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_chkColor.Name = "lc_chkColor";
            this.lc_chkColor.Size = new System.Drawing.Size(63, 21);
            this.lc_chkColor.TabIndex = 4;
            this.lc_chkColor.Text = "Color";
            this.lc_chkColor.UseVisualStyleBackColor = true;
            this.lc_chkColor.CheckedChanged += new System.EventHandler(this.lc_chkColor_CheckedChanged);
            // 
            // lc_txtColor
            // 
            this.lc_txtColor.Location = new System.Drawing.Point(240, 112);
            this.lc_txtColor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_txtColor.Name = "lc_txtColor";
            this.lc_txtColor.Size = new System.Drawing.Size(23, 22);
            this.lc_txtColor.TabIndex = 5;
            // 
            // lc_txtPageNo
            // 
            this.lc_txtPageNo.Location = new System.Drawing.Point(91, 7);
            this.lc_txtPageNo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_txtPageNo.Name = "lc_txtPageNo";
            this.lc_txtPageNo.Size = new System.Drawing.Size(25, 22);
            this.lc_txtPageNo.TabIndex = 6;
            this.lc_txtPageNo.TextChanged += new System.EventHandler(this.lc_txtNumber_TextChanged);
            this.lc_txtPageNo.Leave += new System.EventHandler(this.lc_txtPageNo_Leave);
            // 
            // lc_txtButtonNo
            // 
            this.lc_txtButtonNo.Location = new System.Drawing.Point(92, 43);
            this.lc_txtButtonNo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_txtButtonNo.Name = "lc_txtButtonNo";
            this.lc_txtButtonNo.Size = new System.Drawing.Size(25, 22);
            this.lc_txtButtonNo.TabIndex = 7;
            this.lc_txtButtonNo.TextChanged += new System.EventHandler(this.lc_txtNumber_TextChanged);
            this.lc_txtButtonNo.Leave += new System.EventHandler(this.lc_txtButtonNo_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "Page No:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 52);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 17);
            this.label2.TabIndex = 9;
            this.label2.Text = "Button No:";
            // 
            // lc_chkAll
            // 
            this.lc_chkAll.AutoSize = true;
            this.lc_chkAll.Location = new System.Drawing.Point(20, 149);
            this.lc_chkAll.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_chkAll.Name = "lc_chkAll";
            this.lc_chkAll.Size = new System.Drawing.Size(100, 21);
            this.lc_chkAll.TabIndex = 10;
            this.lc_chkAll.Text = "Apply to All";
            this.lc_chkAll.UseVisualStyleBackColor = true;
            this.lc_chkAll.CheckedChanged += new System.EventHandler(this.lc_chkAll_CheckedChanged);
            // 
            // lc_txtGroupNo
            // 
            this.lc_txtGroupNo.Location = new System.Drawing.Point(92, 80);
            this.lc_txtGroupNo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_txtGroupNo.Name = "lc_txtGroupNo";
            this.lc_txtGroupNo.Size = new System.Drawing.Size(27, 22);
            this.lc_txtGroupNo.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 84);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 17);
            this.label3.TabIndex = 12;
            this.label3.Text = "Group No:";
            // 
            // lc_chkGroup
            // 
            this.lc_chkGroup.AutoSize = true;
            this.lc_chkGroup.Location = new System.Drawing.Point(20, 121);
            this.lc_chkGroup.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_chkGroup.Name = "lc_chkGroup";
            this.lc_chkGroup.Size = new System.Drawing.Size(125, 21);
            this.lc_chkGroup.TabIndex = 13;
            this.lc_chkGroup.Text = "Apply to Group";
            this.lc_chkGroup.UseVisualStyleBackColor = true;
            this.lc_chkGroup.CheckedChanged += new System.EventHandler(this.lc_chkGroup_CheckedChanged);
            // 
            // lc_chkLock
            // 
            this.lc_chkLock.AutoSize = true;
            this.lc_chkLock.Location = new System.Drawing.Point(165, 149);
            this.lc_chkLock.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_chkLock.Name = "lc_chkLock";
            this.lc_chkLock.Size = new System.Drawing.Size(60, 21);
            this.lc_chkLock.TabIndex = 14;
            this.lc_chkLock.Text = "Lock";
            this.lc_chkLock.UseVisualStyleBackColor = true;
            this.lc_chkLock.CheckedChanged += new System.EventHandler(this.lc_chkLock_CheckedChanged);
            // 
            // lc_chkSet
            // 
            this.lc_chkSet.AutoSize = true;
            this.lc_chkSet.Location = new System.Drawing.Point(165, 43);
            this.lc_chkSet.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_chkSet.Name = "lc_chkSet";
            this.lc_chkSet.Size = new System.Drawing.Size(51, 21);
            this.lc_chkSet.TabIndex = 15;
            this.lc_chkSet.Text = "Set";
            this.lc_chkSet.UseVisualStyleBackColor = true;
            this.lc_chkSet.CheckedChanged += new System.EventHandler(this.lc_chkSet_CheckedChanged);
            // 
            // lc_blinkSeconds
            // 
            this.lc_blinkSeconds.Location = new System.Drawing.Point(240, 79);
            this.lc_blinkSeconds.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lc_blinkSeconds.Name = "lc_blinkSeconds";
            this.lc_blinkSeconds.Size = new System.Drawing.Size(59, 22);
            this.lc_blinkSeconds.TabIndex = 16;
            // 
            // lc_lblSeconds
            // 
            this.lc_lblSeconds.AutoSize = true;
            this.lc_lblSeconds.Location = new System.Drawing.Point(236, 59);
            this.lc_lblSeconds.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lc_lblSeconds.Name = "lc_lblSeconds";
            this.lc_lblSeconds.Size = new System.Drawing.Size(63, 17);
            this.lc_lblSeconds.TabIndex = 17;
            this.lc_lblSeconds.Text = "Seconds";
            // 
            // LampCommand
            // 
            this.AcceptButton = this.lc_save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 229);
            this.Controls.Add(this.lc_lblSeconds);
            this.Controls.Add(this.lc_blinkSeconds);
            this.Controls.Add(this.lc_chkSet);
            this.Controls.Add(this.lc_chkLock);
            this.Controls.Add(this.lc_chkGroup);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lc_txtGroupNo);
            this.Controls.Add(this.lc_chkAll);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lc_txtButtonNo);
            this.Controls.Add(this.lc_txtPageNo);
            this.Controls.Add(this.lc_txtColor);
            this.Controls.Add(this.lc_chkColor);
            this.Controls.Add(this.lc_chkReset);
            this.Controls.Add(this.lc_chkBlink);
            this.Controls.Add(this.lc_save);
            this.Controls.Add(this.lc_cancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "LampCommand";
            this.Text = "LampCommand";
            ((System.ComponentModel.ISupportInitialize)(this.lc_blinkSeconds)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button lc_cancel;
        private System.Windows.Forms.Button lc_save;
        private System.Windows.Forms.CheckBox lc_chkBlink;
        private System.Windows.Forms.CheckBox lc_chkReset;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.CheckBox lc_chkColor;
        private System.Windows.Forms.TextBox lc_txtColor;
        private System.Windows.Forms.TextBox lc_txtPageNo;
        private System.Windows.Forms.TextBox lc_txtButtonNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox lc_chkAll;
        private System.Windows.Forms.TextBox lc_txtGroupNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox lc_chkGroup;
        private System.Windows.Forms.CheckBox lc_chkLock;
        private System.Windows.Forms.CheckBox lc_chkSet;
        private System.Windows.Forms.NumericUpDown lc_blinkSeconds;
        private System.Windows.Forms.Label lc_lblSeconds;
    }
}
