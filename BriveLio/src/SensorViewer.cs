/*
 * Shows every licensed sensor in a list with its MAC, IP, stored network and software flags and a
 * status line, and keeps that list current from two sources. A one-second timer rebuilds the list
 * when licences change and copies the server's network assignments into connection_state_. A
 * background thread polls connection_state_ one sensor at a time under mtx_. When a polled
 * sensor's running state differs from its record, the thread hands the change to the UI thread
 * through BeginInvoke, where UpdateSensorStatus records it, checks stored settings and refreshes
 * recipes before the list is redrawn. Selecting rows sends one sensor to the commissioning panel
 * or the whole selection to the viewing panel.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Zaltario.BriveLioInterop;

namespace BriveLio
{
    public partial class SensorViewer : UserControl
    {
        /// <summary>
        /// Background thread running StatusProbe; it is joined when the application exits.
        /// </summary>
        Thread status_thread_;
        /// <summary>
        /// Cleared through StatusCheckingEnabled to pause polling; the probe reads it under mtx_.
        /// </summary>
        bool status_check_enabled_ = true;
        /// <summary>
        /// Set once on application exit; the probe checks it at both of its lock points and leaves
        /// its loop.
        /// </summary>
        bool terminated_ = false;
        /// <summary>
        /// Pause after polling a sensor that had been polled before; since one sensor is polled per
        /// pause, each of n sensors is revisited roughly every n × 2 seconds plus poll time.
        /// </summary>
        int delay_milliseconds_ = 2000;

        PeriodicAction Timer;
        /// <summary>
        /// Forces the first timer tick to build the list and the IP label even when the licences
        /// report no change.
        /// </summary>
        bool first_time = true;

        /// <summary>
        /// Sensor ID that StatusString labels as the installation-test virtual sensor before any
        /// other check.
        /// </summary>
        uint test_sensor;
        /// <summary>
        /// Written by UpdateSensorStatus; a sensor missing here counts as neither running nor
        /// stopped.
        /// </summary>
        SortedDictionary<uint, bool> SensorStatus = new SortedDictionary<uint, bool>(); // sensors running in the server
        /// <summary>
        /// The probe's record for each sensor ID, guarded by mtx_ and brought in line with the
        /// network assignments on every timer tick.
        /// </summary>
        SortedDictionary<uint, ConnectionState> connection_state_ = new SortedDictionary<uint, ConnectionState>();
        /// <summary>
        /// Poll record for one sensor: the address to probe, the last running result, and when it
        /// was last polled; a zero last_poke_ marks a sensor that has not been polled yet.
        /// </summary>
        class ConnectionState
        {
            public ConnectionState(uint address)
            {
                last_poke_ = new DateTime(0);
                address_ = address;
                running_ = false;
                tested_ = false;
            }

            public DateTime last_poke_;
            public uint address_;
            public bool running_;
            public bool tested_;
        }
        /// <summary>
        /// Guards connection_state_, status_check_enabled_ and terminated_, which the UI thread and
        /// the probe thread share.
        /// </summary>
        Mutex mtx_ = new Mutex();

        public SensorViewer()
        {
            InitializeComponent();

            // Built with a one-second TimeSpan; each trigger runs Timer_Triggered.
            Timer = new PeriodicAction(new TimeSpan(0, 0, 0, 1, 0));
            Timer.Triggered += new PeriodicAction.TimedAction(Timer_Triggered);

            // The probe starts before any connection state exists, so it idles with nothing to
            // poll until the first timer tick fills connection_state_.
            status_thread_ = new Thread(SensorViewer.StatusProbe);
            status_thread_.Start(this);
            // The exit handler stops the probe and joins its thread.
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            test_sensor = Utils.MAC2ID("00:11:CE:D4:00:01");

            // windowed error message
            CommissioningPanel.IPAddressChanged +=new EventHandler(CommissioningPanel_IPAddressChanged);
        }

        /// <summary>
        /// Target of the probe's BeginInvoke, so it runs on the UI thread.
        /// </summary>
        public void SensorRunningStatusHasChanged(uint sensor, bool running)
        {
            UpdateSensorStatus(sensor, running);
            UpdateListView();
        }

        /// <summary>
        /// Applies one running state to several sensors; sensors without a probe record are still
        /// recorded in SensorStatus.
        /// </summary>
        public void SensorListRunningStatusHasChanged(List<uint> sensors, bool running)
        {
            // The probe reports only changes against its own record, so that record follows too.
            mtx_.WaitOne();
            foreach (var sensor in sensors)
                if (connection_state_.ContainsKey(sensor))
                    connection_state_[sensor].running_ = running;
            mtx_.ReleaseMutex();
            foreach(var sensor in sensors)
                UpdateSensorStatus(sensor, running);
            UpdateListView();
        }

        public void SensorStatusHasChanged()
        {
            UpdateListView();
        }

        public bool SensorIsRunning(uint sensor)
        {
            return SensorStatus.ContainsKey(sensor) && SensorStatus[sensor];
        }

        /// <summary>
        /// An unknown sensor returns false here and from SensorIsRunning, so the two are not
        /// opposites.
        /// </summary>
        public bool SensorIsNotRunning(uint sensor)
        {
            return SensorStatus.ContainsKey(sensor) && !SensorStatus[sensor];
        }

        /// <summary>
        /// Returns 0 for a sensor with no network assignment.
        /// </summary>
        public uint GetAddress(uint sensor)
        {
            SortedDictionary<uint, IP> assignments = Modules.Server.NetworkAssignments;
            if (assignments.ContainsKey(sensor))
                return assignments[sensor].address_;
            return 0;
        }

        /// <summary>
        /// Write-only switch; while false the probe keeps looping but skips polling, and its
        /// round-robin position is kept.
        /// </summary>
        public bool StatusCheckingEnabled { set { 
            mtx_.WaitOne();
            status_check_enabled_ = value;
            mtx_.ReleaseMutex();
        } }

        delegate void SensorStatusDelegate(uint sensor, bool running);

        /// <summary>
        /// Sets the flag under the mutex, then waits for the probe, which sees the flag after at
        /// most one 10 ms sleep plus any poll in progress.
        /// </summary>
        void Application_ApplicationExit(object sender, EventArgs e)
        {
            mtx_.WaitOne();
            terminated_ = true;
            mtx_.ReleaseMutex();
            status_thread_.Join();
        }

        /// <summary>
        /// Thread entry point; unwraps the viewer passed to Start.
        /// </summary>
        static void StatusProbe(object o)
        {
            SensorViewer sv = o as SensorViewer;
            if (sv != null)
                sv.StatusProbe();
        }

        /// <summary>
        /// Round-robin poller: under the mutex it picks the next key above the last one polled and
        /// reads its address, polls the sensor outside the mutex so the UI thread is not held up
        /// during the network call, then locks again to record the result.
        /// </summary>
        void StatusProbe()
        {
            uint sensor = 0;
            DateTime next = new DateTime();
            while (true)
            {
                // The short sleep keeps the loop from spinning while it waits for next or while
                // polling is disabled.
                Thread.Sleep(10);

                DateTime now;
                uint last_sensor;
                uint address = 0;
                try
                {
                    mtx_.WaitOne();
                    // Break and continue both leave through the finally block, which releases the
                    // mutex.
                    if (terminated_)
                        break;
                    now = DateTime.UtcNow;
                    if (now < next || !status_check_enabled_)
                        continue;
                    // With keys 5, 9 and 12: after 9 the loop picks 12; after 12 no key is larger,
                    // so sensor keeps the first key, 5, and the cycle wraps. An empty dictionary
                    // leaves sensor at 0, so nothing is polled.
                    last_sensor = sensor;
                    sensor = 0;
                    foreach (var kvp in connection_state_)
                    {
                        if (sensor == 0)
                            sensor = kvp.Key;  // initialise to the first entry to do endlessly
                        if (kvp.Key > last_sensor)
                        {
                            sensor = kvp.Key;
                            break;
                        }
                    }
                    // The UI thread replaces and removes entries, so the address is read here.
                    if (sensor != 0)
                        address = connection_state_[sensor].address_;
                }
                finally
                {
                    mtx_.ReleaseMutex();
                }

                CommissioningParams f = null;
                bool running = false;
                if (sensor != 0)
                    f = new CommissioningParams();
                // The boolean result of the call is taken as the sensor's running state.
                if (sensor != 0)
                    running = Modules.Server.GetSensorNetworkAndSoftware(address, f);
                try
                {
                    mtx_.WaitOne();
                    if (terminated_)
                        break;
                    // An entry removed or given a new address while it was polled keeps its state.
                    if (sensor != 0 && connection_state_.ContainsKey(sensor) && connection_state_[sensor].address_ == address)
                    {
                        // Only a change against the record is reported; BeginInvoke queues the
                        // call without waiting, so the probe does not wait on the UI thread while
                        // it holds the mutex.
                        if (running != connection_state_[sensor].running_)
                            BeginInvoke(new SensorStatusDelegate(SensorRunningStatusHasChanged), new object[] { sensor, running });
                        // After a sensor's first poll the next poll starts at once, so newly added
                        // sensors are swept quickly; after later polls the next one waits
                        // delay_milliseconds_.
                        if (connection_state_[sensor].last_poke_ == new DateTime())
                            next = now;
                        else
                            next = now + new TimeSpan(0, 0, 0, 0, delay_milliseconds_);
                        connection_state_[sensor].running_ = running;
                        connection_state_[sensor].last_poke_ = now;
                        connection_state_[sensor].tested_ = true;
                    }
                }
                finally
                {
                    mtx_.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Copies the network assignments into connection_state_ under the mutex. Unlicensed or
        /// zero-address sensors are dropped, and a record whose address is unchanged is kept. A
        /// changed address gets a fresh record, which resets running_ and makes the probe poll that
        /// sensor promptly.
        /// </summary>
        private void UpdateSensorStatusQueries()
        {
            SortedDictionary<uint, IP> assignments = Modules.Server.NetworkAssignments;
            SortedDictionary<uint, uint> licences = Modules.Server.LicensedSensors; // list of sensor licences ...
            mtx_.WaitOne();
            foreach (var ka in assignments) // list of sensors running here with IP addresses (may or may not be operating yet ...)
            {
                if (!licences.ContainsKey(ka.Key)) // if a licence has been lost, stop testing that sensor
                {
                    connection_state_.Remove(ka.Key);
                    continue;
                }
                if (ka.Value.address_ == 0) // some problem re config (zero IP)
                {
                    connection_state_.Remove(ka.Key);
                    continue;
                }
                if (connection_state_.ContainsKey(ka.Key))
                {
                    if (connection_state_[ka.Key].address_ == ka.Value.address_)
                        continue;
                    // Replacing the record instead of editing it means a result polled against the
                    // old address fails the probe's address check and is thrown away.
                    connection_state_.Remove(ka.Key);
                }
                connection_state_.Add(ka.Key, new ConnectionState(ka.Value.address_));
            }
            mtx_.ReleaseMutex();
        }

        private void Timer_Triggered(DateTime now)
        {
            // only reconfigure the listview if the sensor licence has changed
            if (first_time || Modules.Server.UpdateLicensedSensors())
            {
                UpdateListView();
                // ip_label is AutoSize, so its width follows the text; moving Left by the change
                // in width keeps the right edge fixed. For example, width growing from 103 to 200
                // moves Left from 1210 to 1113.
                string ip = Utils.INT2IP(Modules.Server.ConfigAddress(), "unknown");
                int save_ip_width = ip_label.Width;
                int save_ip_left = ip_label.Left;
                ip_label.Text = "IP address " + ip;
                ip_label.Left = save_ip_left - (ip_label.Width - save_ip_width);
            }
            first_time = false;
            // Runs on every tick, so assignment changes reach the probe within about a second.
            UpdateSensorStatusQueries();
        }

        /// <summary>
        /// Rebuilds every row from the licensed sensors, so a sensor with an assignment but no
        /// licence gets no row; the selection is saved by the sensor ID in Tag and restored in
        /// AddListViewItem.
        /// </summary>
        private void UpdateListView()
        {
            Modules.Server.UpdateAddressDirectives();

            var sensor_ips = Modules.Server.NetworkAssignments;
            var licences = Modules.Server.LicensedSensors;

            List<uint> selected = new List<uint>();
            foreach (ListViewItem item in SensorListView.SelectedItems)
                selected.Add((uint)item.Tag);
            SensorListView.SuspendLayout();
            SensorListView.Items.Clear();
            foreach (var f in licences)
            {
                AddListViewItem(f.Key, selected, sensor_ips);
            }
            SensorListView.ResumeLayout();
        }

        /// <summary>
        /// Records the new state, then, for a running sensor whose network settings are not yet
        /// confirmed, reads back the settings stored on the sensor and marks what it finds.
        /// </summary>
        private void UpdateSensorStatus(uint sensor, bool running)
        {
            // this function is only called when the network status of a sensor CHANGES
            // so it's okay to call UpdateAddressDirectives() here (if a sensor is running and now isn't or vice-versa)
            if (SensorStatus.ContainsKey(sensor))
                SensorStatus[sensor] = running;
            else
                SensorStatus.Add(sensor, running);

            if (running)
            {
                Modules.Server.UpdateAddressDirectives();
                var sensor_ips = Modules.Server.NetworkAssignments;
                if (sensor_ips.ContainsKey(sensor))
                {
                    var ip = sensor_ips[sensor];
                    if (ip.nw_flashed_ == false)
                    {
                        CommissioningParams c = new CommissioningParams();
                        if (Modules.Server.GetSensorNetworkAndSoftware(ip.address_, c))
                        {
                            bool store = false;
                            // A nonzero stored IP counts as the network settings being confirmed.
                            if (c.ip != 0)
                            {
                                ip.config_sent_ = true; // if IP matches, it still might have just been configured
                                ip.nw_flashed_ = true;
                                store = true; // store the fact that NW is verified ...
                            }
                            // A nonzero stored software value marks both software and firmware
                            // confirmed, and only once.
                            if (c.fs != 0 && !ip.sw_flashed_)
                            {
                                ip.sw_flashed_ = true;
                                ip.fw_flashed_ = true;
                                store = true; // store the fact that SW is verified ...
                            }
                            // With both confirmed, the DHCP step counts as acknowledged;
                            // StatusString needs this flag to report the sensor as running
                            // normally.
                            if (ip.sw_flashed_ && ip.nw_flashed_)
                                ip.dhcp_acked_ = true;
                            // If the MAC check fails for this stored software value, the
                            // assignment is cleared and the sensor is recorded as not running,
                            // which clears the recipe view. An error window then shows the address
                            // and MAC. The recursive call takes only the not-running branch, so it
                            // ends at once.
                            if (c.fs > 2035 && !Modules.Server.CheckMAC(ip.address_, sensor))
                            {
                                Modules.Server.StoreAddressDirectives(sensor, new IP());
                                UpdateSensorStatus(sensor, false);
                                ErrorWindow.ErrorSensorAddressMismatch(Utils.INT2IP(ip.address_, "0.0.0.0"), Utils.ID2MAC(sensor));
                                return;
                            }
                            // Flags are sent to the server only when something was newly
                            // confirmed.
                            if (store)
                                Modules.Server.StoreAddressDirectives(sensor, ip);
                        }
                    }
                }
            }
            if (running) // always try to obtain sensor state on server status change
            {
                List<Recipe> recipes = new List<Recipe>();
                SortedDictionary<uint, uint> addresses = new SortedDictionary<uint, uint>();
                uint sensor_address = GetAddress(sensor);
                // Recipes and addresses read from the sensor are applied to the recipe list for
                // this sensor only if the read succeeds.
                Modules.Server.ReadSensorState(sensor_address);
                if (Modules.Server.GetSensorState(sensor_address, recipes, addresses))
                    Modules.RecipeList.AssertRecipesAndAddresses(sensor, recipes, addresses);
            }
            if (!running) // when sensor is no longer running, clear all recipes and addresses
                Modules.RecipeList.RecipeViewerSensorNotRunning();
        }

        /// <summary>
        /// Picks the status text in priority order: the test sensor first, then running sensors by
        /// their flags, then stopped sensors by setup stage. For example, a running sensor with
        /// dhcp_acked_ false, nw_flashed_ false and sw_flashed_ true gets "reboot the sensor to
        /// update its IP address".
        /// </summary>
        private string StatusString(uint sensor, IP assignment)
        {
            if (sensor == test_sensor)
                return ("virtual sensor for installation test");
            if (SensorIsRunning(sensor))
            {
                if (!assignment.dhcp_acked_)
                {
                    if (!assignment.nw_flashed_ && assignment.sw_flashed_)
                        return ("reboot the sensor to update its IP address");
                    else if (assignment.nw_flashed_ && !assignment.sw_flashed_)
                        return ("reboot the sensor to upgrade its software");
                    else
                        return ("reboot the sensor to set up IP and software");
                }
                else if (!assignment.sw_flashed_)
                    return ("reboot the sensor to upgrade its software");
                else
                    return ("sensor is running");
            }
            // A sensor that is not running with send_dhcp_ false still needs its IP entered or
            // edited.
            if (!assignment.send_dhcp_)
            {
                if (assignment.address_ == 0)
                    return ("enter an IP address for the sensor");
                else
                    return ("edit the IP address of the sensor");
            }
            if (!assignment.sw_flashed_)
                return ("sensor software install / upgrade in progress");
            if (!assignment.nw_flashed_)
                return ("sensor IP address configuration in progress");
            return ("waiting for sensor to respond");
        }

        /// <summary>
        /// Default assignment for licensed sensors that have none on the server, so their rows show
        /// "pending" in both stored columns and a status from StatusString.
        /// </summary>
        IP zero_assignment()
        {
            IP assignment = new IP();
            assignment.address_ = 0;
            assignment.gateway_ = 0;
            assignment.netmask_ = 0;
            assignment.send_dhcp_ = false;
            assignment.dhcp_acked_ = false;
            assignment.config_sent_ = false;
            assignment.fw_flashed_ = false;
            assignment.sw_flashed_ = false;
            assignment.nw_flashed_ = false;
            assignment.edited_ = false;
            return assignment;
        }

        private void AddListViewItem(uint sensor, List<uint> selected, SortedDictionary<uint, IP> assignments)
        {
            IP assignment = zero_assignment();

            if (assignments.ContainsKey(sensor))
                assignment = assignments[sensor];
            string status = StatusString(sensor, assignment);
            // Sub-items follow the header order: MAC, IP, stored IP flag, stored software flag,
            // status.
            ListViewItem item = new ListViewItem(Utils.ID2MAC(sensor));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Utils.INT2IP(assignment.address_, "")));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, assignment.nw_flashed_ ? "confirmed": "pending"));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, assignment.sw_flashed_ ? "confirmed": "pending"));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, status));
            // Tag holds the sensor ID that UpdateListView uses to restore the selection and that
            // the selection handler reads.
            item.Tag = sensor;
            SensorListView.Items.Add(item);
            if (selected.Contains(sensor))
                item.Selected = true;
        }

        /// <summary>
        /// A single selected sensor that is not running and not fully confirmed goes to the
        /// commissioning panel alone; any other selection clears that panel and passes all selected
        /// nonzero IDs to the viewing panel.
        /// </summary>
        private void sensors_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SensorListView.SelectedItems.Count == 1)
            {
                uint sensor = (uint)SensorListView.SelectedItems[0].Tag;
                if (sensor != 0)
                {
                    SortedDictionary<uint, IP> assignments = Modules.Server.NetworkAssignments;
                    IP assignment = zero_assignment();
                    if (assignments.ContainsKey(sensor))
                        assignment = assignments[sensor];
                    if (!SensorIsRunning(sensor) && (!assignment.nw_flashed_ || !assignment.sw_flashed_))
                    {
                        if (CommissioningPanel.Sensor != sensor)
                            CommissioningPanel.Sensor = sensor;
                        ViewingPanel.Sensors = null;
                        return;
                    }
                }
            }
            // Zero clears the commissioning panel, the same value it gets in the designer.
            CommissioningPanel.Sensor = 0;
            List<uint> sensors = new List<uint>();
            foreach (ListViewItem item in SensorListView.SelectedItems)
            {
                uint sensor = (uint)item.Tag;
                if (sensor != 0)
                    sensors.Add(sensor);
            }
            ViewingPanel.Sensors = sensors;
        }

        void CommissioningPanel_IPAddressChanged(object sender, EventArgs e)
        {
            // Editing the IP hides the error window that UpdateSensorStatus opens on an address
            // mismatch.
            ErrorWindow.Visible = false;
        }

        private void licensing_label_Click(object sender, EventArgs e)
        {
            // The licence text and the list are always flipped together, so one is shown while the
            // other is hidden.
            license_text.Visible = !license_text.Visible;
            license_title.Visible = !license_title.Visible;
            SensorListView.Visible = !SensorListView.Visible;
        }
    }
}
