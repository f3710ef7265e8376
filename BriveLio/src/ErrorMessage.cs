/*
 * A fixed-size panel that reports one error as a title, details, background and resolution. Each
 * Error method fills all four labels and shows the panel, and OK hides it. The small helpers build
 * English phrases from counts and name lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BriveLio
{
    public partial class ErrorMessage : UserControl
    {
        public ErrorMessage()
        {
            InitializeComponent();
        }

        public void OK()
        {
            Visible = false;
        }
        public void Error()
        {
            Visible = true;
        }

        /// <summary>
        /// Returns "s" only for counts above 1, so both 0 and 1 read as singular.
        /// </summary>
        public string plural(int count)
        {
            if (count > 1) return "s"; else return "";
        }
        /// <summary>
        /// Joins names in English, so [A, B, C] gives "A, B and C" and [A] gives "A". Callers must
        /// pass at least one value.
        /// </summary>
        public string list(List<string> values)
        {
            string result = "";
            for (int i = 0; i < values.Count-1; i++)
            {
                if (i>0) result += ", ";
                result += values[i];
            }
            if (values.Count > 1)
            {
                result += " and ";
            }
            result += values[values.Count - 1];
            return result;
        }
        /// <summary>
        /// Both results include surrounding spaces, so callers concatenate them with no extra
        /// padding.
        /// </summary>
        public string is_are(int count)
        {
            if (count > 1) return " are "; else return " is ";
        }

        public void ErrorSensorAddressMismatch(string ip, string mac)
        {
            error_title.Text = "Sensor IP doesn't match MAC";
            error_details.Text = "The IP address " + ip + " for the AngleID sensor " + mac + " is actually the address of another sensor";
            error_background.Text = "It is not possible to contact " + mac + " until its correct IP address is specified.";
            error_resolution.Text = "Enter the correct IP address for " + mac + ". The current entry will be deleted.";

            Visible = true;
        }

        /// <summary>
        /// The wording switches between singular and plural based on how many sensors are listed.
        /// </summary>
        public void ErrorRecipeContainsUnloadedSensor(List<string> sensors)
        {
            error_title.Text = "Recipe contains non-running sensor"+ plural(sensors.Count);
            error_details.Text = "In the selected recipe, the sensor"+ plural(sensors.Count)+" "+ list(sensors)+is_are(sensors.Count)+"not responding.";
            error_background.Text = "It is not possible to update or tune a recipe unless all of its sensors are running.";
            error_resolution.Text = "To update or tune this recipe, ensure its sensors are running. If a sensor cannot be run (e.g. it has been physically damaged), delete the recipe and create a new one.";

            Visible = true;
        }


        public void ErrorRecipeStorageIsInconsistent(List<string> good,List<string> bad)
        {
            error_title.Text = "Recipe storage is inconsistent";
            // When no sensor holds the recipe, a different sentence is used that names only the
            // sensors it should be on.
            if (good.Count > 0)
                error_details.Text = "The selected recipe, is stored on the sensor" + plural(good.Count) + " " + list(good) + " but not on " + list(bad);
            else
                error_details.Text = "The selected recipe, is not stored on any sensor, but should be stored on " + list(bad);
            error_background.Text = "A recipe's storage can become inconsistent if contact is lost with a sensor during the updating or tuning process, or if the recipe is deleted when one of its sensors is not running.";
            error_resolution.Text = "To restore consistency, either delete the recipe, or press 'Update Recipe', which will copy it to " + list(bad) +" if storage is available on the sensor"+plural(bad.Count)+".";

            Visible = true;
        }
    }
}
