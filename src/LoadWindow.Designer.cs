namespace TelneRio
{
    partial class LoadWindow
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lw_lblBlocks;
        private System.Windows.Forms.Label lw_lblRetries;
        private System.Windows.Forms.ProgressBar lw_pbLoad;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadWindow));
            this.lw_lblBlocks = new System.Windows.Forms.Label();
            this.lw_lblRetries = new System.Windows.Forms.Label();
            this.lw_pbLoad = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lw_lblBlocks
            // 
            this.lw_lblBlocks.AutoSize = true;
            this.lw_lblBlocks.Location = new System.Drawing.Point(44, 33);
            this.lw_lblBlocks.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lw_lblBlocks.Name = "lw_lblBlocks";
            this.lw_lblBlocks.Size = new System.Drawing.Size(117, 17);
            this.lw_lblBlocks.TabIndex = 0;
            this.lw_lblBlocks.Text = "Blocks Loaded: 0";
            // 
            // lw_lblRetries
            // 
            this.lw_lblRetries.AutoSize = true;
            this.lw_lblRetries.Location = new System.Drawing.Point(45, 80);
            this.lw_lblRetries.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lw_lblRetries.Name = "lw_lblRetries";
            this.lw_lblRetries.Size = new System.Drawing.Size(69, 17);
            this.lw_lblRetries.TabIndex = 1;
            this.lw_lblRetries.Text = "Retries: 0";
            // 
            // lw_pbLoad
            // 
            this.lw_pbLoad.Location = new System.Drawing.Point(48, 143);
            this.lw_pbLoad.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lw_pbLoad.Name = "lw_pbLoad";
            this.lw_pbLoad.Size = new System.Drawing.Size(296, 28);
            this.lw_pbLoad.TabIndex = 2;
            // 
            // LoadWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 208);
            this.Controls.Add(this.lw_pbLoad);
            this.Controls.Add(this.lw_lblRetries);
            this.Controls.Add(this.lw_lblBlocks);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "LoadWindow";
            this.Text = "LoadWindow";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
