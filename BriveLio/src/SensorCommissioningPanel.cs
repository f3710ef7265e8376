/////////////////////////////////////////////////////////////////////////////
// DESCRIPTION
// 
//   UI Control for providing sensor commissioning functionality. 
//
/////////////////////////////////////////////////////////////////////////////

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Zaltario.BriveLioInterop;

namespace BriveLio
{

    /// <summary>
    /// Shows and edits the network assignment (address, netmask, gateway) of one selected sensor
    /// and shows how far its commissioning has progressed. Setting Sensor loads that sensor's entry
    /// from Modules.Server.NetworkAssignments into Assignment, fills the text boxes, rechecks
    /// validity and passes the result to workflow for display. Text edits are revalidated through
    /// UpdateEditorValidity, and the commit button writes the parsed values back through
    /// StoreAddressDirectives. Progress callbacks such as DHCPAcked or FirmwareFlashed set one flag
    /// on the stored entry through UpdateAssignment, which reassigns Sensor when that sensor is on
    /// screen so the editor refreshes.
    /// </summary>
    public class SensorCommissioningPanel : UserControl
    {
        #region Windows Forms UI
        private System.Windows.Forms.Label mac_label;
        private System.Windows.Forms.Button commit_network_button;
        private System.Windows.Forms.Label netmask_label;
        private System.Windows.Forms.Label gateway_label;
        private System.Windows.Forms.Label address_label;
        private System.Windows.Forms.TextBox netmask_text;
        private System.Windows.Forms.TextBox gateway_text;
        private System.Windows.Forms.TextBox address_text;
		#endregion
        private System.Windows.Forms.Label title_label;
        private System.Windows.Forms.Label sensor_label;
        public System.Windows.Forms.Label step1;
        public System.Windows.Forms.Label step2;
        public System.Windows.Forms.Label step3;
        public System.Windows.Forms.Label step4;
        public System.Windows.Forms.Label step5;
        public System.Windows.Forms.Label step6;
        public System.Windows.Forms.Label tick1;
        public System.Windows.Forms.Label tick2;
        public System.Windows.Forms.Label tick6;
        public System.Windows.Forms.Label tick5;
        public System.Windows.Forms.Label tick4;
        public System.Windows.Forms.Label tick3;
        public System.Windows.Forms.PictureBox progress1;
        public System.Windows.Forms.PictureBox progress2;
        public System.Windows.Forms.PictureBox progress3;
        public System.Windows.Forms.PictureBox progress4;
        public System.Windows.Forms.PictureBox progress5;
        public System.Windows.Forms.PictureBox progress6;
        private System.Windows.Forms.Label install_test_label;
        /// <summary>
        /// Sensor id for which the setter shows install_test_label instead of leaving the step list
        /// uncovered.
        /// </summary>
        private UInt32 test_sensor;

        private Workflow workflow;

        /// <summary>
        /// Takes the assignment by ref so the anonymous methods in the callbacks change the same
        /// value that UpdateAssignment stores afterwards.
        /// </summary>
        private delegate void AssignmentModifier(ref IP assignment);

        public SensorCommissioningPanel() {
            InitializeComponent();
            // Created after InitializeComponent, so the panel handed to it already has all its
            // controls built.
            workflow = new Workflow(this);
            test_sensor = Utils.MAC2ID("00:11:CE:D4:00:01");
        }

        /// <summary>
        /// The modifier runs only when the sensor is non-zero and has an entry, but
        /// StoreAddressDirectives is called either way with whatever assignment holds. Reassigning
        /// Sensor to itself makes the setter reload the stored entry and refresh the editor and
        /// workflow.
        /// </summary>
        private void UpdateAssignment(UInt32 sensor, AssignmentModifier f) {
            IP assignment = new IP();
            assignment.edited_ = false;
            if(sensor != 0 && Modules.Server.NetworkAssignments.TryGetValue(sensor, out assignment))
                f(ref assignment);
            Modules.Server.StoreAddressDirectives(sensor, assignment);
            if(sensor == Sensor)
                Sensor = sensor;
            Modules.SensorViewer.SensorStatusHasChanged();
        }

        public void DHCPAcked(UInt32 sensor) {
            UpdateAssignment(sensor, delegate(ref IP assignment) {
                assignment.dhcp_acked_ = true;
            });
        }

        /// <summary>
        /// Finds the sensor by a linear search for the first entry whose address_ equals sensor_ip;
        /// if no entry matches, nothing is stored or refreshed.
        /// </summary>
        public void ConfigSent(UInt64 sensor_ip) {
            UInt32 sensor = 0;
            foreach(KeyValuePair<uint, IP> kvp in Modules.Server.NetworkAssignments) {
                if(kvp.Value.address_ == sensor_ip) {
                    sensor = kvp.Key;
                    break;
                }
            }
            if(sensor == 0)
                return;
            UpdateAssignment(sensor, delegate(ref IP assignment) {
                assignment.config_sent_ = true;
            });
        }

        public void FirmwareFlashed(UInt32 sensor) {
            UpdateAssignment(sensor, delegate(ref IP assignment) {
                assignment.fw_flashed_ = true;
            });
        }

        public void SoftwareFlashed(UInt32 sensor) {
            UpdateAssignment(sensor, delegate(ref IP assignment) {
                assignment.sw_flashed_ = true;
            });
        }

        public void NetworkStored(UInt32 sensor) {
            UpdateAssignment(sensor, delegate(ref IP assignment) {
                assignment.nw_flashed_ = true;
            });
        }

        /// <summary>
        /// Set by Utils.UpdateIPAddressValidity from the text handlers; IsValidGateway is also
        /// overwritten by the subnet check in UpdateEditorValidity.
        /// </summary>
        private Boolean IsValidAddress = false;
        private Boolean IsValidNetmask = false;
        private Boolean IsValidGateway = false;

        /// <summary>
        /// Raised only for address edits, and also when UpdateEditorFromAssignment rewrites the
        /// address text, because no_callbacks does not guard it.
        /// </summary>
        public event EventHandler IPAddressChanged;

        private void commit_network_button_Click(object sender, System.EventArgs e) {
            if(!IsValidAssignment)
                return;
            Assignment.address_ = Utils.IP2INT(address_text.Text); 
            Assignment.netmask_ = Utils.IP2INT(netmask_text.Text);
            Assignment.gateway_ = Utils.IP2INT(gateway_text.Text);
            // Clearing the later flags means a changed address has to be sent, configured and
            // stored again.
            Assignment.send_dhcp_ = true;
            Assignment.nw_flashed_ = false;
            Assignment.config_sent_ = false;
            Assignment.dhcp_acked_ = false;
            Modules.Server.StoreAddressDirectives(Sensor, Assignment);
            // Reassigning the backing value reloads the entry just stored, which disables the
            // button again because EditorContentsHasChanged becomes false.
            Sensor = sensor;
            Modules.SensorViewer.SensorStatusHasChanged();
        }

        /// <summary>
        /// Backing field; 0 means no sensor is selected and the panel is hidden.
        /// </summary>
        private UInt32 sensor = 0; 
        public UInt32 Sensor {
            get {
                return sensor;
            }
            set {
                sensor = value;
                // Reset first so a sensor with no entry starts from a fresh assignment.
                Assignment = new IP();
                if(sensor != 0)
                    Modules.Server.NetworkAssignments.TryGetValue(sensor, out Assignment);
                UpdateEditorFromAssignment();
                UpdateEditorValidity();

                // The editor is filled and validated before workflow is told, so workflow sees the
                // edited_ state computed for the new sensor.
                workflow.SensorHasAssignment(sensor, Assignment);
                workflow.UpdateVisualization(sensor);

                install_test_label.Visible = (sensor == test_sensor);
            }
        }

        /// <summary>
        /// Working copy of the selected sensor's entry, replaced on every Sensor set and changed by
        /// the commit and by the edited_ toggle.
        /// </summary>
        IP Assignment;

        private Boolean IsValidAssignment {
            get {
                // A zero sensor is never valid, so the commit button stays disabled while nothing
                // is selected.
                return IsValidAddress && IsValidGateway && IsValidNetmask && Sensor != 0;
            }
        }

        private Boolean SensorAddressHasBeenFlashed {
            get {
                return Assignment.nw_flashed_; 
            }
        }

        private Boolean EditorContentsHasChanged {
            get {
                // A missing send_dhcp_ counts as a change, so an entry that has never been
                // committed can be stored even with unchanged values.
                return Assignment.address_ != Utils.IP2INT(address_text.Text)  || 
                       Assignment.netmask_ != Utils.IP2INT(netmask_text.Text)  || 
                       Assignment.gateway_ != Utils.IP2INT(gateway_text.Text)  ||
                       !Assignment.send_dhcp_;
            }
        }

        private void UpdateEditorValidity() {
            // Skipped while UpdateEditorFromAssignment fills the boxes; the Sensor setter calls it
            // afterwards once the texts are complete.
            if(no_callbacks)
                return;
            // Check to see if the IP address requested would cause the sensor to end up
            // on a bad subnet
            if(IsValidNetmask && IsValidAddress) {
                UInt64 address = Utils.IP2INT(address_text.Text);
                UInt64 netmask = Utils.IP2INT(netmask_text.Text);
                UInt64 gateway = Utils.IP2INT(gateway_text.Text);
                IsValidGateway =  ((address & netmask) == (gateway & netmask));
                if(IsValidGateway)
                    gateway_text.BackColor = Color.White;
                else
                    gateway_text.BackColor = Utils.ErrorColor;
            }

            // currently, detect edits by comparison with the assignment.  
            if (Assignment.edited_ != EditorContentsHasChanged)
            {
                // Toggled only when it differs from the editor state, so workflow is notified once
                // for each change between edited and unedited.
                Assignment.edited_ = !Assignment.edited_;
                workflow.SensorHasAssignment(sensor, Assignment);
                workflow.UpdateVisualization(sensor);
            }

            // Once nw_flashed_ is set, the address can no longer be committed from this panel.
            commit_network_button.Enabled = !SensorAddressHasBeenFlashed &&
                                            IsValidAssignment && 
                                            EditorContentsHasChanged;
        }

        private void UpdateEditorFromAssignment() {
            this.Visible = !(Sensor == 0);
            // The TextChanged handlers still update the IsValid flags while this is set; only
            // UpdateEditorValidity is suppressed.
            no_callbacks = true;
            mac_label.Text = "";
            address_text.Text = "0.0.0.0";
            netmask_text.Text = "0.0.0.0";
            gateway_text.Text = "0.0.0.0";
            if(Sensor != 0) {
                mac_label.Text = Utils.ID2MAC(Sensor);
                address_text.Text = Utils.INT2IP(Assignment.address_, "");
                netmask_text.Text = Utils.INT2IP(Assignment.netmask_, "255.255.255.0");
                gateway_text.Text = Utils.INT2IP(Assignment.gateway_, "");
            }
            // The boxes are locked once the address has been stored on the sensor.
            address_text.Enabled = !SensorAddressHasBeenFlashed;
            gateway_text.Enabled = !SensorAddressHasBeenFlashed;
            netmask_text.Enabled = !SensorAddressHasBeenFlashed;
            no_callbacks = false;
        }

        private void address_text_TextChanged(object sender, System.EventArgs e) {
            if(IPAddressChanged != null)
                IPAddressChanged(this, null);
            // The flag is updated before UpdateEditorValidity reads it, for the same reason in all
            // three handlers.
            Utils.UpdateIPAddressValidity(address_text, ref IsValidAddress);
            UpdateEditorValidity();
        }

        private void gateway_text_TextChanged(object sender, EventArgs e) {
            Utils.UpdateIPAddressValidity(gateway_text, ref IsValidGateway);
            UpdateEditorValidity();
        }

        private void netmask_text_TextChanged(object sender, EventArgs e) {
            Utils.UpdateIPAddressValidity(netmask_text, ref IsValidNetmask);
            UpdateEditorValidity();
        }

        /// <summary>
        /// True only inside UpdateEditorFromAssignment.
        /// </summary>
        private Boolean no_callbacks = false;

        #region Windows UI functions 
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
 
        /// <summary>
        /// Each text box gets its Text before its TextChanged handler is attached, so no handler
        /// runs here. The sample texts are replaced when Sensor is set. install_test_label starts
        /// at the same point as progress2 and is sized to cover steps two to six when visible.
        /// </summary>
        private void InitializeComponent() {
            this.mac_label = new System.Windows.Forms.Label();
            this.commit_network_button = new System.Windows.Forms.Button();
            this.netmask_label = new System.Windows.Forms.Label();
            this.gateway_label = new System.Windows.Forms.Label();
            this.address_label = new System.Windows.Forms.Label();
            this.netmask_text = new System.Windows.Forms.TextBox();
            this.gateway_text = new System.Windows.Forms.TextBox();
            this.address_text = new System.Windows.Forms.TextBox();
            this.title_label = new System.Windows.Forms.Label();
            this.sensor_label = new System.Windows.Forms.Label();
            this.step1 = new System.Windows.Forms.Label();
            this.step2 = new System.Windows.Forms.Label();
            this.step3 = new System.Windows.Forms.Label();
            this.step4 = new System.Windows.Forms.Label();
            this.step5 = new System.Windows.Forms.Label();
            this.step6 = new System.Windows.Forms.Label();
            this.tick1 = new System.Windows.Forms.Label();
            this.tick2 = new System.Windows.Forms.Label();
            this.tick6 = new System.Windows.Forms.Label();
            this.tick5 = new System.Windows.Forms.Label();
            this.tick4 = new System.Windows.Forms.Label();
            this.tick3 = new System.Windows.Forms.Label();
            this.progress1 = new System.Windows.Forms.PictureBox();
            this.progress2 = new System.Windows.Forms.PictureBox();
            this.progress3 = new System.Windows.Forms.PictureBox();
            this.progress4 = new System.Windows.Forms.PictureBox();
            this.progress5 = new System.Windows.Forms.PictureBox();
            this.progress6 = new System.Windows.Forms.PictureBox();
            this.install_test_label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.progress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress6)).BeginInit();
            this.SuspendLayout();
            // 
            // mac_label
            // 
            this.mac_label.AutoSize = true;
            this.mac_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mac_label.Location = new System.Drawing.Point(155, 147);
            this.mac_label.Name = "mac_label";
            this.mac_label.Size = new System.Drawing.Size(171, 21);
            this.mac_label.TabIndex = 46;
            this.mac_label.Text = "00:11:CE:EE:EE:EE";
            // 
            // commit_network_button
            // 
            this.commit_network_button.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.commit_network_button.Location = new System.Drawing.Point(62, 290);
            this.commit_network_button.Name = "commit_network_button";
            this.commit_network_button.Size = new System.Drawing.Size(267, 33);
            this.commit_network_button.TabIndex = 42;
            this.commit_network_button.Text = "Store network configuration";
            this.commit_network_button.UseVisualStyleBackColor = true;
            this.commit_network_button.Click += new System.EventHandler(this.commit_network_button_Click);
            // 
            // netmask_label
            // 
            this.netmask_label.AutoSize = true;
            this.netmask_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.netmask_label.Location = new System.Drawing.Point(58, 219);
            this.netmask_label.Name = "netmask_label";
            this.netmask_label.Size = new System.Drawing.Size(80, 21);
            this.netmask_label.TabIndex = 45;
            this.netmask_label.Text = "Netmask";
            // 
            // gateway_label
            // 
            this.gateway_label.AutoSize = true;
            this.gateway_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.gateway_label.Location = new System.Drawing.Point(58, 255);
            this.gateway_label.Name = "gateway_label";
            this.gateway_label.Size = new System.Drawing.Size(81, 21);
            this.gateway_label.TabIndex = 44;
            this.gateway_label.Text = "Gateway";
            // 
            // address_label
            // 
            this.address_label.AutoSize = true;
            this.address_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.address_label.Location = new System.Drawing.Point(58, 183);
            this.address_label.Name = "address_label";
            this.address_label.Size = new System.Drawing.Size(95, 21);
            this.address_label.TabIndex = 43;
            this.address_label.Text = "IP address";
            // 
            // netmask_text
            // 
            this.netmask_text.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.netmask_text.Location = new System.Drawing.Point(157, 216);
            this.netmask_text.Name = "netmask_text";
            this.netmask_text.Size = new System.Drawing.Size(172, 28);
            this.netmask_text.TabIndex = 40;
            this.netmask_text.Text = "255.255.0.0";
            this.netmask_text.TextChanged += new System.EventHandler(this.netmask_text_TextChanged);
            // 
            // gateway_text
            // 
            this.gateway_text.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.gateway_text.Location = new System.Drawing.Point(157, 252);
            this.gateway_text.Name = "gateway_text";
            this.gateway_text.Size = new System.Drawing.Size(172, 28);
            this.gateway_text.TabIndex = 41;
            this.gateway_text.Text = "10.42.5.84";
            this.gateway_text.TextChanged += new System.EventHandler(this.gateway_text_TextChanged);
            // 
            // address_text
            // 
            this.address_text.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.address_text.Location = new System.Drawing.Point(157, 180);
            this.address_text.Name = "address_text";
            this.address_text.Size = new System.Drawing.Size(172, 28);
            this.address_text.TabIndex = 39;
            this.address_text.Text = "255.255.255.255";
            this.address_text.TextChanged += new System.EventHandler(this.address_text_TextChanged);
            // 
            // title_label
            // 
            this.title_label.AutoSize = true;
            this.title_label.Font = new System.Drawing.Font("Arial", 29F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.title_label.Location = new System.Drawing.Point(14, 13);
            this.title_label.Name = "title_label";
            this.title_label.Size = new System.Drawing.Size(335, 33);
            this.title_label.TabIndex = 47;
            this.title_label.Text = "Install or upgrade sensor";
            // 
            // sensor_label
            // 
            this.sensor_label.AutoSize = true;
            this.sensor_label.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.sensor_label.Location = new System.Drawing.Point(58, 147);
            this.sensor_label.Name = "sensor_label";
            this.sensor_label.Size = new System.Drawing.Size(67, 21);
            this.sensor_label.TabIndex = 48;
            this.sensor_label.Text = "Sensor";
            // 
            // step1
            // 
            this.step1.AutoSize = true;
            this.step1.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.step1.Location = new System.Drawing.Point(46, 98);
            this.step1.Name = "step1";
            this.step1.Size = new System.Drawing.Size(231, 25);
            this.step1.TabIndex = 50;
            this.step1.Text = "Edit sensor IP address";
            // 
            // step2
            // 
            this.step2.AutoSize = true;
            this.step2.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.step2.Location = new System.Drawing.Point(46, 353);
            this.step2.Name = "step2";
            this.step2.Size = new System.Drawing.Size(268, 25);
            this.step2.TabIndex = 51;
            this.step2.Text = "Send IP address to sensor";
            // 
            // step3
            // 
            this.step3.AutoSize = true;
            this.step3.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.step3.Location = new System.Drawing.Point(46, 421);
            this.step3.Name = "step3";
            this.step3.Size = new System.Drawing.Size(288, 25);
            this.step3.TabIndex = 52;
            this.step3.Text = "Send configuration to sensor";
            // 
            // step4
            // 
            this.step4.AutoSize = true;
            this.step4.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.step4.Location = new System.Drawing.Point(46, 489);
            this.step4.Name = "step4";
            this.step4.Size = new System.Drawing.Size(204, 25);
            this.step4.TabIndex = 53;
            this.step4.Text = "Store boot firmware";
            // 
            // step5
            // 
            this.step5.AutoSize = true;
            this.step5.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.step5.Location = new System.Drawing.Point(46, 557);
            this.step5.Name = "step5";
            this.step5.Size = new System.Drawing.Size(235, 25);
            this.step5.TabIndex = 54;
            this.step5.Text = "Store AngleID software";
            // 
            // step6
            // 
            this.step6.AutoSize = true;
            this.step6.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.step6.Location = new System.Drawing.Point(46, 625);
            this.step6.Name = "step6";
            this.step6.Size = new System.Drawing.Size(276, 25);
            this.step6.TabIndex = 55;
            this.step6.Text = "Store IP address on sensor";
            // 
            // tick1
            // 
            this.tick1.AutoSize = true;
            this.tick1.Font = new System.Drawing.Font("Wingdings", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(2)));
            this.tick1.Location = new System.Drawing.Point(4, 96);
            this.tick1.Name = "tick1";
            this.tick1.Size = new System.Drawing.Size(41, 36);
            this.tick1.TabIndex = 56;
            this.tick1.Text = "ü";
            // 
            // tick2
            // 
            this.tick2.AutoSize = true;
            this.tick2.Font = new System.Drawing.Font("Wingdings", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(2)));
            this.tick2.Location = new System.Drawing.Point(3, 350);
            this.tick2.Name = "tick2";
            this.tick2.Size = new System.Drawing.Size(41, 36);
            this.tick2.TabIndex = 58;
            this.tick2.Text = "ü";
            // 
            // tick6
            // 
            this.tick6.AutoSize = true;
            this.tick6.Font = new System.Drawing.Font("Wingdings", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(2)));
            this.tick6.Location = new System.Drawing.Point(3, 619);
            this.tick6.Name = "tick6";
            this.tick6.Size = new System.Drawing.Size(41, 36);
            this.tick6.TabIndex = 59;
            this.tick6.Text = "ü";
            // 
            // tick5
            // 
            this.tick5.AutoSize = true;
            this.tick5.Font = new System.Drawing.Font("Wingdings", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(2)));
            this.tick5.Location = new System.Drawing.Point(3, 551);
            this.tick5.Name = "tick5";
            this.tick5.Size = new System.Drawing.Size(41, 36);
            this.tick5.TabIndex = 60;
            this.tick5.Text = "ü";
            // 
            // tick4
            // 
            this.tick4.AutoSize = true;
            this.tick4.Font = new System.Drawing.Font("Wingdings", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(2)));
            this.tick4.Location = new System.Drawing.Point(3, 489);
            this.tick4.Name = "tick4";
            this.tick4.Size = new System.Drawing.Size(41, 36);
            this.tick4.TabIndex = 61;
            this.tick4.Text = "ü";
            // 
            // tick3
            // 
            this.tick3.AutoSize = true;
            this.tick3.Font = new System.Drawing.Font("Wingdings", 32F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(2)));
            this.tick3.Location = new System.Drawing.Point(3, 421);
            this.tick3.Name = "tick3";
            this.tick3.Size = new System.Drawing.Size(41, 36);
            this.tick3.TabIndex = 62;
            this.tick3.Text = "ü";
            // 
            // progress1
            // 
            this.progress1.Image = global::BriveLio.Properties.Resources.progress;
            this.progress1.Location = new System.Drawing.Point(3, 92);
            this.progress1.Name = "progress1";
            this.progress1.Size = new System.Drawing.Size(40, 40);
            this.progress1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.progress1.TabIndex = 68;
            this.progress1.TabStop = false;
            // 
            // progress2
            // 
            this.progress2.Image = global::BriveLio.Properties.Resources.progress;
            this.progress2.Location = new System.Drawing.Point(3, 347);
            this.progress2.Name = "progress2";
            this.progress2.Size = new System.Drawing.Size(40, 40);
            this.progress2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.progress2.TabIndex = 69;
            this.progress2.TabStop = false;
            // 
            // progress3
            // 
            this.progress3.Image = global::BriveLio.Properties.Resources.progress;
            this.progress3.Location = new System.Drawing.Point(3, 414);
            this.progress3.Name = "progress3";
            this.progress3.Size = new System.Drawing.Size(40, 40);
            this.progress3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.progress3.TabIndex = 70;
            this.progress3.TabStop = false;
            // 
            // progress4
            // 
            this.progress4.Image = global::BriveLio.Properties.Resources.progress;
            this.progress4.Location = new System.Drawing.Point(3, 484);
            this.progress4.Name = "progress4";
            this.progress4.Size = new System.Drawing.Size(40, 40);
            this.progress4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.progress4.TabIndex = 71;
            this.progress4.TabStop = false;
            // 
            // progress5
            // 
            this.progress5.Image = global::BriveLio.Properties.Resources.progress;
            this.progress5.Location = new System.Drawing.Point(3, 549);
            this.progress5.Name = "progress5";
            this.progress5.Size = new System.Drawing.Size(40, 40);
            this.progress5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.progress5.TabIndex = 72;
            this.progress5.TabStop = false;
            // 
            // progress6
            // 
            this.progress6.Image = global::BriveLio.Properties.Resources.progress;
            this.progress6.Location = new System.Drawing.Point(3, 617);
            this.progress6.Name = "progress6";
            this.progress6.Size = new System.Drawing.Size(40, 40);
            this.progress6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.progress6.TabIndex = 73;
            this.progress6.TabStop = false;
            // 
            // install_test_label
            // 
            this.install_test_label.AutoSize = true;
            this.install_test_label.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.install_test_label.Location = new System.Drawing.Point(3, 347);
            this.install_test_label.Name = "install_test_label";
            this.install_test_label.Size = new System.Drawing.Size(360, 350);
            this.install_test_label.TabIndex = 74;
            this.install_test_label.Text = @"DHCP currently appears to be enabled on the sensor.  The rest of this commissioning process is not applicable, since there is no need to assign an IP address. If this is not what you expect, please do not install the sensor into the infrastructure.  Instead contact tech support. ";
            this.install_test_label.Visible = false;
            // 
            // SensorCommissioningPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.install_test_label);
            this.Controls.Add(this.progress6);
            this.Controls.Add(this.progress5);
            this.Controls.Add(this.progress4);
            this.Controls.Add(this.progress3);
            this.Controls.Add(this.progress2);
            this.Controls.Add(this.progress1);
            this.Controls.Add(this.tick3);
            this.Controls.Add(this.tick4);
            this.Controls.Add(this.tick5);
            this.Controls.Add(this.tick6);
            this.Controls.Add(this.tick2);
            this.Controls.Add(this.tick1);
            this.Controls.Add(this.step6);
            this.Controls.Add(this.step5);
            this.Controls.Add(this.step4);
            this.Controls.Add(this.step3);
            this.Controls.Add(this.step2);
            this.Controls.Add(this.step1);
            this.Controls.Add(this.sensor_label);
            this.Controls.Add(this.title_label);
            this.Controls.Add(this.mac_label);
            this.Controls.Add(this.commit_network_button);
            this.Controls.Add(this.netmask_label);
            this.Controls.Add(this.gateway_label);
            this.Controls.Add(this.address_label);
            this.Controls.Add(this.netmask_text);
            this.Controls.Add(this.gateway_text);
            this.Controls.Add(this.address_text);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel,
                                                                    ((byte)(0)));
            this.Name = "SensorCommissioningPanel";
            this.Size = new System.Drawing.Size(369, 724);
            ((System.ComponentModel.ISupportInitialize)(this.progress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progress6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

    }
}
