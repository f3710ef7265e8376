namespace BriveLio
{
    partial class AngleViewer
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AngleViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "AngleViewer";
            this.Size = new System.Drawing.Size(230, 217);
            this.Load += new System.EventHandler(this.AngleViewer_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AngleViewer_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AngleViewer_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AngleViewer_MouseDown);
            this.Resize += new System.EventHandler(this.AngleViewer_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AngleViewer_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
