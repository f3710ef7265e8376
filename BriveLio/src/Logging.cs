using System;
using System.Windows.Forms;

namespace BriveLio
{
    /// <summary>
    /// The Logging tab: the server's monitor messages, one a line. Commissioning messages are also
    /// handed to the commissioning panel so that its workflow steps advance.
    /// </summary>
    public class Logging : UserControl
    {
        private ListBox lines;

        /// <summary>
        /// 0 keeps every line; past the limit the oldest line goes.
        /// </summary>
        public int MaximumLines { get; set; }

        public Logging()
        {
            lines = new ListBox();
            lines.Dock = DockStyle.Fill;
            lines.BorderStyle = BorderStyle.None;
            lines.IntegralHeight = false;
            lines.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            Controls.Add(lines);
        }

        public void Start()
        {
            // Messages are handed to the UI thread through this control, which needs its handle
            // even while its tab has not been shown.
            if (!IsHandleCreated)
                CreateHandle();
            Modules.Server.SetLogging(new Handler(this));
        }

        /// <summary>
        /// Called on the server's threads; the line is added on the UI thread.
        /// </summary>
        class Handler : Zaltario.BriveLioInterop.MonitorHandler
        {
            Logging logging;

            public Handler(Logging logging)
            {
                this.logging = logging;
            }

            public override void Value(string state)
            {
                if (logging.IsHandleCreated)
                    logging.BeginInvoke(new Action<string>(logging.AddLine), state);
            }
        }

        private void AddLine(string message)
        {
            lines.Items.Add(message);
            if (MaximumLines > 0)
                while (lines.Items.Count > MaximumLines)
                    lines.Items.RemoveAt(0);
            lines.TopIndex = lines.Items.Count - 1;
            HandOn(message);
        }

        /// <summary>
        /// A commissioning step arrives as its word, a space and the sensor's MAC (for the
        /// configuration step, the sensor's IP address).
        /// </summary>
        private static void HandOn(string message)
        {
            SensorCommissioningPanel panel = Modules.SensorViewer.CommissioningPanel;
            string[] parts = message.Split(' ');
            if (parts.Length != 2)
                return;
            switch (parts[0])
            {
                case "DHCP-ACKED":
                    panel.DHCPAcked(Utils.MAC2ID(parts[1]));
                    break;
                case "CONFIG-SENT":
                    panel.ConfigSent(Utils.IP2INT(parts[1]));
                    break;
                case "FIRMWARE-FLASHED":
                    panel.FirmwareFlashed(Utils.MAC2ID(parts[1]));
                    break;
                case "SOFTWARE-FLASHED":
                    panel.SoftwareFlashed(Utils.MAC2ID(parts[1]));
                    break;
                case "NETWORK-STORED":
                    panel.NetworkStored(Utils.MAC2ID(parts[1]));
                    break;
            }
        }
    }
}
