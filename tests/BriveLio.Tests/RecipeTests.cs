/*
 * Drives the recipe tab of the running program against sensors on loopback addresses 127.0.0.x.
 * Each test first commissions sensors and stores recipes on them directly through Modules.Server
 * with Store. It then starts the program with Start, which waits until every sensor that has an
 * address is loaded and then switches to the recipe tab. Controls are changed and clicked on the
 * UI thread through app.Do, and what the program wrote is read back from the sensors with Stored.
 * Every test uses sensor ids and hosts of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLio.Tests
{
	public class RecipeTests
	{
		/// <summary>
		/// Gives 127.0.0.host as Server.Address builds it, the same value Utils.IP2INT gives for
		/// the dotted text.
		/// </summary>
		static uint At(byte host)
		{
			return Server.Address(127, 0, 0, host);
		}

		internal static Recipe Make(ushort data, ushort id, params uint[] sensors)
		{
			Recipe recipe = new Recipe();
			recipe.endpoint_.controller_ = At(98);
			recipe.endpoint_.port_ = 4000;
			recipe.endpoint_.data_ = data;
			recipe.tag_ = 0x0011CED400000000UL + data;
			recipe.id_ = id;
			recipe.sector0_.sensor_ = sensors[0];
			if (sensors.Length > 1)
				recipe.sector1_.sensor_ = sensors[1];
			return recipe;
		}

		/// <summary>
		/// Stores and commits the recipes on the sensor at the address, as the program writes them.
		/// </summary>
		internal static void Store(byte host, params Recipe[] recipes)
		{
			// Set and commit must both return true, or the test fails before the program starts.
			Assert.True(Modules.Server.SetSensorState(At(host), new List<Recipe>(recipes), new SortedDictionary<uint, uint>()));
			Assert.True(Modules.Server.CommitSensorState(At(host)));
		}

		/// <summary>
		/// The state is read from the sensor first, then its recipes are copied into a fresh list,
		/// so the result is what the sensor holds at the moment of the call.
		/// </summary>
		static List<Recipe> Stored(byte host)
		{
			List<Recipe> recipes = new List<Recipe>();
			Modules.Server.ReadSensorState(At(host));
			Modules.Server.GetSensorState(At(host), recipes, new SortedDictionary<uint, uint>());
			return recipes;
		}

		/// <summary>
		/// Searches the recipe list's controls recursively through App.Find, and throws if no
		/// control has the name.
		/// </summary>
		static T Find<T>(string name) where T : Control
		{
			return App.Find<T>(Modules.RecipeList, name);
		}

		/// <summary>
		/// Every given sensor is licensed. The method waits up to 30 s only for sensors that the
		/// server has an address for, because a sensor without one, such as absent below, is never
		/// loaded.
		/// </summary>
		static App Start(params uint[] sensors)
		{
			App app = new App(sensors);
			foreach (uint sensor in sensors)
				if (app.Get(() => Modules.Server.AddressOf(sensor)) != 0)
					Assert.True(app.Wait(() => Modules.RecipeList.SensorIsLoaded(sensor)));
			app.Do(() => App.Find<TabControl>(app.Form, "tabs").SelectedIndex = 1);
			return app;
		}

		[Fact]
		public void RecipesAreCreatedEditedUpdatedOnEverySensorSortedAndDeleted()
		{
			// Both sensors, at .51 and .52, hold the same stored recipe with data 50.
			uint first = 0xA50001, second = 0xA50002;
			App.Commission(first, 51);
			App.Commission(second, 52);
			Recipe shared = Make(50, 1, first, second);
			Store(51, shared);
			Store(52, shared);
			using (App app = Start(first, second))
			{
				ListView recipes = Find<ListView>("recipes");
				Button update = Find<Button>("update_recipe_button");
				app.Do(() =>
				{
					App.Click(Find<Button>("new_recipe_button"));
					// The new recipe is selected as soon as it is made.
					Assert.Equal("0 / 0 digital tether", recipes.SelectedItems[0].Text);
					TextBox port = Find<TextBox>("PortNumberTextBox");
					Find<TextBox>("IPAddrTextBox").Text = "127.0.0.99";
					// 70000 does not fit the 0..65535 range of a port, so the box shows the error
					// colour until 4001 replaces it.
					port.Text = "70000";
					Assert.Equal(Utils.ErrorColor, port.BackColor);
					port.Text = "4001";
					Find<TextBox>("TagIdTextBox").Text = "00:11:CE:D4:00:00:00:09";
					Find<TextBox>("DeviceIdTextBox").Text = "2";
					Find<TextBox>("DataTextBox").Text = "60";
					Find<ComboBox>("ProtocolCombo").SelectedIndex = 2;
					App.Click(update);
					Assert.NotNull(App.Row(recipes, "60 / 2 relay (one tag)"));
					// After an update the button is disabled again, so only a pending edit enables
					// it.
					Assert.False(update.Enabled);

					// Sorting by the address column, then the other way round.
					MethodInfo columnClick = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);
					// Column 1 holds the address. The first click sorts .98 before .99, and the
					// second click reverses the order.
					columnClick.Invoke(recipes, new object[] { new ColumnClickEventArgs(1) });
					Assert.Equal("127.0.0.98:4000", recipes.Items[0].SubItems[1].Text);
					columnClick.Invoke(recipes, new object[] { new ColumnClickEventArgs(1) });
					Assert.Equal("127.0.0.99:4001", recipes.Items[0].SubItems[1].Text);

					// Delete acts on the row that is still selected, the new recipe.
					App.Click(Find<Button>("delete_recipe_button"));
					Assert.Null(App.Row(recipes, "60 / 2 relay (one tag)"));

					// An edit of a stored recipe is written to every sensor of the recipe.
					App.Select(recipes, "50 / 0 digital tether");
					// Selecting a row is not an edit, so update stays off until the data box
					// changes.
					Assert.False(update.Enabled);
					Find<TextBox>("DataTextBox").Text = "55";
					App.Click(update);
				});
				// Each sensor is read back separately, so the edit must have reached both .51 and
				// .52.
				Assert.Equal(55, Stored(51)[0].endpoint_.data_);
				Assert.Equal(55, Stored(52)[0].endpoint_.data_);

				// A sensor that is down takes no recipe, and the list marks it.
				app.Do(() =>
				{
					// With .52 rebooting, the write of data 56 cannot reach it, and the row's
					// fifth column turns orange.
					Modules.Server.Reboot(At(52));
					Find<TextBox>("DataTextBox").Text = "56";
					App.Click(update);
					Assert.Equal(Color.Orange, App.Row(recipes, "56 / 0 digital tether").SubItems[4].ForeColor);
				});
			}
		}

		[Fact]
		public void ErrorReportsNameNonRunningAndMissingSensorsAndUpdateRepairs()
		{
			// holder at .53 stores three recipes, and each one is shared with a different sensor.
			// absent has no address, lacking at .55 holds none of them, and full at .56 is given
			// eight recipes of its own.
			uint holder = 0xA50003, absent = 0xA50004, lacking = 0xA50005, full = 0xA50006;
			App.Commission(holder, 53);
			App.Commission(lacking, 55);
			App.Commission(full, 56);
			List<Recipe> eight = new List<Recipe>();
			for (ushort data = 1; data <= 8; data++)
				eight.Add(Make(data, data, full));
			Store(56, eight.ToArray());
			Store(53, Make(61, 1, holder, absent), Make(62, 2, holder, lacking), Make(63, 3, holder, full));
			using (App app = Start(holder, absent, lacking, full))
			{
				ListView recipes = Find<ListView>("recipes");
				Button update = Find<Button>("update_recipe_button");
				ErrorMessage report = Find<ErrorMessage>("error_report");
				Func<string> title = () => App.Find<Label>(report, "error_title").Text;
				app.Do(() =>
				{
					// Recipe 61 names absent, which is licensed but never runs, so editing is
					// locked.
					App.Select(recipes, "61 / 0 digital tether");
					Assert.True(report.Visible);
					Assert.Equal("Recipe contains non-running sensor", title());
					Assert.False(Find<TextBox>("DataTextBox").Enabled);
					Assert.False(Find<Button>("edit_recipe_button").Enabled);

					// Not repairable: the sensor that lacks the recipe is full.
					App.Select(recipes, "63 / 0 digital tether");
					Assert.Equal("Recipe storage is inconsistent", title());
					Assert.False(update.Enabled);

					// Recipe 62 is missing only on lacking, so update can write it there, and the
					// report hides.
					App.Select(recipes, "62 / 0 digital tether");
					Assert.Equal("Recipe storage is inconsistent", title());
					App.Click(update);
					Assert.False(report.Visible);
				});
				Assert.Equal(62, Stored(55)[0].endpoint_.data_);
			}
		}

		[Fact]
		public void TuningSendsChangesLiveAndCommitsWhenFinished()
		{
			uint first = 0xA60001, second = 0xA60002;
			App.Commission(first, 61);
			App.Commission(second, 62);
			// Limits the sensor's sweep passes through, so the light goes on and off whenever tuning starts.
			Recipe recipe = Make(70, 1, first);
			recipe.sector0_.azimuth1_ = 127;
			recipe.sector0_.elevation1_ = 255;
			Store(61, recipe);
			using (App app = Start(first, second))
			{
				ListView recipes = Find<ListView>("recipes");
				Button tune = Find<Button>("edit_recipe_button");
				Button ranges = Find<Button>("update_recipe_button");
				RecipeViewer viewer = Modules.RecipeList.RecipeViewer;
				SectorViewer sector0 = App.Find<SectorViewer>(viewer, "Sector0");
				SectorViewer sector1 = App.Find<SectorViewer>(viewer, "Sector1");
				TrafficLights lights = App.Find<TrafficLights>(viewer, "traffic_lights");
				app.Do(() =>
				{
					App.Select(recipes, "70 / 0 digital tether");
					App.Click(tune);
					Assert.True(viewer.Visible);
					Assert.Equal("Finished Tuning", tune.Text);
				});
				// Live readings come back from the sensor, and with them the traffic light.
				Assert.True(app.Wait(() => sector0.Azimuth.State.damped != 0));
				Assert.True(app.Wait(() => lights.On) && app.Wait(() => !lights.On));

				app.Do(() =>
				{
					// The entry is looked up by the MAC text that ID2MAC gives for 0xA60002.
					sector1.SensorCombo.SelectedIndex = sector1.SensorCombo.Items.IndexOf("00:11:CE:A6:00:02");
					// Parameters is read, changed and assigned back whole, so its setter applies
					// the new limits.
					AngleViewer.ParameterState limits = sector0.Azimuth.Parameters;
					limits.low = 30;
					limits.high = 120;
					sector0.Azimuth.Parameters = limits;
					App.Click(sector0.PitchAdjust);
					// 2.5 becomes a timeout of 25, in tenths, as in the Timeout test where 4
					// becomes 40.
					App.Find<TextBox>(viewer, "text").Text = "2.5";
					App.Click(ranges);
					Assert.Equal("Hide Ranges", ranges.Text);
				});
				// The added sensor gets the recipe at once.
				Assert.True(app.Wait(() => Stored(62).Count == 1));

				app.Do(() =>
				{
					// Clicking Finished Tuning ends tuning, and the tuned values are then read
					// back from both sensors.
					App.Click(tune);
					Assert.False(viewer.Visible);
					Assert.Equal("Tune Recipe", tune.Text);
				});
				foreach (byte host in new byte[] { 61, 62 })
				{
					Recipe tuned = Stored(host)[0];
					Assert.Equal(second, tuned.sector1_.sensor_);
					// The low limit lands in azimuth0_ and the high limit replaces the 127 set in
					// azimuth1_.
					Assert.Equal(new[] { 30, 120 }, new[] { (int)tuned.sector0_.azimuth0_, tuned.sector0_.azimuth1_ });
					Assert.Equal(32, tuned.mode_);
					Assert.Equal(25, tuned.timeout_);
				}
			}
		}
	}
}
