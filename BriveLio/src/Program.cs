using System;
using System.Windows.Forms;

namespace BriveLio
{
    static class Program
    {
        // The configuration UIs that Utils.ShowError reaches; this program has only the main form.
        public static BriveLioConfigUI settings_form;
        public static BriveLioConfigUI logs_form;
        public static BriveLioConfigUI main_form;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm form = new MainForm();
            form.IsDesignMode = false;
            main_form = form;
            Application.Run(form);
        }
    }
}
