/*
 * Runs a chain of network tests on a background worker and shows their progress in the form. The
 * order is DHCP, then configuration, then kernel and filesystem downloads, then a second
 * configuration exchange, then a firmware download, and each stage runs only if the one before it
 * succeeded. Each stage paints its box green or red and appends lines to the label beside it.
 * Nested callback classes turn step events from the interop wrappers into label lines, using
 * helpers that marshal onto the UI thread. The button click resets the display and starts the
 * worker, and completion re-enables the button and reports any exception.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Zaltario.SectorTestInterop;

namespace BriveLio
{
    internal delegate void SetStateCallback(bool success);

    internal delegate void SetTextCallback(string text);

    public partial class MainForm : Form
    {
        public MainForm()
        {
            // Wires up the Paint, Click, DoWork and RunWorkerCompleted handlers, so it must run
            // before anything else touches the controls.
            InitializeComponent();
        }

        /// <summary>
        /// Disabling the button keeps a second click from calling RunWorkerAsync while the worker
        /// is still busy, which would throw InvalidOperationException.
        /// </summary>
        private void test_button_Click(object sender, EventArgs e)
        {
            // Disable the button while the test is running and reset all status elements.
            test_button.Enabled = false;
            test_button.Text = "Testing...";
            // Clearing matters because add_label_line only ever appends, so old lines would
            // otherwise carry over into the next run.
            dhcpLabel.Text = "";
            configLabel1.Text = "";
            tftpLabel1.Text = "";
            configLabel2.Text = "";
            tftpLabel2.Text = "";

            // LightGray is the neutral color, which update_box_state never sets, so any stage the
            // chain does not reach in this run stays gray.
            dhcpBox.BackColor = Color.LightGray;
            configBox1.BackColor = Color.LightGray;
            tftpBox1.BackColor = Color.LightGray;
            configBox2.BackColor = Color.LightGray;
            tftpBox2.BackColor = Color.LightGray;

            // Start the background thread so the test can run.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread, so every control change goes through update_box_state or
        /// add_label_line. The nesting stops at the first failing stage, and an exception thrown
        /// here ends the chain and arrives in RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker_PerformTest(object sender, DoWorkEventArgs e)
        {
            // The DHCP wrapper reports each step through this callback, which writes into
            // dhcpLabel while PerformTest is running.
            DHCPCallback dhcp_callback = new DHCPCallback(this);
            DHCPTestWrapper dhcp_test = new DHCPTestWrapper(dhcp_callback);

            bool success = dhcp_test.PerformTest();
            update_box_state(dhcpBox, success);

            if (success)
            {
                // ConfigCallback takes its target label at construction, so the same class serves
                // this stage with configLabel1 and the later stage with configLabel2.
                ConfigCallback config_callback = new ConfigCallback(this, configLabel1);
                ConfigTestWrapper config_test = new ConfigTestWrapper(config_callback);

                success = config_test.PerformTest();
                update_box_state(configBox1, success);

                if (success)
                {
                    // The boot server address comes from the first configuration test, and this
                    // one wrapper is reused for the kernel, filesystem and firmware requests.
                    TFTPTestWrapper tftp_test = new TFTPTestWrapper(config_test.GetBootServerAddress());
                    string version;

                    // The out string holds the version on success and the failure text otherwise,
                    // as the two messages built from it show.
                    success = tftp_test.RequestKernel(out version);
                    if (!success)
                    {
                        add_label_line(tftpLabel1, "Kernel download failed: " + version);
                        // tftpBox1 covers both downloads, so it turns red as soon as either one
                        // fails and green only after both succeed.
                        update_box_state(tftpBox1, false);
                    }
                    else
                    {
                        add_label_line(tftpLabel1, "Kernel download success, version: " + version);

                        success = tftp_test.RequestFilesystem(out version);
                        if (!success)
                        {
                            add_label_line(tftpLabel1, "Filesystem download failed: " + version);
                            update_box_state(tftpBox1, false);
                        }
                        else
                        {
                            add_label_line(tftpLabel1, "Filesystem download success, version: " + version);
                            update_box_state(tftpBox1, true);

                            ConfigCallback config2_callback = new ConfigCallback(this, configLabel2);
                            // The second configuration test is aimed at the config server address
                            // returned by the first configuration test.
                            SpotlightConfigTestWrapper config2_test = new SpotlightConfigTestWrapper(config2_callback, config_test.GetConfigServerAddress());

                            success = config2_test.PerformTest();
                            update_box_state(configBox2, success);

                            if (success)
                            {
                                success = tftp_test.RequestFirmware(out version);
                                if (!success)
                                {
                                    add_label_line(tftpLabel2, "Firmware download failed: " + version);
                                }
                                else
                                {
                                    add_label_line(tftpLabel2, "Firmware download success, version: " + version);
                                }

                                // tftpBox2 is painted only when the second configuration test has
                                // passed, and it gets a single color for the firmware download
                                // result.
                                update_box_state(tftpBox2, success);
                            }
                        }
                    }
                }
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Each Invoke runs its lambda on the button's owning thread and waits for it to
            // finish, which restores the button so another run can be started.
            test_button.Invoke(new MethodInvoker(() =>
            {
                test_button.Enabled = true;
            }
            ));

            test_button.Invoke(new MethodInvoker(() =>
            {
                test_button.Text = "Begin Test";
            }
            ));

            // A step that threw ended the chain without a box or line of its own.
            if (e.Error != null)
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Maps each of the eight DHCP step events to one line in dhcpLabel, with failure events
        /// adding the error string. As a nested class it can reach the form's private dhcpLabel and
        /// add_label_line.
        /// </summary>
        public class DHCPCallback : DHCPCallbackHandler
        {
            /// <summary>
            /// The form whose label receives the lines; it is set once in the constructor.
            /// </summary>
            private MainForm form_;

            public DHCPCallback(MainForm form)
            {
                form_ = form;
            }

            #region DHCPCallbackHandler Members

            public override void OnOfferSuccess()
            {
                update_label("DHCPOFFER receive success");
            }

            public override void OnOfferFailure(string error_string)
            {
                update_label("DHCPOFFER receive failed: " + error_string);
            }

            public override void OnDiscoverSuccess()
            {
                update_label("DHCPDISCOVER send success");
            }

            public override void OnDiscoverFailure(string error_string)
            {
                update_label("DHCPDISCOVER send failed: " + error_string);
            }

            public override void OnRequestSuccess()
            {
                update_label("DHCPREQUEST send success");
            }

            public override void OnRequestFailure(string error_string)
            {
                update_label("DHCPREQUEST send failed: " + error_string);
            }

            public override void OnAckSuccess()
            {
                update_label("DHCPACK receive success");
            }

            public override void OnAckFailure(string error_string)
            {
                update_label("DHCPACK receive failed: " + error_string);
            }
            #endregion

            private void update_label(string label_text)
            {
                form_.add_label_line(form_.dhcpLabel, label_text);
            }
        }

        /// <summary>
        /// Maps the four configuration step events to lines in whichever label it was given.
        /// Successful sends name the destination, and failures add the error string.
        /// </summary>
        public class ConfigCallback : ConfigCallbackHandler
        {
            private MainForm form_;
            private Label label_;
            
            public ConfigCallback(MainForm form, Label label)
            {
                form_ = form;
                label_ = label;
            }

            #region ConfigCallbackHandler Members

            public override void OnSendSuccess(string dest)
            {
                update_label("Configuration send success to " + dest);
            }

            public override void OnSendFailure(string error_string)
            {
                update_label("Configuration send failed: " + error_string);
            }

            public override void OnReceiveSuccess()
            {
                update_label("Configuration receive success");
            }

            public override void OnReceiveFailure(string error_string)
            {
                update_label("Configuration receive failed: " + error_string);
            }
            #endregion

            private void update_label(string label_text)
            {
                form_.add_label_line(label_, label_text);
            }
        }

        delegate void SetBoxStateCallback(PictureBox box, bool state);

        /// <summary>
        /// Off the UI thread, it re-invokes itself through a delegate on the box's thread with the
        /// same arguments. Invoke blocks, so colors change in the order the worker sets them. A
        /// true state gives LimeGreen and a false state gives Red.
        /// </summary>
        private void update_box_state(PictureBox box, bool state)
        {
            if (box.InvokeRequired)
            {
                SetBoxStateCallback d = new SetBoxStateCallback(update_box_state);
                box.Invoke(d, new object[] { box, state });
            }
            else
            {
                // The control's InvokeRequired property is false and we are free to update the box.
                if (state == true)
                {
                    box.BackColor = Color.LimeGreen;
                }
                else
                {
                    box.BackColor = Color.Red;
                }
            }
        }

        delegate void SetLabelTextCallback(Label label, string text);

        /// <summary>
        /// Uses the same self-reinvoking pattern as update_box_state. For example, an empty label
        /// followed by the text "DHCPOFFER receive success" becomes "- DHCPOFFER receive
        /// success.\n", and the next call adds its line after that. The text keeps growing until
        /// the next button click clears it.
        /// </summary>
        private void add_label_line(Label label, string label_text)
        {
            // Invoke this only if the calling thread is not the owner of the control.
            if (label.InvokeRequired)
            {
                SetLabelTextCallback d = new SetLabelTextCallback(add_label_line);
                label.Invoke(d, new object[] { label, label_text });
            }
            else
            {
                // The control's InvokeRequired property is false and we are free to update the label.
                label.Text = label.Text + "- " + label_text + ".\n";
            }
        }

        #region Painting attributes

        /// <summary>
        /// Draws the stage title centered over the box's background color. Changing BackColor makes
        /// the control repaint, so the title survives every color change. The font and format are
        /// created and disposed on each paint.
        /// </summary>
        private void dhcpBox_Paint(object sender, PaintEventArgs e)
        {
            using (Font textFont = new Font("Arial", 14))
            using (StringFormat textFormat = new StringFormat())
            {
                textFormat.LineAlignment = StringAlignment.Center;
                textFormat.Alignment = StringAlignment.Center;
                e.Graphics.DrawString("DHCP Test", textFont, Brushes.Black, dhcpBox.ClientRectangle, textFormat);
            }
        }

        private void configBox1_Paint(object sender, PaintEventArgs e)
        {
            using (Font textFont = new Font("Arial", 14))
            using (StringFormat textFormat = new StringFormat())
            {
                textFormat.LineAlignment = StringAlignment.Center;
                textFormat.Alignment = StringAlignment.Center;
                // The layout rectangle is dhcpBox's client area. All five boxes are 165 by 67 in
                // the designer, so the title centers the same way in each.
                e.Graphics.DrawString("Configuration Test", textFont, Brushes.Black, dhcpBox.ClientRectangle, textFormat);
            }
        }

        private void tftpBox1_Paint(object sender, PaintEventArgs e)
        {
            using (Font textFont = new Font("Arial", 14))
            using (StringFormat textFormat = new StringFormat())
            {
                textFormat.LineAlignment = StringAlignment.Center;
                textFormat.Alignment = StringAlignment.Center;
                // DrawString wraps text that is too long for the rectangle's width, so this longer
                // title may take up two lines within the box.
                e.Graphics.DrawString("Kernel/Filesystem Download Test", textFont, Brushes.Black, dhcpBox.ClientRectangle, textFormat);
            }
        }

        private void configBox2_Paint(object sender, PaintEventArgs e)
        {
            using (Font textFont = new Font("Arial", 14))
            using (StringFormat textFormat = new StringFormat())
            {
                textFormat.LineAlignment = StringAlignment.Center;
                textFormat.Alignment = StringAlignment.Center;
                e.Graphics.DrawString("Standalone Configuration Test", textFont, Brushes.Black, dhcpBox.ClientRectangle, textFormat);
            }
        }

        private void tftpBox2_Paint(object sender, PaintEventArgs e)
        {
            using (Font textFont = new Font("Arial", 14))
            using (StringFormat textFormat = new StringFormat())
            {
                textFormat.LineAlignment = StringAlignment.Center;
                textFormat.Alignment = StringAlignment.Center;
                e.Graphics.DrawString("Firmware Download Test", textFont, Brushes.Black, dhcpBox.ClientRectangle, textFormat);
            }
        }
        #endregion
    }
}
