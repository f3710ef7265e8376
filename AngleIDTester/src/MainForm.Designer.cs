namespace BriveLio
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox dhcpBox;
        private System.Windows.Forms.Button test_button;
        private System.Windows.Forms.Label dhcpLabel;
        private System.Windows.Forms.PictureBox configBox1;
        private System.Windows.Forms.Label configLabel1;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.Label tftpLabel1;
        private System.Windows.Forms.PictureBox tftpBox1;
        private System.Windows.Forms.Label configLabel2;
        private System.Windows.Forms.PictureBox configBox2;
        private System.Windows.Forms.Label tftpLabel2;
        private System.Windows.Forms.PictureBox tftpBox2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dhcpBox = new System.Windows.Forms.PictureBox();
            this.test_button = new System.Windows.Forms.Button();
            this.dhcpLabel = new System.Windows.Forms.Label();
            this.configBox1 = new System.Windows.Forms.PictureBox();
            this.configLabel1 = new System.Windows.Forms.Label();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tftpLabel1 = new System.Windows.Forms.Label();
            this.tftpBox1 = new System.Windows.Forms.PictureBox();
            this.configLabel2 = new System.Windows.Forms.Label();
            this.configBox2 = new System.Windows.Forms.PictureBox();
            this.tftpLabel2 = new System.Windows.Forms.Label();
            this.tftpBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dhcpBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tftpBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tftpBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // dhcpBox
            // 
            this.dhcpBox.BackColor = System.Drawing.Color.LightGray;
            this.dhcpBox.Location = new System.Drawing.Point(12, 55);
            this.dhcpBox.Name = "dhcpBox";
            this.dhcpBox.Size = new System.Drawing.Size(165, 67);
            this.dhcpBox.TabIndex = 0;
            this.dhcpBox.TabStop = false;
            this.dhcpBox.Paint += new System.Windows.Forms.PaintEventHandler(this.dhcpBox_Paint);
            // 
            // test_button
            // 
            this.test_button.AutoSize = true;
            this.test_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.test_button.Location = new System.Drawing.Point(210, 12);
            this.test_button.Name = "test_button";
            this.test_button.Size = new System.Drawing.Size(86, 27);
            this.test_button.TabIndex = 2;
            this.test_button.Text = "Begin Test";
            this.test_button.UseVisualStyleBackColor = true;
            this.test_button.Click += new System.EventHandler(this.test_button_Click);
            // 
            // dhcpLabel
            // 
            this.dhcpLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dhcpLabel.Location = new System.Drawing.Point(183, 55);
            this.dhcpLabel.Name = "dhcpLabel";
            this.dhcpLabel.Size = new System.Drawing.Size(311, 67);
            this.dhcpLabel.TabIndex = 5;
            // 
            // configBox1
            // 
            this.configBox1.BackColor = System.Drawing.Color.LightGray;
            this.configBox1.Location = new System.Drawing.Point(12, 135);
            this.configBox1.Name = "configBox1";
            this.configBox1.Size = new System.Drawing.Size(165, 67);
            this.configBox1.TabIndex = 6;
            this.configBox1.TabStop = false;
            this.configBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.configBox1_Paint);
            // 
            // configLabel1
            // 
            this.configLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.configLabel1.Location = new System.Drawing.Point(183, 135);
            this.configLabel1.Name = "configLabel1";
            this.configLabel1.Size = new System.Drawing.Size(311, 67);
            this.configLabel1.TabIndex = 7;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_PerformTest);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // tftpLabel1
            // 
            this.tftpLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tftpLabel1.Location = new System.Drawing.Point(183, 215);
            this.tftpLabel1.Name = "tftpLabel1";
            this.tftpLabel1.Size = new System.Drawing.Size(311, 67);
            this.tftpLabel1.TabIndex = 9;
            // 
            // tftpBox1
            // 
            this.tftpBox1.BackColor = System.Drawing.Color.LightGray;
            this.tftpBox1.Location = new System.Drawing.Point(12, 215);
            this.tftpBox1.Name = "tftpBox1";
            this.tftpBox1.Size = new System.Drawing.Size(165, 67);
            this.tftpBox1.TabIndex = 8;
            this.tftpBox1.TabStop = false;
            this.tftpBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.tftpBox1_Paint);
            // 
            // configLabel2
            // 
            this.configLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.configLabel2.Location = new System.Drawing.Point(183, 295);
            this.configLabel2.Name = "configLabel2";
            this.configLabel2.Size = new System.Drawing.Size(311, 67);
            this.configLabel2.TabIndex = 11;
            // 
            // configBox2
            // 
            this.configBox2.BackColor = System.Drawing.Color.LightGray;
            this.configBox2.Location = new System.Drawing.Point(12, 295);
            this.configBox2.Name = "configBox2";
            this.configBox2.Size = new System.Drawing.Size(165, 67);
            this.configBox2.TabIndex = 10;
            this.configBox2.TabStop = false;
            this.configBox2.Paint += new System.Windows.Forms.PaintEventHandler(this.configBox2_Paint);
            // 
            // tftpLabel2
            // 
            this.tftpLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tftpLabel2.Location = new System.Drawing.Point(183, 375);
            this.tftpLabel2.Name = "tftpLabel2";
            this.tftpLabel2.Size = new System.Drawing.Size(311, 67);
            this.tftpLabel2.TabIndex = 13;
            // 
            // tftpBox2
            // 
            this.tftpBox2.BackColor = System.Drawing.Color.LightGray;
            this.tftpBox2.Location = new System.Drawing.Point(12, 375);
            this.tftpBox2.Name = "tftpBox2";
            this.tftpBox2.Size = new System.Drawing.Size(165, 67);
            this.tftpBox2.TabIndex = 12;
            this.tftpBox2.TabStop = false;
            this.tftpBox2.Paint += new System.Windows.Forms.PaintEventHandler(this.tftpBox2_Paint);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 458);
            this.Controls.Add(this.tftpLabel2);
            this.Controls.Add(this.tftpBox2);
            this.Controls.Add(this.configLabel2);
            this.Controls.Add(this.configBox2);
            this.Controls.Add(this.tftpLabel1);
            this.Controls.Add(this.tftpBox1);
            this.Controls.Add(this.configLabel1);
            this.Controls.Add(this.configBox1);
            this.Controls.Add(this.dhcpLabel);
            this.Controls.Add(this.test_button);
            this.Controls.Add(this.dhcpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "AngleIDTester";
            ((System.ComponentModel.ISupportInitialize)(this.dhcpBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tftpBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tftpBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
