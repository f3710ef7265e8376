namespace BriveLio
{
    partial class Combiner
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                forward_hatch.Dispose();
                backward_hatch.Dispose();
                green_fill.Dispose();
                red_fill.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Combiner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "Combiner";
            this.Size = new System.Drawing.Size(128, 182);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Combiner_Paint);
            this.Click += new System.EventHandler(this.Combiner_Click);
            this.ResumeLayout(false);
        }
    }
}
