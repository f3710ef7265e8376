namespace BriveLio
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            this.GlobalTimer = new System.Windows.Forms.Timer(this.components);
            this.tabs = new System.Windows.Forms.TabControl();
            this.sensors_tab = new System.Windows.Forms.TabPage();
            this.Sensors = new BriveLio.SensorViewer();
            this.recipes_tab = new System.Windows.Forms.TabPage();
            this.Recipes = new BriveLio.RecipeList();
            this.logging_tab = new System.Windows.Forms.TabPage();
            this.Logging = new BriveLio.Logging();
            this.tabs.SuspendLayout();
            this.sensors_tab.SuspendLayout();
            this.recipes_tab.SuspendLayout();
            this.logging_tab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabs.Controls.Add(this.sensors_tab);
            this.tabs.Controls.Add(this.recipes_tab);
            this.tabs.Controls.Add(this.logging_tab);
            this.tabs.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabs.Location = new System.Drawing.Point(3, 1);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(1350, 738);
            this.tabs.TabIndex = 0;
            // 
            // sensors_tab
            // 
            this.sensors_tab.Controls.Add(this.Sensors);
            this.sensors_tab.Location = new System.Drawing.Point(4, 33);
            this.sensors_tab.Name = "sensors_tab";
            this.sensors_tab.Padding = new System.Windows.Forms.Padding(3);
            this.sensors_tab.Size = new System.Drawing.Size(1342, 701);
            this.sensors_tab.TabIndex = 0;
            this.sensors_tab.Text = "Sensors";
            this.sensors_tab.UseVisualStyleBackColor = true;
            // 
            // Sensors
            // 
            this.Sensors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Sensors.BackColor = System.Drawing.Color.White;
            this.Sensors.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Sensors.Location = new System.Drawing.Point(-4, -4);
            this.Sensors.Margin = new System.Windows.Forms.Padding(7);
            this.Sensors.Name = "Sensors";
            this.Sensors.Size = new System.Drawing.Size(1346, 705);
            this.Sensors.TabIndex = 0;
            // 
            // recipes_tab
            // 
            this.recipes_tab.Controls.Add(this.Recipes);
            this.recipes_tab.Location = new System.Drawing.Point(4, 33);
            this.recipes_tab.Name = "recipes_tab";
            this.recipes_tab.Padding = new System.Windows.Forms.Padding(3);
            this.recipes_tab.Size = new System.Drawing.Size(1342, 701);
            this.recipes_tab.TabIndex = 1;
            this.recipes_tab.Text = "Recipes";
            this.recipes_tab.UseVisualStyleBackColor = true;
            // 
            // Recipes
            // 
            this.Recipes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Recipes.BackColor = System.Drawing.Color.White;
            this.Recipes.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Recipes.Location = new System.Drawing.Point(0, 0);
            this.Recipes.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Recipes.Name = "Recipes";
            this.Recipes.Size = new System.Drawing.Size(1346, 705);
            this.Recipes.TabIndex = 0;
            // 
            // logging_tab
            // 
            this.logging_tab.Controls.Add(this.Logging);
            this.logging_tab.Location = new System.Drawing.Point(4, 33);
            this.logging_tab.Name = "logging_tab";
            this.logging_tab.Padding = new System.Windows.Forms.Padding(3);
            this.logging_tab.Size = new System.Drawing.Size(1342, 701);
            this.logging_tab.TabIndex = 2;
            this.logging_tab.Text = "Logging";
            this.logging_tab.UseVisualStyleBackColor = true;
            // 
            // Logging
            // 
            this.Logging.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Logging.BackColor = System.Drawing.Color.White;
            this.Logging.Location = new System.Drawing.Point(0, 0);
            this.Logging.Margin = new System.Windows.Forms.Padding(37);
            this.Logging.MaximumLines = 0;
            this.Logging.Name = "Logging";
            this.Logging.Size = new System.Drawing.Size(1342, 701);
            this.Logging.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1354, 740);
            this.Controls.Add(this.tabs);
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1360, 768);
            this.MinimumSize = new System.Drawing.Size(1360, 768);
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Zaltario AngleID Configuration";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.tabs.ResumeLayout(false);
            this.sensors_tab.ResumeLayout(false);
            this.recipes_tab.ResumeLayout(false);
            this.logging_tab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer GlobalTimer;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage sensors_tab;
        private System.Windows.Forms.TabPage recipes_tab;
        private SensorViewer Sensors;
        private RecipeList Recipes;
        private System.Windows.Forms.TabPage logging_tab;
        private Logging Logging;
    }
}
