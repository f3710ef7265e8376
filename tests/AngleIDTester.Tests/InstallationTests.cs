using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BriveLio;
using Xunit;
using Zaltario.SectorTestInterop;

namespace AngleIDTester.Tests
{
    /// <summary>
    /// Runs against the servers of stubs/servers.sh (tests/run.sh starts them). The product reads the
    /// server addresses from AngleIDTester.exe.config, so each job runs in an application domain that
    /// has that file as its configuration, as the program has. Each run of the program gets a domain of
    /// its own: Mono's WinForms posts BackgroundWorker completions to the first UI thread of a domain.
    /// </summary>
    public class InstallationTests
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(InstallationTests).Assembly.Location);
        static readonly Site Tester = NewSite();

        static Site NewSite(string config = "AngleIDTester.exe.config") => (Site)AppDomain.CreateDomain("AngleIDTester", null,
            new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = Path.Combine(Bin, config) })
            .CreateInstanceAndUnwrap(typeof(Site).Assembly.FullName, typeof(Site).FullName);

        public class Site : MarshalByRefObject
        {
            public string[] Run(Func<string[]> job) => job();
        }

        static void Servers(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("bash", Path.Combine(Bin, "../../stubs/servers.sh") + " " + args) { UseShellExecute = false }))
                Assert.True(p.WaitForExit(30000) && p.ExitCode == 0, "servers.sh " + args);
        }

        class DHCPLines : DHCPCallbackHandler
        {
            public readonly List<string> Lines = new List<string>();
            public override void OnDiscoverSuccess() => Lines.Add("discover");
            public override void OnDiscoverFailure(string e) => Lines.Add("discover failed: " + e);
            public override void OnOfferSuccess() => Lines.Add("offer");
            public override void OnOfferFailure(string e) => Lines.Add("offer failed: " + e);
            public override void OnRequestSuccess() => Lines.Add("request");
            public override void OnRequestFailure(string e) => Lines.Add("request failed: " + e);
            public override void OnAckSuccess() => Lines.Add("ack");
            public override void OnAckFailure(string e) => Lines.Add("ack failed: " + e);
        }

        static string[] Dhcp()
        {
            DHCPLines lines = new DHCPLines();
            bool passed = new DHCPTestWrapper(lines).PerformTest();
            return lines.Lines.Append(passed.ToString()).ToArray();
        }

        [Fact]
        public void DhcpWithoutServerFailsAtTheOffer()
        {
            Servers("stop dnsmasq");
            try
            {
                Assert.Equal(new[] { "discover", "offer failed: timeout", "False" }, Tester.Run(Dhcp));
            }
            finally
            {
                Servers("start dnsmasq");
            }
        }

        /// <summary>
        /// A boot server of the test's own: a second dnsmasq on 127.0.0.2 whose TFTP root is an empty
        /// temporary folder, so a request gets a TFTP error packet.
        /// </summary>
        [Fact]
        public void TftpErrorPacketGivesTheReason()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            try
            {
                using (Process p = Process.Start(new ProcessStartInfo("dnsmasq", "--conf-file=/dev/null --port=0 --bind-interfaces --listen-address=127.0.0.2 --enable-tftp --tftp-root="
                    + root + " --pid-file=" + Path.Combine(root, "pid")) { UseShellExecute = false }))
                    Assert.True(p.WaitForExit(30000) && p.ExitCode == 0, "dnsmasq");
                string firmware;
                Assert.False(new TFTPTestWrapper(new Address { ip_ = 0x7F000002, port_ = 69 }).RequestFirmware(out firmware));
                Assert.Matches("^TFTP error 1: .*not found", firmware);
            }
            finally
            {
                if (File.Exists(Path.Combine(root, "pid")))
                    Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(root, "pid")))).Kill();
                Directory.Delete(root, true);
            }
        }

        static readonly string[] Steps = { "dhcp{0}", "config{0}1", "tftp{0}1", "config{0}2", "tftp{0}2" };
        static readonly string Dhcp_lines = "- DHCPDISCOVER send success.\n- DHCPOFFER receive success.\n- DHCPREQUEST send success.\n- DHCPACK receive success.\n";
        static readonly string Config_sent = "- Configuration send success to " + Tester.Run(() => new[] { ConfigurationManager.AppSettings["ConfigServer"] })[0] + ":7788.\n";

        /// <summary>
        /// Starts the program's Main, clicks "Begin Test", waits until the button comes back and gives
        /// the button's text, then each step's box colour and label text; with message, then the
        /// caption and text of the message box the run shows, which is then closed.
        /// </summary>
        static string[] Chain(bool message)
        {
            Thread ui = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form form = null;
            for (int i = 0; i < 100 && (form == null || !form.IsHandleCreated); i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            }
            Control button = form.Controls["test_button"];
            Func<string[]> state = () => new[] { button.Enabled + " " + button.Text }.Concat(Steps.Select(step =>
                form.Controls[string.Format(step, "Box")].BackColor.Name + " " + form.Controls[string.Format(step, "Label")].Text)).ToArray();
            form.Invoke(new MethodInvoker(((Button)button).PerformClick));
            string shown = null;
            if (message)
            {
                // The message box is modal: the window's controls stay disabled until it is closed.
                Form box = null;
                for (int i = 0; i < 300 && box == null; i++)
                {
                    Thread.Sleep(100);
                    box = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f != form);
                }
                if (box != null)
                {
                    shown = box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Invoke(new MethodInvoker(box.Close));
                    // The box's own loop ends a moment later and takes its handle with it. The window
                    // is closed only after that, or that loop would take the window's quit message.
                    for (int i = 0; i < 100 && box.IsHandleCreated; i++)
                        Thread.Sleep(100);
                }
            }
            string[] result = (string[])form.Invoke(state);
            for (int i = 0; i < 600 && result[0] != "True Begin Test"; i++)
            {
                Thread.Sleep(100);
                result = (string[])form.Invoke(state);
            }
            form.Invoke(new MethodInvoker(form.Close));
            ui.Join(10000);
            return message ? result.Append(shown).ToArray() : result;
        }

        [Fact]
        public void BeginTestTurnsAllFiveBoxesGreen()
        {
            Assert.Equal(new[] { "True Begin Test", "LimeGreen " + Dhcp_lines, "LimeGreen " + Config_sent + "- Configuration receive success.\n",
                "LimeGreen - Kernel download success, version: 1.0.7.\n- Filesystem download success, version: 2.3.1.\n",
                "LimeGreen " + Config_sent + "- Configuration receive success.\n", "LimeGreen - Firmware download success, version: 4.12.0.\n" },
                NewSite().Run(() => Chain(false)));
        }

        [Fact]
        public void BeginTestStopsAtTheFirstFailure()
        {
            Servers("stop config");
            try
            {
                Assert.Equal(new[] { "True Begin Test", "LimeGreen " + Dhcp_lines, "Red " + Config_sent + "- Configuration receive failed: timeout.\n",
                    "LightGray ", "LightGray ", "LightGray " }, NewSite().Run(() => Chain(false)));
            }
            finally
            {
                Servers("start config");
            }
        }

        /// <summary>
        /// A DHCP server named by its host name is not an address: the first step throws, and the
        /// error is shown.
        /// </summary>
        [Fact]
        public void AnErrorThatEndsTheChainIsShown()
        {
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(config, File.ReadAllText(Path.Combine(Bin, "AngleIDTester.exe.config"))
                .Replace("\"DHCPServer\" value=\"127.0.0.1\"", "\"DHCPServer\" value=\"localhost\""));
            try
            {
                Assert.Equal(new[] { "True Begin Test", "LightGray ", "LightGray ", "LightGray ", "LightGray ", "LightGray ",
                    "AngleIDTester: An invalid IP address was specified." }, NewSite(config).Run(() => Chain(true)));
            }
            finally
            {
                File.Delete(config);
            }
        }
    }
}
