using System;
using System.Windows.Forms;

namespace BriveLio
{
    public partial class MainForm : Form, BriveLioConfigUI
    {
        public MainForm()
        {
            // Load returns early while this is true, so a caller must set IsDesignMode to false
            // after construction for modules, timer and logging to start.
            IsDesignMode = true;
            InitializeComponent();
        }

        private bool is_design_mode;
        public bool IsDesignMode
        {
            get { return is_design_mode; }
            set { is_design_mode = value; }
        }

        public int DashboardID
        {
            get { return 0; }
        }

        public void ShowError(string content)
        {
            MessageBox.Show(this, content, Text);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            if (IsDesignMode)
                return;

            // Immediately publish children
            Modules.SensorViewer = Sensors;
            Modules.RecipeList = Recipes;
            Modules.Logging = Logging;

            // Start periodic actions
            PeriodicAction.Store.RegisterTimer(GlobalTimer);

            // Call Start() on Logging
            Logging.Start();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Drop the server callback and logging before Application.Exit.
            Modules.Server.DropCallback();
            Modules.Server.DropLogging();

            // End the application (just in case something didn't terminate). Application.Exit
            // closes this form again, and Mono raises FormClosing for it: exit only once.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
                Application.Exit();
        }
    }
}
