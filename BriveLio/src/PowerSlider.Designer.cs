namespace BriveLio
{
    partial class PowerSlider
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
            this.loud = new System.Windows.Forms.PictureBox();
            this.quiet = new System.Windows.Forms.PictureBox();
            this.body = new BriveLio.PowerSliderBody();
            ((System.ComponentModel.ISupportInitialize)(this.loud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.quiet)).BeginInit();
            this.SuspendLayout();
            // 
            // loud
            // 
            this.loud.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.loud.Image = global::BriveLio.Properties.Resources.loud;
            this.loud.Location = new System.Drawing.Point(513, 5);
            this.loud.Name = "loud";
            this.loud.Size = new System.Drawing.Size(30, 30);
            this.loud.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.loud.TabIndex = 1;
            this.loud.TabStop = false;
            // 
            // quiet
            // 
            this.quiet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.quiet.Image = global::BriveLio.Properties.Resources.quiet;
            this.quiet.Location = new System.Drawing.Point(0, 5);
            this.quiet.Name = "quiet";
            this.quiet.Size = new System.Drawing.Size(30, 30);
            this.quiet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.quiet.TabIndex = 0;
            this.quiet.TabStop = false;
            // 
            // body
            // 
            this.body.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.body.BackColor = System.Drawing.Color.White;
            this.body.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.body.ForeColor = System.Drawing.SystemColors.ControlText;
            this.body.Location = new System.Drawing.Point(32, 3);
            this.body.Name = "body";
            this.body.Power = 100;
            this.body.Size = new System.Drawing.Size(478, 33);
            this.body.TabIndex = 2;
            this.body.UseValidFlag = false;
            this.body.Valid = false;
            this.body.Value = 127;
            // 
            // PowerSlider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.body);
            this.Controls.Add(this.loud);
            this.Controls.Add(this.quiet);
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "PowerSlider";
            this.Size = new System.Drawing.Size(543, 38);
            ((System.ComponentModel.ISupportInitialize)(this.loud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.quiet)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox quiet;
        private System.Windows.Forms.PictureBox loud;
        private PowerSliderBody body;
    }
}
