/*
 * Drives the sensors tab of the running program through App: the sensor list, commissioning, the
 * status probe, the maintenance panel, the log and closing the window. Each test commissions or
 * stores what it needs through Modules.Server and licenses its sensors by passing them to App. It
 * then changes controls on the UI thread with app.Do, and waits with app.Wait until the program's
 * periodic probe shows the outcome. List rows are named by the MAC text ID2MAC gives, so 0xA10001
 * becomes 00:11:CE:A1:00:01.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLio.Tests
{
	public class SensorTests
	{
		[Fact]
		public void SensorsTabListsLicensedSensorsAndTogglesTheLicence()
		{
			// Only the first sensor is commissioned, at 127.0.0.11. The second is licensed but has
			// no address.
			App.Commission(0xA10001, 11);
			using (App app = new App(0xA10001, 0xA10002))
			{
				ListView list = App.Find<ListView>(Modules.SensorViewer, "SensorListView");
				// The probe must first mark the first sensor as running before its row is checked.
				Assert.True(app.Wait(() => App.Row(list, "00:11:CE:A1:00:01").SubItems[4].Text == "sensor is running"));
				app.Do(() =>
				{
					ListViewItem running = App.Row(list, "00:11:CE:A1:00:01");
					Assert.Equal(new[] { "127.0.0.11", "confirmed", "confirmed" },
					             new[] { running.SubItems[1].Text, running.SubItems[2].Text, running.SubItems[3].Text });
					ListViewItem fresh = App.Row(list, "00:11:CE:A1:00:02");
					Assert.Equal("", fresh.SubItems[1].Text);
					Assert.Equal("pending", fresh.SubItems[2].Text);
					Assert.Equal("enter an IP address for the sensor", fresh.SubItems[4].Text);
					// Exactly the two licensed sensors have rows.
					Assert.Equal(2, list.Items.Count);
					Assert.Equal("IP address " + Utils.INT2IP(Modules.Server.ConfigAddress(), ""),
					             App.Find<Label>(Modules.SensorViewer, "ip_label").Text);

					Label licence = App.Find<Label>(Modules.SensorViewer, "license_text");
					// label4 toggles between the licence text and the list, so a second click
					// brings the list back.
					App.Click(App.Find<Label>(Modules.SensorViewer, "label4"));
					Assert.True(licence.Visible);
					Assert.False(list.Visible);
					App.Click(App.Find<Label>(Modules.SensorViewer, "label4"));
					Assert.False(licence.Visible);
					Assert.True(list.Visible);
				});
			}
		}

		[Fact]
		public void CommissioningStoresTheNetworkAndAdvancesTheSixSteps()
		{
			uint sensor = 0xA20001;
			// This sensor is not commissioned beforehand; the panel does it below.
			using (App app = new App(sensor))
			{
				ListView list = App.Find<ListView>(Modules.SensorViewer, "SensorListView");
				SensorCommissioningPanel panel = Modules.SensorViewer.CommissioningPanel;
				Label[] ticks = { panel.tick1, panel.tick2, panel.tick3, panel.tick4, panel.tick5, panel.tick6 };
				List<int> steps = new List<int>();
				app.Do(() =>
				{
					// Selecting the row points the commissioning panel at this sensor.
					App.Select(list, "00:11:CE:A2:00:01");
					Assert.Equal(sensor, panel.Sensor);
					Assert.True(panel.Visible);
					// Each tick records its step the first time it turns visible, so steps keeps
					// the order in which the ticks appeared. step copies i so that each handler
					// keeps its own index rather than the loop's last value.
					for (int i = 0; i < 6; i++)
					{
						int step = i;
						ticks[i].VisibleChanged += (s, e) => { if (ticks[step].Visible && !steps.Contains(step)) steps.Add(step); };
					}

					TextBox address = App.Find<TextBox>(panel, "address_text");
					TextBox netmask = App.Find<TextBox>(panel, "netmask_text");
					TextBox gateway = App.Find<TextBox>(panel, "gateway_text");
					Button store = App.Find<Button>(panel, "commit_network_button");
					// A three-part address gets the error colour and keeps the store button
					// disabled.
					address.Text = "127.0.0";
					Assert.Equal(Utils.ErrorColor, address.BackColor);
					Assert.False(store.Enabled);
					address.Text = "127.0.0.21";
					netmask.Text = "255.255.255.0";
					gateway.Text = "10.0.0.1";
					// A gateway outside the subnet is refused.
					Assert.Equal(Utils.ErrorColor, gateway.BackColor);
					Assert.False(store.Enabled);
					gateway.Text = "127.0.0.1";
					Assert.Equal(Color.White, gateway.BackColor);
					App.Click(store);
					Assert.True(Modules.Server.NetworkAssignments[sensor].send_dhcp_);
				});
				// All six ticks must appear within 30 s, and in the order 0 to 5.
				Assert.True(app.Wait(() => steps.Count == 6), "steps seen: " + string.Join(",", steps));
				Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5 }, steps);
				Assert.True(app.Running(sensor));
				IP stored = app.Get(() => Modules.Server.NetworkAssignments[sensor]);
				Assert.Equal(Utils.IP2INT("127.0.0.21"), stored.address_);
				Assert.True(stored.nw_flashed_ && stored.sw_flashed_);
			}
		}

		[Fact]
		public void StatusProbeShowsRunningSensorsReadsTheirRecipesAndCatchesAWrongMac()
		{
			// sensor runs at .31 with one recipe of data 31. impostor's stored entry names that
			// same address.
			uint sensor = 0xA30001, impostor = 0xA30002;
			App.Commission(sensor, 31);
			uint address = Server.Address(127, 0, 0, 31);
			Recipe recipe = new Recipe();
			recipe.endpoint_.data_ = 31;
			recipe.sector0_.sensor_ = sensor;
			// These calls are the same as RecipeTests.Store, but their results are not checked
			// here.
			Modules.Server.SetSensorState(address, new List<Recipe> { recipe }, new SortedDictionary<uint, uint>());
			Modules.Server.CommitSensorState(address);
			// The impostor's entry names the address of another sensor.
			IP wrong = new IP();
			wrong.address_ = address;
			Modules.Server.StoreAddressDirectives(impostor, wrong);

			using (App app = new App(sensor, impostor))
			{
				ListView list = App.Find<ListView>(Modules.SensorViewer, "SensorListView");
				ListView recipes = App.Find<ListView>(Modules.RecipeList, "recipes");
				Assert.True(app.Wait(() => App.Row(list, "00:11:CE:A3:00:01").SubItems[4].Text == "sensor is running"));
				// The recipe row appears although the recipe tab is never selected.
				Assert.True(app.Wait(() => App.Row(recipes, "31 / 0 digital tether") != null));
				Assert.True(app.Get(() => Modules.RecipeList.SensorIsLoaded(sensor)));

				ErrorMessage error = App.Find<ErrorMessage>(Modules.SensorViewer, "ErrorWindow");
				// Once the mismatch is found, the impostor's stored address is 0 and its row shows
				// no address.
				Assert.True(app.Wait(() => error.Visible));
				app.Do(() =>
				{
					Assert.Equal("Sensor IP doesn't match MAC", App.Find<Label>(error, "error_title").Text);
					Assert.Equal(0u, Modules.Server.NetworkAssignments[impostor].address_);
					Assert.Equal("", App.Row(list, "00:11:CE:A3:00:02").SubItems[1].Text);
					Assert.False(Modules.SensorViewer.SensorIsRunning(impostor));
				});
				// The impostor is polled no more: the sensor at that address goes down and comes back,
				// and the impostor is not taken for running.
				Modules.Server.Reboot(address);
				Assert.True(app.Wait(() => !Modules.SensorViewer.SensorIsRunning(sensor)));
				Assert.True(app.Running(sensor));
				// Wait returning false after 5 s is the pass: the impostor never counts as
				// running.
				Assert.False(app.Wait(() => Modules.SensorViewer.SensorIsRunning(impostor), 5000));
			}
		}

		[Fact]
		public void MaintenancePanelShowsStoresErasesThemAndReboots()
		{
			// first runs at .41 and second at .42, both with the gateway and netmask
			// App.Commission sets.
			uint first = 0xA40001, second = 0xA40002;
			App.Commission(first, 41);
			App.Commission(second, 42);
			using (App app = new App(first, second))
			{
				ListView list = App.Find<ListView>(Modules.SensorViewer, "SensorListView");
				SensorViewingPanel panel = App.Find<SensorViewingPanel>(Modules.SensorViewer, "ViewingPanel");
				Func<string, string> text = name => App.Find<Label>(panel, name).Text;
				Assert.True(app.Running(first) && app.Running(second));
				app.Do(() =>
				{
					App.Select(list, "00:11:CE:A4:00:01");
					Assert.True(panel.Visible);
					Assert.Equal(new[] { "127.0.0.41", "127.0.0.1", "255.0.0.0", Utils.INT2IP(Modules.Server.ConfigAddress(), ""), "1.0.2041", "1.0.2042" },
					             new[] { text("address_value_label"), text("gateway_value_label"), text("netmask_value_label"),
					                     text("config_value_label"), text("kernel_value_label"), text("angleid_value_label") });
					// Uptime is in whole seconds, with either "second" or "seconds".
					Assert.Matches("^[0-9]+ seconds?$", text("uptime_value_label"));

					// The software erase needs this tool's address as the stored config address, so it goes first.
					App.Click(App.Find<Button>(panel, "drop_software_button"));
					Assert.Equal("none", text("angleid_value_label"));
					Assert.False(Modules.Server.NetworkAssignments[first].sw_flashed_);
					// Dropping the network shows "cleared" and turns send_dhcp_ off, so the sensor
					// has no address to come back to.
					App.Click(App.Find<Button>(panel, "drop_network_button"));
					Assert.Equal("cleared", text("address_value_label"));
					Assert.False(Modules.Server.NetworkAssignments[first].send_dhcp_);

					// Both rows are selected, so the reboot acts on each of them.
					App.Row(list, "00:11:CE:A4:00:01").Selected = true;
					App.Row(list, "00:11:CE:A4:00:02").Selected = true;
					// A quick reboot, over before the probe comes round to them.
					LocationSystem.SensorServer.RebootTime = 0;
					App.Click(App.Find<Button>(panel, "reboot_button"));
					// The static value is set back right after the click, so later reboots in the
					// run are not quick as well.
					LocationSystem.SensorServer.RebootTime = 10000;
					// Both sensors are marked down at once, before any probe has run.
					Assert.False(Modules.SensorViewer.SensorIsRunning(first));
					Assert.False(Modules.SensorViewer.SensorIsRunning(second));
				});
				// The second comes back at its stored address; the first has none left.
				Assert.True(app.Running(second));
				Assert.False(app.Get(() => Modules.SensorViewer.SensorIsRunning(first)));
			}
		}

		[Fact]
		public void LoggingShowsMonitorMessagesUpToMaximumLines()
		{
			// The sensors are commissioned only after the program starts, so their messages reach
			// the log.
			using (App app = new App(0xA70001, 0xA70002))
			{
				ListBox lines = (ListBox)Modules.Logging.Controls[0];
				App.Commission(0xA70001, 71);
				// The first commissioning yields five lines, and Items[0] is the DHCP-ACKED line.
				Assert.True(app.Wait(() => lines.Items.Count == 5));
				Assert.Equal("DHCP-ACKED 00:11:CE:A7:00:01", app.Get(() => lines.Items[0]));

				// After the limit of 3, the second commissioning trims the list to three lines,
				// all for the second sensor, from FIRMWARE-FLASHED to NETWORK-STORED.
				app.Do(() => Modules.Logging.MaximumLines = 3);
				App.Commission(0xA70002, 72);
				Assert.True(app.Wait(() => (string)lines.Items[lines.Items.Count - 1] == "NETWORK-STORED 00:11:CE:A7:00:02"));
				app.Do(() =>
				{
					Assert.Equal(3, lines.Items.Count);
					Assert.Equal("FIRMWARE-FLASHED 00:11:CE:A7:00:02", lines.Items[0]);
				});
			}
		}

		[Fact]
		public void ClosingTheWindowDropsTheRecipeCallbackAndStopsTheProbe()
		{
			uint sensor = 0xA80001;
			App.Commission(sensor, 81);
			RecipeTests.Store(81, RecipeTests.Make(81, 1, sensor));
			SensorViewer viewer;
			using (App app = new App(sensor))
			{
				viewer = Modules.SensorViewer;
				ListView recipes = App.Find<ListView>(Modules.RecipeList, "recipes");
				Button tune = App.Find<Button>(Modules.RecipeList, "edit_recipe_button");
				Assert.True(app.Wait(() => Modules.RecipeList.SensorIsLoaded(sensor)));
				// Tuning sets the recipe callback, as the program does, on the viewer's first tick.
				FieldInfo callback = typeof(RecipeViewer).GetField("callback", BindingFlags.NonPublic | BindingFlags.Instance);
				app.Do(() =>
				{
					App.Find<TabControl>(app.Form, "tabs").SelectedIndex = 1;
					App.Select(recipes, "81 / 0 digital tether");
					App.Click(tune);
				});
				// Polls until the viewer's first tick has set the callback.
				Assert.True(app.Wait(() => callback.GetValue(Modules.RecipeList.RecipeViewer) != null));
				// Finished Tuning: the callback stays set, and the closed viewer's timer tweaks no more.
				app.Do(() => App.Click(tune));
			}

			// The field is read after Dispose has seen Main return, and the probe thread must have
			// ended by then.
			Thread probe = (Thread)typeof(SensorViewer).GetField("status_thread_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
			Assert.False(probe.IsAlive);
			// A callback still set would reach the closed viewer, whose BeginInvoke throws without a window.
			Modules.Server.CallCallback(new RecipeState());
		}
	}
}
