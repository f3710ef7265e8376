using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLio.Tests
{
	/// <summary>
	/// Runs the program through its own entry point on a UI thread of its own, and drives its
	/// controls there through their own events.
	/// </summary>
	sealed class App : IDisposable
	{
		public MainForm Form;
		readonly Thread thread;

		/// <summary>
		/// The licence server refuses, so the sensors are licensed here, behind it.
		/// </summary>
		public App(params uint[] licensed)
		{
			Modules.Server.LicensedSensors.Clear();
			foreach (uint sensor in licensed)
				Modules.Server.LicensedSensors[sensor] = sensor;
			Program.main_form = null;
			Modules.SensorViewer = null;
			thread = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null));
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			Assert.True(Until(() => Program.main_form != null && ((MainForm)Program.main_form).IsHandleCreated, null));
			Form = (MainForm)Program.main_form;
			// The first tick of the sensor list has run.
			Assert.True(Wait(() => Modules.SensorViewer != null && Find<Label>(Modules.SensorViewer, "ip_label").Text.StartsWith("IP address")));
		}

		public void Do(Action action)
		{
			Form.Invoke(action);
		}

		public T Get<T>(Func<T> read)
		{
			return (T)Form.Invoke(read);
		}

		/// <summary>
		/// Polls on the UI thread until the condition holds, at most the given time.
		/// </summary>
		public bool Wait(Func<bool> condition, int milliseconds = 30000)
		{
			return Until(() => Get(condition), milliseconds);
		}

		static bool Until(Func<bool> condition, int? milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < (milliseconds ?? 20000))
			{
				if (condition())
					return true;
				Thread.Sleep(50);
			}
			return false;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Raises the control's own Click event, as a click of the user does.
		/// </summary>
		public static void Click(Control control)
		{
			Assert.True(control.Enabled, control.Name + " is enabled");
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		public static ListViewItem Row(ListView list, string text)
		{
			foreach (ListViewItem item in list.Items)
				if (item.Text == text)
					return item;
			return null;
		}

		/// <summary>
		/// Makes the row the only selected one, as a click on it does.
		/// </summary>
		public static void Select(ListView list, string text)
		{
			list.SelectedItems.Clear();
			Row(list, text).Selected = true;
		}

		/// <summary>
		/// Commissions a sensor at the address (127.0.0.x) through Server, as a stored directive
		/// does, and waits until it answers there.
		/// </summary>
		public static void Commission(uint sensor, byte host)
		{
			IP directive = new IP();
			directive.address_ = Server.Address(127, 0, 0, host);
			directive.netmask_ = Server.Address(255, 0, 0, 0);
			directive.gateway_ = Server.Address(127, 0, 0, 1);
			directive.send_dhcp_ = true;
			Modules.Server.StoreAddressDirectives(sensor, directive);
			Assert.True(Until(() => Modules.Server.GetSensorNetworkAndSoftware(directive.address_, new CommissioningParams()), null));
		}

		public bool Running(uint sensor)
		{
			return Wait(() => Modules.SensorViewer.SensorIsRunning(sensor));
		}

		/// <summary>
		/// Closes the window, as the user does; the program's Main returns.
		/// </summary>
		public void Dispose()
		{
			Form.BeginInvoke(new Action(Form.Close));
			Assert.True(thread.Join(20000), "Main returned");
		}
	}
}
