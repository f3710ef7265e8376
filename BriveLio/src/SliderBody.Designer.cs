namespace BriveLio
{
    partial class SliderBody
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
            this.SuspendLayout();
            // 
            // SliderBody
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "SliderBody";
            this.Size = new System.Drawing.Size(407, 44);
            this.Load += new System.EventHandler(this.SliderBody_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SliderBody_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SliderBody_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SliderBody_MouseDown);
            this.Resize += new System.EventHandler(this.SliderBody_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SliderBody_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
