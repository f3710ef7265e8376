namespace BriveLio
{
    partial class SensorViewingPanel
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
            this.drop_network_button = new System.Windows.Forms.Button();
            this.load_sensor_button = new System.Windows.Forms.Button();
            this.reboot_button = new System.Windows.Forms.Button();
            this.drop_software_button = new System.Windows.Forms.Button();
            this.stored_ip_label = new System.Windows.Forms.Label();
            this.sensor_label = new System.Windows.Forms.Label();
            this.title_label = new System.Windows.Forms.Label();
            this.mac_value_label = new System.Windows.Forms.Label();
            this.netmask_label = new System.Windows.Forms.Label();
            this.gateway_label = new System.Windows.Forms.Label();
            this.address_label = new System.Windows.Forms.Label();
            this.stored_software_label = new System.Windows.Forms.Label();
            this.angleid_label = new System.Windows.Forms.Label();
            this.uptime_label = new System.Windows.Forms.Label();
            this.kernel_label = new System.Windows.Forms.Label();
            this.kernel_value_label = new System.Windows.Forms.Label();
            this.angleid_value_label = new System.Windows.Forms.Label();
            this.uptime_value_label = new System.Windows.Forms.Label();
            this.address_value_label = new System.Windows.Forms.Label();
            this.netmask_value_label = new System.Windows.Forms.Label();
            this.gateway_value_label = new System.Windows.Forms.Label();
            this.config_value_label = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // drop_network_button
            // 
            this.drop_network_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.drop_network_button.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.drop_network_button.Location = new System.Drawing.Point(27, 530);
            this.drop_network_button.Name = "drop_network_button";
            this.drop_network_button.Size = new System.Drawing.Size(320, 43);
            this.drop_network_button.TabIndex = 9;
            this.drop_network_button.Text = "Erase stored IP settings";
            this.drop_network_button.UseVisualStyleBackColor = true;
            this.drop_network_button.Click += new System.EventHandler(this.drop_network_button_Click);
            // 
            // load_sensor_button
            // 
            this.load_sensor_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.load_sensor_button.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.load_sensor_button.Location = new System.Drawing.Point(27, 662);
            this.load_sensor_button.Name = "load_sensor_button";
            this.load_sensor_button.Size = new System.Drawing.Size(320, 44);
            this.load_sensor_button.TabIndex = 10;
            this.load_sensor_button.Text = "Load sensor configuration";
            this.load_sensor_button.UseVisualStyleBackColor = true;
            // 
            // reboot_button
            // 
            this.reboot_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.reboot_button.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.reboot_button.Location = new System.Drawing.Point(27, 662);
            this.reboot_button.Name = "reboot_button";
            this.reboot_button.Size = new System.Drawing.Size(320, 44);
            this.reboot_button.TabIndex = 8;
            this.reboot_button.Text = "Reboot";
            this.reboot_button.UseVisualStyleBackColor = true;
            this.reboot_button.Click += new System.EventHandler(this.reboot_button_Click);
            // 
            // drop_software_button
            // 
            this.drop_software_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.drop_software_button.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.drop_software_button.Location = new System.Drawing.Point(27, 596);
            this.drop_software_button.Name = "drop_software_button";
            this.drop_software_button.Size = new System.Drawing.Size(320, 43);
            this.drop_software_button.TabIndex = 11;
            this.drop_software_button.Text = "Erase stored software";
            this.drop_software_button.UseVisualStyleBackColor = true;
            this.drop_software_button.Click += new System.EventHandler(this.drop_software_button_Click);
            // 
            // stored_ip_label
            // 
            this.stored_ip_label.AutoSize = true;
            this.stored_ip_label.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.stored_ip_label.Location = new System.Drawing.Point(48, 154);
            this.stored_ip_label.Name = "stored_ip_label";
            this.stored_ip_label.Size = new System.Drawing.Size(202, 29);
            this.stored_ip_label.TabIndex = 60;
            this.stored_ip_label.Text = "Stored IP settings";
            // 
            // sensor_label
            // 
            this.sensor_label.AutoSize = true;
            this.sensor_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_label.Location = new System.Drawing.Point(60, 81);
            this.sensor_label.Name = "sensor_label";
            this.sensor_label.Size = new System.Drawing.Size(70, 24);
            this.sensor_label.TabIndex = 59;
            this.sensor_label.Text = "Sensor";
            // 
            // title_label
            // 
            this.title_label.AutoSize = true;
            this.title_label.Font = new System.Drawing.Font("Arial", 29F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.title_label.Location = new System.Drawing.Point(18, 13);
            this.title_label.Name = "title_label";
            this.title_label.Size = new System.Drawing.Size(282, 33);
            this.title_label.TabIndex = 58;
            this.title_label.Text = "Sensor maintenance";
            // 
            // mac_value_label
            // 
            this.mac_value_label.AutoSize = true;
            this.mac_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mac_value_label.Location = new System.Drawing.Point(157, 82);
            this.mac_value_label.Name = "mac_value_label";
            this.mac_value_label.Size = new System.Drawing.Size(0, 24);
            this.mac_value_label.TabIndex = 57;
            // 
            // netmask_label
            // 
            this.netmask_label.AutoSize = true;
            this.netmask_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.netmask_label.Location = new System.Drawing.Point(60, 237);
            this.netmask_label.Name = "netmask_label";
            this.netmask_label.Size = new System.Drawing.Size(83, 24);
            this.netmask_label.TabIndex = 56;
            this.netmask_label.Text = "Netmask";
            // 
            // gateway_label
            // 
            this.gateway_label.AutoSize = true;
            this.gateway_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gateway_label.Location = new System.Drawing.Point(60, 273);
            this.gateway_label.Name = "gateway_label";
            this.gateway_label.Size = new System.Drawing.Size(82, 24);
            this.gateway_label.TabIndex = 55;
            this.gateway_label.Text = "Gateway";
            // 
            // address_label
            // 
            this.address_label.AutoSize = true;
            this.address_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.address_label.Location = new System.Drawing.Point(60, 201);
            this.address_label.Name = "address_label";
            this.address_label.Size = new System.Drawing.Size(98, 24);
            this.address_label.TabIndex = 54;
            this.address_label.Text = "IP address";
            // 
            // stored_software_label
            // 
            this.stored_software_label.AutoSize = true;
            this.stored_software_label.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.stored_software_label.Location = new System.Drawing.Point(48, 351);
            this.stored_software_label.Name = "stored_software_label";
            this.stored_software_label.Size = new System.Drawing.Size(278, 29);
            this.stored_software_label.TabIndex = 69;
            this.stored_software_label.Text = "Stored software versions";
            // 
            // angleid_label
            // 
            this.angleid_label.AutoSize = true;
            this.angleid_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.angleid_label.Location = new System.Drawing.Point(60, 433);
            this.angleid_label.Name = "angleid_label";
            this.angleid_label.Size = new System.Drawing.Size(82, 24);
            this.angleid_label.TabIndex = 66;
            this.angleid_label.Text = "Angle ID";
            // 
            // uptime_label
            // 
            this.uptime_label.AutoSize = true;
            this.uptime_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.uptime_label.Location = new System.Drawing.Point(60, 116);
            this.uptime_label.Name = "uptime_label";
            this.uptime_label.Size = new System.Drawing.Size(69, 24);
            this.uptime_label.TabIndex = 65;
            this.uptime_label.Text = "Uptime";
            // 
            // kernel_label
            // 
            this.kernel_label.AutoSize = true;
            this.kernel_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.kernel_label.Location = new System.Drawing.Point(60, 397);
            this.kernel_label.Name = "kernel_label";
            this.kernel_label.Size = new System.Drawing.Size(94, 24);
            this.kernel_label.TabIndex = 64;
            this.kernel_label.Text = "OS kernel";
            // 
            // kernel_value_label
            // 
            this.kernel_value_label.AutoSize = true;
            this.kernel_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.kernel_value_label.Location = new System.Drawing.Point(157, 398);
            this.kernel_value_label.Name = "kernel_value_label";
            this.kernel_value_label.Size = new System.Drawing.Size(0, 24);
            this.kernel_value_label.TabIndex = 70;
            // 
            // angleid_value_label
            // 
            this.angleid_value_label.AutoSize = true;
            this.angleid_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.angleid_value_label.Location = new System.Drawing.Point(157, 434);
            this.angleid_value_label.Name = "angleid_value_label";
            this.angleid_value_label.Size = new System.Drawing.Size(0, 24);
            this.angleid_value_label.TabIndex = 71;
            // 
            // uptime_value_label
            // 
            this.uptime_value_label.AutoSize = true;
            this.uptime_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.uptime_value_label.Location = new System.Drawing.Point(157, 117);
            this.uptime_value_label.Name = "uptime_value_label";
            this.uptime_value_label.Size = new System.Drawing.Size(0, 24);
            this.uptime_value_label.TabIndex = 72;
            // 
            // address_value_label
            // 
            this.address_value_label.AutoSize = true;
            this.address_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.address_value_label.Location = new System.Drawing.Point(157, 202);
            this.address_value_label.Name = "address_value_label";
            this.address_value_label.Size = new System.Drawing.Size(0, 24);
            this.address_value_label.TabIndex = 73;
            // 
            // netmask_value_label
            // 
            this.netmask_value_label.AutoSize = true;
            this.netmask_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.netmask_value_label.Location = new System.Drawing.Point(157, 238);
            this.netmask_value_label.Name = "netmask_value_label";
            this.netmask_value_label.Size = new System.Drawing.Size(0, 24);
            this.netmask_value_label.TabIndex = 74;
            // 
            // gateway_value_label
            // 
            this.gateway_value_label.AutoSize = true;
            this.gateway_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gateway_value_label.Location = new System.Drawing.Point(157, 274);
            this.gateway_value_label.Name = "gateway_value_label";
            this.gateway_value_label.Size = new System.Drawing.Size(0, 24);
            this.gateway_value_label.TabIndex = 75;
            // 
            // config_value_label
            // 
            this.config_value_label.AutoSize = true;
            this.config_value_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.config_value_label.Location = new System.Drawing.Point(157, 312);
            this.config_value_label.Name = "config_value_label";
            this.config_value_label.Size = new System.Drawing.Size(0, 24);
            this.config_value_label.TabIndex = 77;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(60, 312);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 24);
            this.label2.TabIndex = 76;
            this.label2.Text = "Config";
            // 
            // SensorViewingPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.config_value_label);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gateway_value_label);
            this.Controls.Add(this.netmask_value_label);
            this.Controls.Add(this.address_value_label);
            this.Controls.Add(this.uptime_value_label);
            this.Controls.Add(this.angleid_value_label);
            this.Controls.Add(this.kernel_value_label);
            this.Controls.Add(this.stored_software_label);
            this.Controls.Add(this.angleid_label);
            this.Controls.Add(this.uptime_label);
            this.Controls.Add(this.kernel_label);
            this.Controls.Add(this.stored_ip_label);
            this.Controls.Add(this.sensor_label);
            this.Controls.Add(this.title_label);
            this.Controls.Add(this.mac_value_label);
            this.Controls.Add(this.netmask_label);
            this.Controls.Add(this.gateway_label);
            this.Controls.Add(this.address_label);
            this.Controls.Add(this.reboot_button);
            this.Controls.Add(this.load_sensor_button);
            this.Controls.Add(this.drop_software_button);
            this.Controls.Add(this.drop_network_button);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "SensorViewingPanel";
            this.Size = new System.Drawing.Size(369, 724);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button drop_network_button;
        private System.Windows.Forms.Button load_sensor_button;
        private System.Windows.Forms.Button reboot_button;
        private System.Windows.Forms.Button drop_software_button;
        public System.Windows.Forms.Label stored_ip_label;
        private System.Windows.Forms.Label sensor_label;
        private System.Windows.Forms.Label title_label;
        private System.Windows.Forms.Label mac_value_label;
        private System.Windows.Forms.Label netmask_label;
        private System.Windows.Forms.Label gateway_label;
        private System.Windows.Forms.Label address_label;
        public System.Windows.Forms.Label stored_software_label;
        private System.Windows.Forms.Label angleid_label;
        private System.Windows.Forms.Label uptime_label;
        private System.Windows.Forms.Label kernel_label;
        private System.Windows.Forms.Label kernel_value_label;
        private System.Windows.Forms.Label angleid_value_label;
        private System.Windows.Forms.Label uptime_value_label;
        private System.Windows.Forms.Label address_value_label;
        private System.Windows.Forms.Label netmask_value_label;
        private System.Windows.Forms.Label gateway_value_label;
        private System.Windows.Forms.Label config_value_label;
        private System.Windows.Forms.Label label2;
    }
}
