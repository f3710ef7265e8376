/*
 * Checks that Server operations return false instead of throwing when the licence update is
 * refused or the target address gives no useful answer.
 */
using System.Collections.Generic;
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLioInterop.Tests
{
	public class ServerTests
	{
		/// <summary>
		/// The target that every address-taking call below is expected to fail against.
		/// </summary>
		static readonly uint Here = Server.Address(127, 0, 0, 2);

		[Fact]
		public void LicenceServerRefuses()
		{
			Server server = new Server();
			server.LicensedSensors.Add(7, 1);

			Assert.False(server.UpdateLicensedSensors());
			// The refused update leaves the existing entry in place.
			Assert.Equal(new[] { 7u }, server.LicensedSensors.Keys);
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
			// Tweak and Kick take the whole recipe rather than an address.
			Assert.False(server.Tweak(recipe));
			Assert.False(server.Kick(recipe));
		}
	}
}
