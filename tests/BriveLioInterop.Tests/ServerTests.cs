using System;
using System.Collections.Generic;
using System.Threading;
using LocationSystem;
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLioInterop.Tests
{
	public class ServerTests
	{
		class Log : MonitorHandler
		{
			public List<string> Lines = new List<string>();
			public override void Value(string state) { lock (Lines) Lines.Add(state); }
			public int Count { get { lock (Lines) return Lines.Count; } }
		}

		class States : CallbackHandler
		{
			public List<RecipeState> Seen = new List<RecipeState>();
			public override void Value(RecipeState state) { lock (Seen) Seen.Add(state); }
			public int Count { get { lock (Seen) return Seen.Count; } }
		}

		static readonly uint Here = Server.Address(127, 0, 0, 2);

		static bool WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(5);
			while (!condition())
			{
				if (DateTime.UtcNow > end)
					return false;
				Thread.Sleep(20);
			}
			return true;
		}

		static IP Directive(uint address)
		{
			IP directive = new IP();
			directive.address_ = address;
			directive.gateway_ = Server.Address(127, 0, 0, 1);
			directive.netmask_ = Server.Address(255, 0, 0, 0);
			directive.send_dhcp_ = true;
			return directive;
		}

		// Stores a DHCP directive and waits for the sensor's five commissioning messages.
		static Log Commission(Server server, uint sensor, IP directive)
		{
			Log log = new Log();
			server.SetLogging(log);
			server.StoreAddressDirectives(sensor, directive);
			Assert.True(WaitFor(() => log.Count == 5));
			return log;
		}

		[Fact]
		public void DirectiveCommissionsSensor()
		{
			Server server = new Server();
			IP directive = Directive(Here);
			directive.fw_flashed_ = true;
			Log log = Commission(server, 0x123456, directive);

			Assert.Equal(new[] { "DHCP-ACKED 00:11:CE:12:34:56", "CONFIG-SENT 127.0.0.2", "FIRMWARE-FLASHED 00:11:CE:12:34:56",
			                     "SOFTWARE-FLASHED 00:11:CE:12:34:56", "NETWORK-STORED 00:11:CE:12:34:56" }, log.Lines);
			CommissioningParams stored = new CommissioningParams();
			Assert.True(server.GetSensorNetworkAndSoftware(Here, stored));
			Assert.Equal(Here, stored.ip);
			Assert.Equal(directive.gateway_, stored.gateway);
			Assert.Equal(directive.netmask_, stored.netmask);
			Assert.Equal(server.ConfigAddress(), stored.config);
			Assert.True(stored.fs > 2035);
			Assert.NotEqual(0u, stored.kernel);
			Assert.NotEqual(0u, stored.firmware);
			Assert.True(server.CheckMAC(Here, 0x123456));

			server.NetworkAssignments.Clear();
			server.UpdateAddressDirectives();
			Assert.Equal(directive, server.NetworkAssignments[0x123456]);
		}

		[Fact]
		public void SecondSensorAtAnAddressFailsMACCheck()
		{
			Server server = new Server();
			Commission(server, 1, Directive(Here));
			Commission(server, 2, Directive(Here));

			Assert.True(server.CheckMAC(Here, 1));
			Assert.False(server.CheckMAC(Here, 2));
		}

		[Fact]
		public void CommittedStateSurvivesReboot()
		{
			Server server = new Server();
			Commission(server, 7, Directive(Here));
			Recipe recipe = RecipeTests.Sample();
			SortedDictionary<uint, uint> peers = new SortedDictionary<uint, uint> { { 8, Server.Address(127, 0, 0, 3) } };
			Assert.True(server.SetSensorState(Here, new List<Recipe> { recipe }, peers));
			Assert.True(server.CommitSensorState(Here));
			Assert.True(server.SetSensorState(Here, new List<Recipe> { new Recipe() }, new SortedDictionary<uint, uint>()));

			// Without a DHCP directive the sensor comes back at its stored address.
			IP directive = server.NetworkAssignments[7];
			directive.send_dhcp_ = false;
			server.StoreAddressDirectives(7, directive);
			SensorServer.RebootTime = 300;
			Assert.True(server.Reboot(Here));
			Assert.False(server.ReadSensorState(Here));
			Assert.True(WaitFor(() => server.ReadSensorState(Here)));

			List<Recipe> recipes = new List<Recipe>();
			SortedDictionary<uint, uint> read = new SortedDictionary<uint, uint>();
			Assert.True(server.GetSensorState(Here, recipes, read));
			Assert.Single(recipes);
			Assert.Equal(0, recipes[0].Compare(recipe));
			Assert.Equal(peers, read);
		}

		[Fact]
		public void TuningStatesFollowLimitsAndStopWithoutKicks()
		{
			TimeSpan saved = SensorServer.TuningTimeout;
			SensorServer.TuningTimeout = TimeSpan.FromMilliseconds(500);
			try
			{
				Server server = new Server();
				Commission(server, 7, Directive(Here));
				States states = new States();
				server.SetCallback(states);
				Recipe recipe = new Recipe();
				recipe.id_ = 5;
				recipe.sector0_.sensor_ = 7;
				recipe.sector0_.azimuth1_ = 127;
				recipe.sector0_.elevation1_ = 255;

				Assert.True(server.Tweak(recipe));
				Assert.True(WaitFor(() => states.Count >= 3));
				Assert.True(server.Kick(recipe));
				Assert.True(WaitFor(() => { int count = states.Count; Thread.Sleep(400); return count == states.Count; }));
				Assert.False(server.Kick(recipe));
				server.DropCallback();

				foreach (RecipeState state in states.Seen)
				{
					Assert.Equal(state.sector0_.az_ <= 127, state.sector0_.az_on_);
					Assert.True(state.sector0_.el_on_);
					Assert.Equal(state.sector0_.az_on_, state.on_);
					Assert.False(state.sector1_.az_on_);
				}
			}
			finally
			{
				SensorServer.TuningTimeout = saved;
			}
		}

		[Fact]
		public void LicenceServerRefuses()
		{
			Server server = new Server();
			server.LicensedSensors.Add(7, 1);

			Assert.False(server.UpdateLicensedSensors());
			Assert.Equal(new[] { 7u }, server.LicensedSensors.Keys);
		}

		[Fact]
		public void ResetsEraseStoredNetworkAndSoftware()
		{
			Server server = new Server();
			Commission(server, 7, Directive(Here));

			Assert.True(server.ResetNetworkParameters(Here));
			Assert.True(server.ResetFlashedSoftware(Here));
			CommissioningParams stored = new CommissioningParams();
			Assert.True(server.GetSensorNetworkAndSoftware(Here, stored));
			Assert.Equal(new uint[7], new[] { stored.ip, stored.gateway, stored.netmask, stored.config, stored.fs, stored.kernel, stored.firmware });

			// With neither a directive nor a stored address the sensor stays silent after a reboot.
			server.StoreAddressDirectives(7, new IP());
			SensorServer.RebootTime = 300;
			Assert.True(server.Reboot(Here));
			Thread.Sleep(4 * SensorServer.RebootTime);
			Assert.False(server.GetSensorNetworkAndSoftware(Here, stored));
		}

		[Fact]
		public void AddressNobodyAnswersAtFails()
		{
			Server server = new Server();
			Recipe recipe = RecipeTests.Sample();

			Assert.False(server.GetSensorNetworkAndSoftware(Here, new CommissioningParams()));
			Assert.False(server.CheckMAC(Here, 7));
			Assert.False(server.ReadSensorState(Here));
			Assert.False(server.GetSensorState(Here, new List<Recipe>(), new SortedDictionary<uint, uint>()));
			Assert.False(server.SetSensorState(Here, new List<Recipe> { recipe }, new SortedDictionary<uint, uint>()));
			Assert.False(server.CommitSensorState(Here));
			Assert.False(server.Reboot(Here));
			Assert.False(server.ResetNetworkParameters(Here));
			Assert.False(server.ResetFlashedSoftware(Here));
			Assert.False(server.Tweak(recipe));
			Assert.False(server.Kick(recipe));
		}
	}
}
