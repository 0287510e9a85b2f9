namespace Lorvalor.Platform.Modules.Controllers.Modern.View
{
    partial class DisplayMainForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayMainForm));
            this.SuspendLayout();
            // 
            // DisplayMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DisplayMainForm";
            this.Text = "DisplayMainForm";
            this.Load += new System.EventHandler(this.DisplayMainForm_Load);
            this.ResumeLayout(false);
            this.Load += new System.EventHandler(this.RestoreWindowPlacement);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DisplayMainFormClosing);
        }
    }
}
