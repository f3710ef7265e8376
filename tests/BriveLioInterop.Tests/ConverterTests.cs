/*
 * Exercises the unsafe converters between managed recipes and raw native blocks, plus the
 * field-order comparers for endpoints and sectors. The fixed byte offsets used here pin the native
 * layout, so any layout change must be mirrored in these numbers.
 */
using Xunit;
using Zaltario.BriveLioInterop;

namespace BriveLioInterop.Tests
{
	public unsafe class ConverterTests
	{
		[Fact]
		public void RecipeWrittenNativeReadsBackEqual()
		{
			Recipe original = RecipeTests.Sample();
			// Sized at 72 bytes for one native recipe; the highest offset read below is the
			// timeout byte at 67.
			byte* block = stackalloc byte[72];
			Module1.ToNativeRecipe((ULocationSystem.Spotlight.Recipe*)block, original);

			// Spot checks of the documented layout.
			Assert.Equal(original.endpoint_.controller_, *(uint*)block);
			Assert.Equal(original.endpoint_.port_, *(ushort*)(block + 4));
			Assert.Equal(original.sector1_.sensor_, *(uint*)(block + 28));
			Assert.Equal(original.timeout_, block[67]);

			Recipe read = new Recipe();
			Module1.ToManagedRecipe((ULocationSystem.Spotlight.Recipe*)block, read);
			Assert.Equal(0, read.Compare(original));
			Assert.Equal(original.endpoint_.protocol_, read.endpoint_.protocol_);
		}

		[Fact]
		public void RecipeStateReadsSectorsAndOnFlag()
		{
			byte* block = stackalloc byte[128];
			for (int i = 0; i < 128; i++)
				block[i] = 0;
			for (int sector = 0; sector < 3; sector++)
			{
				// Sectors sit 40 bytes apart; the 64-bit time is at 0, then raw azimuth, azimuth,
				// rssi and the two flags at 8, 10, 12, 13 and 14.
				byte* s = block + 40 * sector;
				*(long*)s = 1500000000L * 1000000000L;
				s[8] = (byte)(10 + sector);
				s[9] = 20;
				s[10] = (byte)(30 + sector);
				s[11] = 40;
				s[12] = 50;
				s[13] = (byte)(sector == 1 ? 1 : 0);
				s[14] = 1;
			}
			// The on flag is set to 2, not 1, and still reads as on.
			block[120] = 2;

			RecipeState state = new RecipeState();
			Module1.ToManagedRecipeState((ULocationSystem.Spotlight.RecipeState*)block, state);

			Assert.True(state.on_);
			Assert.Equal(10, state.sector0_.raw_az_);
			Assert.Equal(32, state.sector2_.az_);
			Assert.Equal(50, state.sector1_.rssi_);
			Assert.False(state.sector0_.az_on_);
			Assert.True(state.sector1_.az_on_);
			Assert.True(state.sector2_.el_on_);
			Assert.Equal(2017, state.sector0_.time_.Year);

			block[120] = 0;
			Module1.ToManagedRecipeState((ULocationSystem.Spotlight.RecipeState*)block, state);
			Assert.False(state.on_);
		}

		[Fact]
		public void EndpointsAndSectorsCompareInFieldOrder()
		{
			Endpoint a = new Endpoint();
			Endpoint b = new Endpoint();
			a.data_ = 1;
			b.port_ = 9;
			// data is compared before port.
			Assert.True(Module1.CompareEndpoints(a, b) > 0);
			// b now wins despite a's data, so the controller outranks data.
			b.controller_ = 1;
			Assert.True(Module1.CompareEndpoints(a, b) < 0);
			// An address whose last byte is above 127 is the larger one.
			a.controller_ = Server.Address(192, 168, 1, 200);
			b.controller_ = Server.Address(192, 168, 1, 10);
			Assert.True(Module1.CompareEndpoints(a, b) > 0);

			Sector s = new Sector();
			Sector t = new Sector();
			s.sensor_ = 5;
			t.rssi_ = 1;
			// The sensor is compared last.
			Assert.True(Module1.CompareSectors(s, t) < 0);
			t.rssi_ = 0;
			// With rssi equal, the sensor value 5 against 0 decides.
			Assert.True(Module1.CompareSectors(s, t) > 0);

			Sector copy = new Sector();
			Module1.CopySector(copy, s);
			Assert.Equal(0, Module1.CompareSectors(copy, s));
		}
	}
}
