namespace BriveLio
{
    partial class ErrorMessage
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
            this.warning_icon = new System.Windows.Forms.PictureBox();
            this.error_title = new System.Windows.Forms.Label();
            this.error_details = new System.Windows.Forms.Label();
            this.error_background = new System.Windows.Forms.Label();
            this.error_resolution = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.warning_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // warning_icon
            // 
            this.warning_icon.Image = global::BriveLio.Properties.Resources.attention;
            this.warning_icon.Location = new System.Drawing.Point(15, 13);
            this.warning_icon.Name = "warning_icon";
            this.warning_icon.Size = new System.Drawing.Size(96, 80);
            this.warning_icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.warning_icon.TabIndex = 0;
            this.warning_icon.TabStop = false;
            // 
            // error_title
            // 
            this.error_title.AutoSize = true;
            this.error_title.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.error_title.Location = new System.Drawing.Point(132, 40);
            this.error_title.Name = "error_title";
            this.error_title.Size = new System.Drawing.Size(184, 29);
            this.error_title.TabIndex = 1;
            this.error_title.Text = "Title of the error";
            // 
            // error_details
            // 
            this.error_details.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.error_details.Location = new System.Drawing.Point(15, 113);
            this.error_details.Name = "error_details";
            this.error_details.Size = new System.Drawing.Size(534, 79);
            this.error_details.TabIndex = 2;
            this.error_details.Text = "Details of the error";
            // 
            // error_background
            // 
            this.error_background.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.error_background.Location = new System.Drawing.Point(15, 201);
            this.error_background.Name = "error_background";
            this.error_background.Size = new System.Drawing.Size(534, 79);
            this.error_background.TabIndex = 3;
            this.error_background.Text = "Background information";
            // 
            // error_resolution
            // 
            this.error_resolution.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.error_resolution.Location = new System.Drawing.Point(15, 289);
            this.error_resolution.Name = "error_resolution";
            this.error_resolution.Size = new System.Drawing.Size(534, 79);
            this.error_resolution.TabIndex = 4;
            this.error_resolution.Text = "Resolution";
            // 
            // ErrorMessage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.error_resolution);
            this.Controls.Add(this.error_background);
            this.Controls.Add(this.error_details);
            this.Controls.Add(this.error_title);
            this.Controls.Add(this.warning_icon);
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(567, 384);
            this.MinimumSize = new System.Drawing.Size(567, 384);
            this.Name = "ErrorMessage";
            this.Size = new System.Drawing.Size(565, 382);
            ((System.ComponentModel.ISupportInitialize)(this.warning_icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox warning_icon;
        private System.Windows.Forms.Label error_title;
        private System.Windows.Forms.Label error_details;
        private System.Windows.Forms.Label error_background;
        private System.Windows.Forms.Label error_resolution;
    }
}
