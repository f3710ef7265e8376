using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Brushes and pens shared by every control that draws error fills or the range marker.
/// </summary>
public static class Utils
{
    // Shared resources
    public static Brush ErrorBrush = new SolidBrush(Color.FromArgb(0xff, 0xff, 0xb8)); //#FFFFB8
    public static System.Drawing.Pen RangePen = new System.Drawing.Pen(Brushes.Blue, (float)1.5);

    // Show an error message in an AngleIDConfig app. The dashID parameter tells which
    // BriveLioConfigUI the error belongs to.
    public static void ShowError(int dashID, string content)
    {
        // Each of the three forms whose DashboardID equals dashID shows the message. If none
        // match, nothing is shown.
        var error_fun = new Action<BriveLioConfigUI>(form =>
        {
            if (form.DashboardID == dashID)
            {
                form.ShowError(content);
            }
        });
        error_fun(Program.settings_form);
        error_fun(Program.logs_form);
        error_fun(Program.main_form);
    } // end ShowError

}// end class Utils
