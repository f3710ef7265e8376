/*
 * Builds a shared sample recipe and checks the field priority of Recipe.Compare and how narrowly
 * SensorsAreDifferent looks.
 */
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLioInterop.Tests
{
	public class RecipeTests
	{
		/// <summary>
		/// The converter and server tests use this recipe too; apart from sector0, only the sensor
		/// of each sector is set.
		/// </summary>
		internal static Recipe Sample()
		{
			Recipe recipe = new Recipe();
			recipe.endpoint_.controller_ = Server.Address(192, 168, 1, 10);
			recipe.endpoint_.port_ = 4000;
			recipe.endpoint_.data_ = 7;
			recipe.endpoint_.id_ = 3;
			recipe.endpoint_.protocol_ = 1;
			recipe.sector0_.sensor_ = 0x00D40001;
			recipe.sector0_.damping_ = 5;
			recipe.sector0_.rssi_ = 60;
			recipe.sector0_.azimuth0_ = 10;
			recipe.sector0_.azimuth1_ = 200;
			recipe.sector0_.elevation0_ = 20;
			recipe.sector0_.elevation1_ = 100;
			recipe.sector1_.sensor_ = 0x00D40002;
			recipe.sector2_.sensor_ = 0x00D40003;
			recipe.id_ = 12;
			recipe.mode_ = 2;
			recipe.timeout_ = 30;
			recipe.tag_ = 0x0011CED40001UL;
			return recipe;
		}

		[Fact]
		public void CompareDecidesInPriorityOrderWithTagLast()
		{
			Recipe lower = Sample();
			Recipe higher = Sample();
			// A later field that differs the other way loses to an earlier one.
			higher.sector0_.azimuth0_ = 11;
			lower.id_ = 99;
			lower.tag_ = ulong.MaxValue;
			Assert.True(higher.Compare(lower) > 0);
			Assert.True(lower.Compare(higher) < 0);

			Recipe a = Sample();
			Recipe b = Sample();
			b.timeout_ = 31;
			a.tag_ = ulong.MaxValue;
			Assert.True(a.Compare(b) < 0);

			// With everything else equal, the full 64-bit tag decides.
			Recipe c = Sample();
			Recipe d = Sample();
			// c's low 32 bits are 0 and d's are 1, so a comparison of only the low halves would
			// give the opposite answer.
			c.tag_ = 0x100000000UL;
			d.tag_ = 1;
			Assert.True(c.Compare(d) > 0);
			Assert.True(d.Compare(c) < 0);
		}

		[Fact]
		public void SensorsAreDifferentLooksOnlyAtSensors()
		{
			Recipe a = Sample();
			Recipe b = Sample();
			// Differences in azimuth and port alone leave the result false.
			b.sector0_.azimuth0_ = 99;
			b.endpoint_.port_ = 1;
			Assert.False(a.SensorsAreDifferent(b));

			b.sector2_.sensor_ = 42;
			Assert.True(a.SensorsAreDifferent(b));
		}
	}
}
