/*
 * Defines managed recipe, sector and sensor-parameter types, and a Server that fronts a
 * LocationSystem.SensorServer for sensor network setup, state transfer and recipe tuning. Server
 * keeps local copies of address directives and licences. It converts recipes to and from native
 * byte blocks through Module1 before sending or after reading them. Recipe states from the sensor
 * server enter through RecipeStateReceived and reach the caller's handler only while SetCallback
 * has set up an unmanaged callback manager. Kick only acts after a successful Tweak, because it
 * reuses the address that Tweak recorded, and most state changes take lock_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Zaltario.BriveLioInterop
{
	/// <summary>
	/// Filled in place by Server.GetSensorNetworkAndSoftware, whose out arguments write straight
	/// into these fields; a fresh instance starts with every field zero.
	/// </summary>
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

	/// <summary>
	/// The constructor creates all three sectors, so none of them starts null for a handler reading
	/// them.
	/// </summary>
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

	/// <summary>
	/// Subclassed by the caller and passed to Server.SetCallback; Server.CallCallback hands each
	/// recipe state it receives to Value.
	/// </summary>
	public abstract class CallbackHandler
	{
		public abstract void Value(RecipeState state);
	}

	/// <summary>
	/// Receives the strings Server.LogMessage passes on while it is set through Server.SetLogging.
	/// </summary>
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

			timeout_ = 50;
			mode_ = 0;
			id_ = 0;
			tag_ = 0;
		}

		/// <summary>
		/// The copy gets its own Endpoint and Sector objects, filled from src by Module1, so the
		/// two recipes never share those sub-objects.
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
		/// Orders recipes by endpoint, then sectors 0 to 2, then id, mode, timeout and tag; the
		/// first nonzero difference decides, and only its sign is meaningful.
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
            
            // The ushort and byte operands are promoted to int, so these subtractions cannot wrap:
            // ids 3 and 5 give -2, not a large unsigned value.
            diff = id_ - other.id_;
            if(diff != 0)
                return diff;
            
            diff = mode_ - other.mode_;
            if(diff != 0)
                return diff;
            
            diff = timeout_ - other.timeout_;
            if(diff != 0)
                return diff;
            
            // The difference of two ulong tags would not fit in an int, so tag is compared
            // explicitly and mapped to 1 or -1.
            if(tag_ > other.tag_)
                return 1;
            if(tag_ < other.tag_)
                return -1;
			// return the timeout comparison which is 0
            return diff;
		}

		/// <summary>
		/// Compares only the sensor of each sector; endpoints, angles, damping, ids and every other
		/// field are ignored.
		/// </summary>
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
		/// <summary>
		/// The SensorServer receives this machine's address from ConfigAddress, chosen once here,
		/// plus the two listeners that route its log messages and recipe states back into this
		/// object.
		/// </summary>
		public Server()
		{
			address_directives_ = new SortedDictionary<uint, IP>();
			licensed_sensors_ = new SortedDictionary<uint, uint>();
			recipes_ = new List<Recipe>();
			// The monitor listener hands the stand-in's messages straight to LogMessage: they are
			// managed strings, while Module1.ForwardLogMessage reads a native std::string through the
			// native StringCStr.
			location_system_ = new LocationSystem.SensorServer(ConfigAddress(), LogMessage, RecipeStateReceived);
		}

		/// <summary>
		/// While a handler is set, the callback manager holds this server's handle; DropCallback
		/// frees it.
		/// </summary>
		public unsafe void SetCallback(CallbackHandler callback)
		{
			lock (lock_)
			{
				callback_ = callback;
				if (callback_manager_ == null)
				{
					// Allocated only on the first SetCallback; later calls just replace the
					// handler and keep the registered handle. The server handle lives four bytes
					// into this block, the same offset DropCallback frees.
					callback_manager_ = (CallbackManager*)Marshal.AllocHGlobal(sizeof(CallbackManager));
					Module1.SetServerHandleTarget(Module1.AllocServerHandle((ServerHandle*)((byte*)callback_manager_ + 4)), this);
				}
			}
		}

		public unsafe void DropCallback()
		{
			lock (lock_)
			{
				callback_ = null;
				if (callback_manager_ != null)
				{
					// The handle inside the block is freed before the block itself; freeing the
					// memory first would leave FreeServerHandle working on released memory.
					Module1.FreeServerHandle((ServerHandle*)((byte*)callback_manager_ + 4));
					Marshal.FreeHGlobal((IntPtr)callback_manager_);
					callback_manager_ = null;
				}
			}
		}

		// The recipe listener: a recipe state from the sensor being tuned.
		private unsafe void RecipeStateReceived(byte[] state)
		{
			lock (lock_)
			{
				// No manager means no callback is set, so the state is dropped.
				if (callback_manager_ == null)
					return;
				// The array stays pinned only for the duration of the native call.
				fixed (byte* native = state)
					Module1.InvokeRecipeCallback(callback_manager_, (ULocationSystem.Spotlight.RecipeState*)native);
			}
		}

		/// <summary>
		/// Takes no lock; with no handler set the state is ignored.
		/// </summary>
		public void CallCallback(RecipeState state)
		{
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

		/// <summary>
		/// Passed to SensorServer as its log listener in the constructor. Messages arriving while
		/// no MonitorHandler is set are discarded, and SetLogging and DropLogging change the
		/// handler without lock_.
		/// </summary>
		public void LogMessage(string state)
		{
			if (logging_ != null)
				logging_.Value(state);
		}


        /// <summary>
        /// Packs four octets with a in the lowest byte and d in the highest. Example: Address(192,
        /// 168, 1, 10) = 0x0A01A8C0. Each argument should be 0 to 255, because a larger one carries
        /// into the next octet.
        /// </summary>
        public static uint Address(int a, int b, int c, int d)
        {
            uint address = (uint)d;
            address <<= 8;

            address += (uint)c;
            address <<= 8;

            address += (uint)b;
            address <<= 8;

            address += (uint)a;
            return address;
        }
        
        /// <summary>
        /// Returns the live dictionary, not a copy; UpdateAddressDirectives clears and refills this
        /// same instance, so callers holding it see each reload.
        /// </summary>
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

        /// <summary>
        /// Reloads NetworkAssignments from the directives the location system keeps.
        /// </summary>
        public unsafe void UpdateAddressDirectives()
        {
            lock (lock_)
            {
                // Cleared and refilled in place rather than replaced, which keeps the object
                // handed out by NetworkAssignments current.
                address_directives_.Clear();
                // Each block is read as an IP, so it must hold at least sizeof(IP) bytes in IP's
                // field layout.
                foreach (KeyValuePair<uint, byte[]> directive in location_system_.Directives())
                    fixed (byte* native = directive.Value)
                        address_directives_.Add(directive.Key, *(IP*)native);
            }
        }

        public unsafe void StoreAddressDirectives(uint sensor, IP directive)
        {
            lock (lock_)
            {
                address_directives_[sensor] = directive;
                // The IP is written into a block exactly sizeof(IP) bytes long, the layout
                // UpdateAddressDirectives reads back; the indexer above replaces any earlier
                // directive for this sensor.
                byte[] block = new byte[sizeof(IP)];
                fixed (byte* native = block)
                    *(IP*)native = directive;
                location_system_.StoreDirective(sensor, block);
            }
        }

        /// <summary>
        /// True when the licence server's answer changed LicensedSensors. A refusal leaves them as
        /// they are.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool UpdateLicensedSensors()
        {
            lock (lock_)
            {
                // Licences are gathered into a fresh dictionary, so a refusal or an unchanged
                // answer leaves licensed_sensors_ untouched. SequenceEqual compares key-value
                // pairs in key order, which both sorted dictionaries share.
                SortedDictionary<uint, uint> granted = new SortedDictionary<uint, uint>();
                if (!location_system_.RequestLicences(granted) || granted.SequenceEqual(licensed_sensors_))
                    return false;
                // Refilled in place so the dictionary returned by LicensedSensors stays the one in
                // use.
                licensed_sensors_.Clear();
                foreach (KeyValuePair<uint, uint> licence in granted)
                    licensed_sensors_.Add(licence.Key, licence.Value);
                return true;
            }
        }

        /// <summary>
        /// The address this tool's configuration service is reached at: this machine's first
        /// non-loopback IPv4 address, loopback when there is none.
        /// </summary>
        public uint ConfigAddress()
        {
            // Interfaces and addresses are taken in the order the system enumerates them, so with
            // several IPv4 addresses the first one found wins. GetAddressBytes yields octets in
            // network order, so bytes[0] is the first octet.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                foreach (UnicastIPAddressInformation unicast in nic.GetIPProperties().UnicastAddresses)
                    if (unicast.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(unicast.Address))
                    {
                        byte[] bytes = unicast.Address.GetAddressBytes();
                        return Address(bytes[0], bytes[1], bytes[2], bytes[3]);
                    }
            return Address(127, 0, 0, 1);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool AdminMode()
        {
            // Checks the current Windows identity against the built-in Administrators role.
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetSensorNetworkAndSoftware(uint address, CommissioningParams sensor)
        {
            // sensor must not be null. As out arguments, its fields are assigned whenever the call
            // returns normally, whether it reports success or not.
            return location_system_.GetNetworkAndSoftware(address, out sensor.ip, out sensor.gateway, out sensor.netmask, out sensor.config,
                                                          out sensor.fs, out sensor.kernel, out sensor.firmware, out sensor.uptime);
        }

        /// <summary>
        /// Whether the sensor answering at address is this one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CheckMAC(uint address, uint sensor)
        {
            return location_system_.CheckMAC(address, sensor);
        }

        /// <summary>
        /// Asks the sensor for its recipes and peer addresses; GetSensorState gives them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ReadSensorState(uint address)
        {
            return location_system_.ReadState(address);
        }

        /// <summary>
        /// Appends the recipes and peer addresses the sensor sent on the last ReadSensorState.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetSensorState(uint address, List<Recipe> recipes, SortedDictionary<uint, uint> addresses)
        {
            lock (lock_)
            {
                // On failure, recipes_ keeps the previous read and the caller's list is not
                // touched. On success, recipes_ is replaced, and the caller's list is appended to
                // rather than cleared, so entries already in it remain.
                List<byte[]> native = new List<byte[]>();
                if (!location_system_.GetState(address, native, addresses))
                    return false;
                recipes_.Clear();
                foreach (byte[] block in native)
                {
                    // Each block is read as a native Spotlight recipe and converted by Module1
                    // into a new Recipe.
                    Recipe recipe = new Recipe();
                    fixed (byte* p = block)
                        Module1.ToManagedRecipe((ULocationSystem.Spotlight.Recipe*)p, recipe);
                    recipes_.Add(recipe);
                }
                recipes.AddRange(recipes_);
                return true;
            }
        }

        /// <summary>
        /// The sensor runs these until it reboots; CommitSensorState stores them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetSensorState(uint address, List<Recipe> recipes, SortedDictionary<uint, uint> addresses)
        {
            // Takes no lock, unlike GetSensorState; each recipe becomes its own native block, in
            // list order.
            List<byte[]> native = new List<byte[]>();
            foreach (Recipe recipe in recipes)
                native.Add(NativeRecipe(recipe));
            return location_system_.SetState(address, native, addresses);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CommitSensorState(uint address)
        {
            return location_system_.CommitState(address);
        }

        /// <summary>
        /// Sends the recipe to the sensor of its first sector, which then sends recipe states to
        /// the callback until neither a tweak nor a kick has come for a while.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Tweak(Recipe recipe)
        {
            lock (lock_)
            {
                // A sensor without an address directive maps to 0, and that 0 is passed on as the
                // address.
                uint address = AddressOf(recipe.sector0_.sensor_);
                if (!location_system_.Tweak(address, NativeRecipe(recipe)))
                {
                    // Clearing the tweak on failure makes every later Kick return false until a
                    // Tweak succeeds.
                    reset_tweak();
                    return false;
                }
                // The changed flag set_tweak returns is not used here.
                set_tweak(address, recipe.id_);
                return true;
            }
        }

        /// <summary>
        /// Keeps the tuning of the recipe going at the sensor its tweaks went to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Kick(Recipe recipe)
        {
            lock (lock_)
            {
                // Kick goes to the address of the last successful Tweak, not to this recipe's own
                // sensor. A tweak with address 0 or recipe id 0 counts as none, so Kick then
                // returns false without calling the sensor server.
                return valid_tweak() && location_system_.Kick(tweak_address_, NativeRecipe(recipe));
            }
        }

        /// <summary>
        /// Reboot, CommitSensorState and the two resets pass straight to the sensor server without
        /// lock_ and without changing local state.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Reboot(uint address)
        {
            return location_system_.Reboot(address);
        }

        /// <summary>
        /// Erases the sensor's stored firmware, kernel and software.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ResetFlashedSoftware(uint address)
        {
            return location_system_.ResetSoftware(address);
        }

        /// <summary>
        /// Erases the sensor's stored address, gateway, netmask and configuration address.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool ResetNetworkParameters(uint address)
        {
            return location_system_.ResetNetwork(address);
        }

        private static unsafe byte[] NativeRecipe(Recipe recipe)
        {
            // The block is sized to the native recipe struct and filled by Module1;
            // SetSensorState, Tweak and Kick all send blocks in this format.
            byte[] block = new byte[sizeof(ULocationSystem.Spotlight.Recipe)];
            fixed (byte* native = block)
                Module1.ToNativeRecipe((ULocationSystem.Spotlight.Recipe*)native, recipe);
            return block;
        }

		// 0.0.0.0 indicates error
        public uint AddressOf(uint sensor)
        {
			// Tweak passes this 0 on unchanged, and 0 is also the address valid_tweak treats as no
			// tweak.
			if (!address_directives_.ContainsKey(sensor))
				return 0;

			return address_directives_[sensor].address_;
        }

        // Mesc support
        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid_tweak() { return ((tweak_address_ != 0) && (tweak_id_ != 0)); }
        /// <summary>
        /// Puts both fields back to the state valid_tweak rejects.
        /// </summary>
        private void reset_tweak()
        {
            tweak_address_ = 0;
            tweak_id_ = 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool set_tweak(uint address, ushort id)
        {
            // Reports whether the target address or recipe id differs from the stored pair, then
            // records the new pair either way.
            bool ret = ((address != tweak_address_) || (id != tweak_id_));
            tweak_address_ = address;
            tweak_id_ = id;
            return ret;
        }


        /// <summary>
        /// Keyed by sensor. It holds what UpdateAddressDirectives last loaded or
        /// StoreAddressDirectives last stored.
        /// </summary>
        private SortedDictionary<uint, IP> address_directives_;
        private SortedDictionary<uint, uint> licensed_sensors_;

        /// <summary>
        /// The recipes from the most recent successful GetSensorState.
        /// </summary>
        private List<Recipe> recipes_;

        // Mesc support
        private uint tweak_address_;
        /// <summary>
        /// Both tweak fields are zero while no tuning target is set.
        /// </summary>
        private ushort tweak_id_;

        private CallbackHandler callback_;
        private MonitorHandler logging_;

        private LocationSystem.SensorServer location_system_;
        /// <summary>
        /// Unmanaged block from AllocHGlobal; it is non-null exactly between SetCallback and
        /// DropCallback, and every access takes lock_.
        /// </summary>
        private unsafe CallbackManager* callback_manager_;
        // The probe thread and the UI thread call at once.
        private readonly object lock_ = new object();
    }
}
