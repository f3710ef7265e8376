/*
 * A user control showing maintenance details for the sensors assigned to Sensors, whose setter
 * redraws the view through UpdateDisplay. The control is hidden for a null or empty list, shows
 * every detail for one sensor, and shows only the title and reboot button for several. For one
 * sensor it asks Modules.Server for live network and software data only while the sensor viewer
 * reports it running. The erase buttons clear flags on the sensor's network assignment, send the
 * matching reset, store the assignment, notify the viewer and redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BriveLio
{
    public partial class SensorViewingPanel : UserControl
    {
        /// <summary>
        /// Zero means not yet fetched; the first single-sensor refresh loads it once and later
        /// refreshes reuse it when deciding whether the erase-software button is enabled.
        /// </summary>
        uint ConfigToolIP = 0;

        public SensorViewingPanel()
        {
            InitializeComponent();

            // Assigning through the property rather than the field runs UpdateDisplay, so the
            // control starts hidden.
            this.Sensors = null;
        }

        private List<uint> sensors;
        public List<uint> Sensors
        {
            get { return this.sensors; }
            set 
            {
                this.sensors = value;
                UpdateDisplay();
            }
        }

        private String PrintUptime(uint uptime)
        {
            // Each threshold is strict and division truncates, so 86400 gives "24 hours", 90000
            // gives "1 day" and 7200 gives "2 hours".
            if (uptime > 86400) return (uptime / 86400) + (uptime / 86400 > 1 ? " days" : " day");
            if (uptime > 3600) return (uptime / 3600) + (uptime / 3600 > 1 ? " hours" : " hour");
            if (uptime > 60) return (uptime / 60) + (uptime / 60 > 1 ? " minutes" : " minute");
            return uptime + (uptime > 1 ? " seconds" : " second");
        }

        private void UpdateDisplay()
        {
            if ((Sensors == null) || (Sensors.Count == 0))
                this.Visible = false;
            else
            {
                this.Visible = true;

                if (Sensors.Count == 1)
                {
                    this.SuspendLayout();

                    // Every child is shown again because the multi-sensor branch hides all but two
                    // of them.
                    foreach (Control c in this.Controls)
                        c.Visible = true;

                    mac_value_label.Text = Utils.ID2MAC(Sensors[0]);

                    // Without an assignment only the MAC is updated; the value labels and button
                    // states keep their previous contents.
                    if (Modules.Server.NetworkAssignments.ContainsKey(Sensors[0]))
                    {
                        Zaltario.BriveLioInterop.CommissioningParams sensor = new Zaltario.BriveLioInterop.CommissioningParams();

                        bool sensorIsRunning = Modules.SensorViewer.SensorIsRunning(Sensors[0]);

                        // The params object is filled only for a running sensor; otherwise every
                        // value label reads "awaiting response".
                        if (sensorIsRunning)
                            Modules.Server.GetSensorNetworkAndSoftware(Modules.Server.NetworkAssignments[Sensors[0]].address_, sensor);

                        address_value_label.Text = sensorIsRunning ? Utils.INT2IP(sensor.ip, "cleared") : "awaiting response";
                        gateway_value_label.Text = sensorIsRunning ? Utils.INT2IP(sensor.gateway, "cleared") : "awaiting response";
                        netmask_value_label.Text = sensorIsRunning ? Utils.INT2IP(sensor.netmask, "cleared") : "awaiting response";
                        config_value_label.Text = sensorIsRunning ? Utils.INT2IP(sensor.config, "cleared") : "awaiting response";

                        // A running sensor with kernel 5 shows "1.0.5", and one with kernel 0
                        // shows "none".
                        kernel_value_label.Text = sensorIsRunning ? (sensor.kernel != 0) ? "1.0." + sensor.kernel : "none" : "awaiting response";
                        angleid_value_label.Text = sensorIsRunning ? (sensor.fs != 0) ? "1.0." + sensor.fs : "none" : "awaiting response";
                        uptime_value_label.Text = sensorIsRunning ? PrintUptime(sensor.uptime) : "awaiting response";

                        if (ConfigToolIP == 0)
                            ConfigToolIP = Modules.Server.ConfigAddress();

                        bool admin = Modules.Server.AdminMode();

                        // Needs a running sensor, admin mode and a nonzero stored IP.
                        drop_network_button.Enabled = (sensorIsRunning && admin && (sensor.ip != 0));
                        // Needs the sensor's config address to match the cached tool address,
                        // admin mode and a nonzero fs value.
                        drop_software_button.Enabled = ((ConfigToolIP == sensor.config) && admin && (sensor.fs != 0));
                    }

                    this.ResumeLayout();
                }
                else
                {
                    this.SuspendLayout();

                    foreach (Control c in this.Controls)
                        c.Visible = false;

                    title_label.Visible = true;
                    reboot_button.Visible = true;

                    this.ResumeLayout();
                }
            }
        }

        private void drop_software_button_Click(object sender, EventArgs e)
        {
            if (Sensors == null) return;
            if (Sensors.Count != 1) return;

            if (!Modules.Server.NetworkAssignments.ContainsKey(Sensors[0])) return;

            // Flashed flags are cleared on the assignment before it is stored, so the stored
            // record matches the reset just sent.
            var ip = Modules.Server.NetworkAssignments[Sensors[0]];
            ip.fw_flashed_ = false;
            ip.sw_flashed_ = false;

            Modules.Server.ResetFlashedSoftware(ip.address_);

            Modules.Server.StoreAddressDirectives(Sensors[0], ip);

            Modules.SensorViewer.SensorStatusHasChanged();

            UpdateDisplay();
        }
        private void drop_network_button_Click(object sender, EventArgs e)
        {
            if (Sensors == null) return;
            if (Sensors.Count != 1) return;

            if (!Modules.Server.NetworkAssignments.ContainsKey(Sensors[0])) return;

            // Clearing all four flags together marks the whole address setup for this sensor as
            // not done.
            var ip = Modules.Server.NetworkAssignments[Sensors[0]];
            ip.send_dhcp_ = false;
            ip.dhcp_acked_ = false;
            ip.config_sent_ = false;
            ip.nw_flashed_ = false;

            Modules.Server.ResetNetworkParameters(ip.address_);

            Modules.Server.StoreAddressDirectives(Sensors[0], ip);

            Modules.SensorViewer.SensorStatusHasChanged();

            UpdateDisplay();
        }
        private void reboot_button_Click(object sender, EventArgs e)
        {
            if (Sensors == null) return;

            var sensorList = new List<uint>();

            // Iteration runs over the assignments, so selected sensors lacking one are skipped,
            // and only those actually rebooted are reported as not running.
            foreach (var s in Modules.Server.NetworkAssignments)
                if (Sensors.Contains(s.Key))
                {
                    Modules.Server.Reboot(s.Value.address_);

                    sensorList.Add(s.Key);
                }

            Modules.SensorViewer.SensorListRunningStatusHasChanged(sensorList, false);
        }
    }
}
