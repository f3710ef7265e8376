namespace BriveLio
{
    partial class SensorViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorViewer));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.license_title = new System.Windows.Forms.Label();
            this.license_text = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ip_label = new System.Windows.Forms.Label();
            this.CommissioningPanel = new BriveLio.SensorCommissioningPanel();
            this.ViewingPanel = new BriveLio.SensorViewingPanel();
            this.SensorListView = new BriveLio.ThemedListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.ErrorWindow = new BriveLio.ErrorMessage();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::BriveLio.Properties.Resources.zaltario;
            this.pictureBox1.Location = new System.Drawing.Point(1007, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(332, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(1047, 121);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(266, 25);
            this.label1.TabIndex = 32;
            this.label1.Text = "Angle ID configuration tool";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(1133, 278);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 25);
            this.label2.TabIndex = 33;
            this.label2.Text = "Version 1.00.016";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(1051, 599);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(270, 80);
            this.label4.TabIndex = 35;
            this.label4.Text = "Copyright © Zaltario Limited 2016\r\n\r\nBy using this software you agree to be bound\r\nby the AngleID license agreement. Click here\r\nto view or hide the AngleID license agreement";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label4.Click += new System.EventHandler(this.licensing_label_Click);
            // 
            // license_title
            // 
            this.license_title.AutoSize = true;
            this.license_title.Location = new System.Drawing.Point(17, 12);
            this.license_title.Name = "license_title";
            this.license_title.Size = new System.Drawing.Size(249, 22);
            this.license_title.TabIndex = 37;
            this.license_title.Text = "AngleID License Agreement";
            this.license_title.Visible = false;
            // 
            // license_text
            // 
            this.license_text.AutoSize = true;
            this.license_text.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.license_text.Location = new System.Drawing.Point(18, 49);
            this.license_text.Name = "license_text";
            this.license_text.Size = new System.Drawing.Size(842, 595);
            this.license_text.TabIndex = 36;
            this.license_text.Text = resources.GetString("license_text.Text");
            this.license_text.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(978, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 22);
            this.label5.TabIndex = 38;
            this.label5.Text = "           ";
            // 
            // ip_label
            // 
            this.ip_label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ip_label.AutoSize = true;
            this.ip_label.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ip_label.Location = new System.Drawing.Point(1210, 164);
            this.ip_label.Name = "ip_label";
            this.ip_label.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ip_label.Size = new System.Drawing.Size(103, 25);
            this.ip_label.TabIndex = 39;
            this.ip_label.Text = "Config IP";
            this.ip_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CommissioningPanel
            // 
            this.CommissioningPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommissioningPanel.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.CommissioningPanel.Location = new System.Drawing.Point(970, 0);
            this.CommissioningPanel.Name = "CommissioningPanel";
            this.CommissioningPanel.Sensor = ((uint)(0u));
            this.CommissioningPanel.Size = new System.Drawing.Size(369, 693);
            this.CommissioningPanel.TabIndex = 29;
            // 
            // ViewingPanel
            // 
            this.ViewingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ViewingPanel.BackColor = System.Drawing.Color.White;
            this.ViewingPanel.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ViewingPanel.Location = new System.Drawing.Point(970, 0);
            this.ViewingPanel.Name = "ViewingPanel";
            this.ViewingPanel.Sensors = null;
            this.ViewingPanel.Size = new System.Drawing.Size(369, 690);
            this.ViewingPanel.TabIndex = 30;
            this.ViewingPanel.Visible = false;
            // 
            // SensorListView
            // 
            this.SensorListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SensorListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SensorListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader3});
            this.SensorListView.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.SensorListView.FullRowSelect = true;
            this.SensorListView.HideSelection = false;
            this.SensorListView.Location = new System.Drawing.Point(5, 0);
            this.SensorListView.Name = "SensorListView";
            this.SensorListView.Size = new System.Drawing.Size(971, 693);
            this.SensorListView.TabIndex = 28;
            this.SensorListView.UseCompatibleStateImageBehavior = false;
            this.SensorListView.View = System.Windows.Forms.View.Details;
            this.SensorListView.SelectedIndexChanged += new System.EventHandler(this.sensors_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "MAC";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "IP";
            this.columnHeader2.Width = 186;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Stored IP";
            this.columnHeader4.Width = 110;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Stored SW";
            this.columnHeader5.Width = 110;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Status";
            this.columnHeader3.Width = 386;
            // 
            // ErrorWindow
            // 
            this.ErrorWindow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ErrorWindow.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ErrorWindow.Location = new System.Drawing.Point(386, 154);
            this.ErrorWindow.MaximumSize = new System.Drawing.Size(567, 384);
            this.ErrorWindow.MinimumSize = new System.Drawing.Size(567, 384);
            this.ErrorWindow.Name = "ErrorWindow";
            this.ErrorWindow.Size = new System.Drawing.Size(567, 384);
            this.ErrorWindow.TabIndex = 40;
            this.ErrorWindow.Visible = false;
            // 
            // SensorViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ErrorWindow);
            this.Controls.Add(this.CommissioningPanel);
            this.Controls.Add(this.ViewingPanel);
            this.Controls.Add(this.ip_label);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.SensorListView);
            this.Controls.Add(this.license_title);
            this.Controls.Add(this.license_text);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(7);
            this.Name = "SensorViewer";
            this.Size = new System.Drawing.Size(1339, 693);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private BriveLio.ThemedListView SensorListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        public BriveLio.SensorCommissioningPanel CommissioningPanel;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private BriveLio.SensorViewingPanel ViewingPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label license_title;
        private System.Windows.Forms.Label license_text;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label ip_label;
        private BriveLio.ErrorMessage ErrorWindow;
    }
}
