using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Zaltario.BriveLioInterop
{
	public class CommissioningParams
	{
		public uint ip;
		public uint gateway;
		public uint netmask;
		public uint config;
		public uint fs;
		public uint kernel;
		public uint firmware;
		public uint uptime;
		
		public CommissioningParams()
		{
			ip = 0;
			gateway = 0;
			netmask = 0;
			config = 0;
			fs = 0;
			kernel = 0;
			firmware = 0;
			uptime = 0;
		}

	}

	public class SectorState
	{
		public SectorState()
		{
		}


		public DateTime time_;
		public byte raw_az_;
		public byte raw_el_;
		public byte az_;
		public byte el_;
		public byte rssi_;
		public bool az_on_;
		public bool el_on_;
	}

	public class RecipeState
	{
		public RecipeState()
		{
			sector0_ = new SectorState();
			sector1_ = new SectorState();
			sector2_ = new SectorState();
		}


		public SectorState sector0_;
		public SectorState sector1_;
		public SectorState sector2_;
		public bool on_;
	}

	public abstract class CallbackHandler
	{
		public abstract void Value(RecipeState state);
	}

	public abstract class MonitorHandler
	{
		public abstract void Value(string state);
	}

	public class Endpoint
	{
		public Endpoint()
		{
		}

		public uint controller_;
		public ushort port_;
		public ushort data_;
		public ushort id_;
		public ushort protocol_;
	}

	public class Sector
	{
		public Sector()
		{
		}

		public uint sensor_;
		public byte damping_;
		public byte rssi_;
		public byte azimuth0_;
		public byte azimuth1_;
		public byte elevation0_;
		public byte elevation1_;
	}

	public partial class Recipe
	{
		public Recipe()
		{
			endpoint_ = new Endpoint();
			sector0_ = new Sector();
			sector1_ = new Sector();
			sector2_ = new Sector();

			// A new recipe starts with a timeout of 50, and every other scalar field starts at
			// zero.
			timeout_ = 50;
			mode_ = 0;
			id_ = 0;
			tag_ = 0;
		}

		/// <summary>
		/// Fresh Endpoint and Sector objects are allocated so that the copy never holds the same
		/// instances as src.
		/// </summary>
		public Recipe(Recipe src)
		{
			endpoint_ = new Endpoint();
			sector0_ = new Sector();
			sector1_ = new Sector();
			sector2_ = new Sector();

            Module1.CopyEndpoint(endpoint_, src.endpoint_);
            Module1.CopySector(sector0_, src.sector0_);
            Module1.CopySector(sector1_, src.sector1_);
            Module1.CopySector(sector2_, src.sector2_);

			id_ = src.id_;
			mode_ = src.mode_;
			timeout_ = src.timeout_;
			tag_ = src.tag_;
		}

		/// <summary>
		/// Fields are compared in priority order: endpoint, the three sectors, id, mode, timeout,
		/// then tag.
		/// </summary>
		public int Compare(Recipe other)
		{
            int diff;

            diff = Module1.CompareEndpoints(endpoint_, other.endpoint_);
            if(diff != 0)
                return diff;

            diff = Module1.CompareSectors(sector0_, other.sector0_);
            if(diff != 0)
                return diff;
            
            diff = Module1.CompareSectors(sector1_, other.sector1_);
            if(diff != 0)
                return diff;
            
            diff = Module1.CompareSectors(sector2_, other.sector2_);
            if(diff != 0)
                return diff;
            
            // The ushort and byte fields promote to int, so subtracting them cannot overflow.
            diff = (int)(id_ - other.id_);
            if(diff != 0)
                return diff;
            
            diff = (int)(mode_ - other.mode_);
            if(diff != 0)
                return diff;
            
            diff = (int)(timeout_ - other.timeout_);
            if(diff != 0)
                return diff;
            
            // The tag is a ulong, so it is compared directly, because its difference would not fit
            // in an int.
            if(tag_ > other.tag_)
                return 1;
            if(tag_ < other.tag_)
                return -1;
			// return the timeout comparison which is 0
            return diff;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool SensorsAreDifferent(Recipe other)
		{
			if (sector0_.sensor_ != other.sector0_.sensor_)
				return true;
			if (sector1_.sensor_ != other.sector1_.sensor_)
				return true;
			if (sector2_.sensor_ != other.sector2_.sensor_)
				return true;

			return false;
		}

		public Endpoint endpoint_;
		public Sector sector0_;
		public Sector sector1_;
		public Sector sector2_;
		public ushort id_;
		public byte mode_;
		public byte timeout_;
		public ulong tag_;
	}

	public class Server
	{
		public void SetCallback(CallbackHandler callback)
		{
			callback_ = callback;
		}

		public void DropCallback()
		{
			callback_ = null;
		}

		public void CallCallback(RecipeState state)
		{
			// Does nothing when no handler is set; DropCallback returns the server to that state.
			if (callback_ != null)
				callback_.Value(state);
		}


		public void SetLogging(MonitorHandler callback)
		{
			logging_ = callback;
		}

		public void DropLogging()
		{
			logging_ = null;
		}

		public void LogMessage(string state)
		{
			// Messages are discarded while no logging handler is set.
			if (logging_ != null)
				logging_.Value(state);
		}


        /// <summary>
        /// Packs a into the lowest byte and d into the highest, so Address(192, 168, 1, 10) gives
        /// 0x0A01A8C0, whose bytes in little-endian memory read 192, 168, 1, 10.
        /// </summary>
        public static uint Address(int a, int b, int c, int d)
        {
            uint address = 0;
            address = (uint)d;
            address <<= 8;

            address += (uint)c;
            address <<= 8;

            address += (uint)b;
            address <<= 8;

            address += (uint)a;
            return address;
        }
        
        public SortedDictionary<uint, IP> NetworkAssignments
		{
			get
			{
				return address_directives_;
			}
		}
        
		public SortedDictionary<uint, uint> LicensedSensors
		{
			get
			{
				return licensed_sensors_;
			}
		}

		// 0.0.0.0 indicates error
        public uint AddressOf(uint sensor)
        {
			if (!address_directives_.ContainsKey(sensor))
				return 0;

			IP asgn = address_directives_[sensor];
			return asgn.address_;
        }

        // Mesc support
        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid_tweak() { return ((tweak_address_ != 0) && (tweak_id_ != 0)); }
        private void reset_tweak()
        {
            tweak_address_ = 0;
            tweak_id_ = 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool set_tweak(uint address, ushort id)
        {
            // Returns true only when the address or the id actually changed.
            bool ret = ((address != tweak_address_) || (id != tweak_id_));
            tweak_address_ = address;
            tweak_id_ = id;
            return ret;
        }


        private SortedDictionary<uint, IP> address_directives_;
        private SortedDictionary<uint, uint> licensed_sensors_;

        private List<Recipe> recipes_;

        // Mesc support
        private uint tweak_address_;
        private ushort tweak_id_;

        private CallbackHandler callback_;
        private MonitorHandler logging_;
    }
}
