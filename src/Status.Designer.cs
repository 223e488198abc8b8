namespace TelneRio
{
    partial class Status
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Status));
            this.sv_txtStatus = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // sv_txtStatus
            // 
            this.sv_txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sv_txtStatus.Location = new System.Drawing.Point(16, 39);
            this.sv_txtStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.sv_txtStatus.Multiline = true;
            this.sv_txtStatus.Name = "sv_txtStatus";
            this.sv_txtStatus.Size = new System.Drawing.Size(345, 267);
            this.sv_txtStatus.TabIndex = 0;
            // 
            // Status
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 322);
            this.Controls.Add(this.sv_txtStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "Status";
            this.Text = "Status";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox sv_txtStatus;
    }
}
