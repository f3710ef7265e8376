// Stand-in for Zaltario's native location-system library (the server that commands the AngleID
// sensors: DHCP directives, configuration, flashing, recipes, tuning), for the sensors themselves
// and for the sensor licence server. Zaltario.BriveLioInterop.Server uses it in-process; nothing
// here touches a network.
//
// Blocks are in the native layout Module1 documents: a recipe is 72 bytes (sectors at 16, 28 and
// 40: sensor at 0, damping 4, rssi 5, azimuth 6 and 7, elevation 8 and 9; id at 64, mode at 66); a
// recipe state is 128 bytes (three 40-byte sector states: time in ns since 1970 UTC at 0, raw az 8,
// raw el 9, az 10, el 11, rssi 12, az on 13, el on 14; the on flag at 120). A directive is the
// block of Zaltario.BriveLioInterop.IP: address at 0, gateway at 4, netmask at 8, send_dhcp at 12,
// then the commissioning flags, kept as stored. Addresses are uints with the first byte lowest.
//
// A sensor exists for every sensor id that gets a directive. A silent sensor whose directive has
// send_dhcp and a non-zero address boots through five steps, StepTime apart, each one monitor
// message, a word, a space and the sensor's MAC (00:11:CE: and the id's low 24 bits as three hex
// bytes) or, for the configuration step, its dotted IP address:
//   DHCP-ACKED <MAC>        it acknowledged the DHCP offer of the directive's address
//   CONFIG-SENT <IP>        it received its configuration (the config address)
//   FIRMWARE-FLASHED <MAC>  its boot firmware is stored (flashed where it had none)
//   SOFTWARE-FLASHED <MAC>  its kernel and AngleID software are stored (flashed where it had none)
//   NETWORK-STORED <MAC>    it stored the directive's address, gateway and netmask; it answers now
// A reboot takes a sensor down for RebootTime; then it boots as above with a directive, without one
// at its stored address (no messages), and with none stored it stays silent. Where two running
// sensors share an address, the one that came up first answers.
//
// The licence server always refuses.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace LocationSystem
{
    public class SensorServer
    {
        // The images this stand-in flashes.
        public const uint FirmwareVersion = 2040;
        public const uint KernelVersion = 2041;
        public const uint SoftwareVersion = 2042;

        // A tuning sensor stops sending recipe states once neither a tweak nor a kick has come for
        // this long.
        public static TimeSpan TuningTimeout = TimeSpan.FromSeconds(15);

        // Milliseconds one boot step takes.
        public static int StepTime = 150;

        // Milliseconds a rebooting sensor stays down before it boots: longer than the configuration
        // tool's probe takes to come round its sensors, so that its list sees the reboot.
        public static int RebootTime = 10000;

        // Milliseconds between two recipe states.
        const int StatePeriod = 200;

        enum State { Silent, Booting, Running }

        class Sensor
        {
            public uint id;
            public State state;
            public uint address;
            public DateTime up;
            // Stored on the sensor.
            public uint ip, gateway, netmask, config, kernel, fs, firmware;
            public List<byte[]> recipes = new List<byte[]>();
            public List<byte[]> committed = new List<byte[]>();
            public SortedDictionary<uint, uint> peers = new SortedDictionary<uint, uint>();
            public SortedDictionary<uint, uint> committed_peers = new SortedDictionary<uint, uint>();
        }

        readonly object lock_ = new object();
        readonly uint config_;
        readonly Action<string> monitor_;
        readonly Action<byte[]> recipe_listener_;
        readonly SortedDictionary<uint, byte[]> directives_ = new SortedDictionary<uint, byte[]>();
        readonly SortedDictionary<uint, Sensor> sensors_ = new SortedDictionary<uint, Sensor>();
        // The states the sensors sent back on ReadState, by address.
        readonly Dictionary<uint, Sensor> replies_ = new Dictionary<uint, Sensor>();
        Sensor tuning_;
        byte[] tuning_recipe_;
        DateTime tuning_contact_;

        /// <summary>
        /// The sensors get config as their configuration address. Monitor messages go to monitor and
        /// recipe states to recipeListener, both called on this library's threads.
        /// </summary>
        public SensorServer(uint config, Action<string> monitor, Action<byte[]> recipeListener)
        {
            config_ = config;
            monitor_ = monitor;
            recipe_listener_ = recipeListener;
        }

        public void StoreDirective(uint sensor, byte[] directive)
        {
            lock (lock_)
            {
                directives_[sensor] = (byte[])directive.Clone();
                Sensor s;
                if (!sensors_.TryGetValue(sensor, out s))
                    sensors_.Add(sensor, s = new Sensor { id = sensor });
                // A sensor that is up or on its way does not ask for DHCP until it reboots.
                if (s.state == State.Silent && DhcpAddress(sensor) != 0)
                    StartBoot(s, 0);
            }
        }

        public SortedDictionary<uint, byte[]> Directives()
        {
            lock (lock_)
            {
                SortedDictionary<uint, byte[]> copy = new SortedDictionary<uint, byte[]>();
                foreach (KeyValuePair<uint, byte[]> directive in directives_)
                    copy.Add(directive.Key, (byte[])directive.Value.Clone());
                return copy;
            }
        }

        /// <summary>
        /// Asks the licence server for the licensed sensors. It always refuses: false, and licences
        /// is left as it is.
        /// </summary>
        public bool RequestLicences(SortedDictionary<uint, uint> licences)
        {
            return false;
        }

        /// <summary>
        /// What the sensor at address has stored, and its uptime in seconds; zeros and false when
        /// nobody answers there.
        /// </summary>
        public bool GetNetworkAndSoftware(uint address, out uint ip, out uint gateway, out uint netmask, out uint config,
                                          out uint fs, out uint kernel, out uint firmware, out uint uptime)
        {
            lock (lock_)
            {
                Sensor s = At(address) ?? new Sensor();
                ip = s.ip;
                gateway = s.gateway;
                netmask = s.netmask;
                config = s.config;
                fs = s.fs;
                kernel = s.kernel;
                firmware = s.firmware;
                uptime = s.state == State.Running ? (uint)(DateTime.UtcNow - s.up).TotalSeconds : 0;
                return s.state == State.Running;
            }
        }

        public bool CheckMAC(uint address, uint sensor)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                return s != null && s.id == sensor;
            }
        }

        /// <summary>
        /// Asks the sensor at address for its recipes and peers; GetState gives them back.
        /// </summary>
        public bool ReadState(uint address)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                replies_.Remove(address);
                if (s == null)
                    return false;
                Sensor reply = new Sensor();
                Copy(reply.recipes, s.recipes);
                Copy(reply.peers, s.peers);
                replies_.Add(address, reply);
                return true;
            }
        }

        /// <summary>
        /// Appends the recipes and peers that the sensor at address sent on the last ReadState.
        /// </summary>
        public bool GetState(uint address, List<byte[]> recipes, SortedDictionary<uint, uint> peers)
        {
            lock (lock_)
            {
                Sensor reply;
                if (!replies_.TryGetValue(address, out reply))
                    return false;
                Copy(recipes, reply.recipes);
                Copy(peers, reply.peers);
                return true;
            }
        }

        /// <summary>
        /// The sensor runs these recipes until it reboots; CommitState makes them survive that.
        /// </summary>
        public bool SetState(uint address, List<byte[]> recipes, SortedDictionary<uint, uint> peers)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                if (s == null)
                    return false;
                s.recipes.Clear();
                Copy(s.recipes, recipes);
                s.peers.Clear();
                Copy(s.peers, peers);
                return true;
            }
        }

        public bool CommitState(uint address)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                if (s == null)
                    return false;
                s.committed.Clear();
                Copy(s.committed, s.recipes);
                s.committed_peers.Clear();
                Copy(s.committed_peers, s.peers);
                return true;
            }
        }

        public bool Reboot(uint address)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                if (s == null)
                    return false;
                StartBoot(s, RebootTime);
                return true;
            }
        }

        public bool ResetSoftware(uint address)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                if (s == null)
                    return false;
                s.kernel = s.fs = s.firmware = 0;
                return true;
            }
        }

        public bool ResetNetwork(uint address)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                if (s == null)
                    return false;
                s.ip = s.gateway = s.netmask = s.config = 0;
                return true;
            }
        }

        /// <summary>
        /// The sensor at address tunes this recipe: it sends recipe states every StatePeriod until
        /// TuningTimeout passes without a tweak or kick. One recipe is tuned at a time; a tweak to
        /// another sensor moves the tuning there.
        /// </summary>
        public bool Tweak(uint address, byte[] recipe)
        {
            lock (lock_)
            {
                Sensor s = At(address);
                if (s == null)
                    return false;
                if (tuning_ == null)
                    new Thread(Tune) { IsBackground = true }.Start();
                tuning_ = s;
                tuning_recipe_ = (byte[])recipe.Clone();
                tuning_contact_ = DateTime.UtcNow;
                return true;
            }
        }

        /// <summary>
        /// Keeps the tuning going when the sensor at address tunes a recipe with this one's id.
        /// </summary>
        public bool Kick(uint address, byte[] recipe)
        {
            lock (lock_)
            {
                if (tuning_ == null || tuning_ != At(address) || BitConverter.ToUInt16(recipe, 64) != BitConverter.ToUInt16(tuning_recipe_, 64))
                    return false;
                tuning_contact_ = DateTime.UtcNow;
                return true;
            }
        }

        void Tune()
        {
            DateTime start = DateTime.UtcNow;
            while (true)
            {
                byte[] state;
                lock (lock_)
                {
                    if (tuning_.state != State.Running || DateTime.UtcNow - tuning_contact_ > TuningTimeout)
                    {
                        tuning_ = null;
                        return;
                    }
                    state = Reading(tuning_recipe_, (long)(DateTime.UtcNow - start).TotalMilliseconds);
                }
                recipe_listener_(state);
                Thread.Sleep(StatePeriod);
            }
        }

        /// <summary>
        /// The readings of a sector with a sensor sweep: azimuth through 256 steps in about 5 s,
        /// elevation and rssi slower; the damped values lag 10 ms a damping step. A sector is on when
        /// its damped angles lie within its limits and its rssi reaches its cutoff; the recipe is on
        /// when all its sectors are (intersection, mode bit 1) or any is.
        /// </summary>
        static byte[] Reading(byte[] recipe, long ms)
        {
            byte[] state = new byte[128];
            long time = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks * 100;
            bool intersection = (recipe[66] & 1) != 0;
            bool on = intersection;
            bool any = false;
            for (int i = 0; i < 3; i++)
            {
                int r = 16 + 12 * i, o = 40 * i;
                if (BitConverter.ToUInt32(recipe, r) == 0)
                    continue;
                long lag = ms - 10 * recipe[r + 4];
                BitConverter.GetBytes(time).CopyTo(state, o);
                state[o + 8] = (byte)(ms / 20 + 85 * i);
                state[o + 9] = (byte)(ms / 60 + 85 * i);
                state[o + 10] = (byte)(lag / 20 + 85 * i);
                state[o + 11] = (byte)(lag / 60 + 85 * i);
                state[o + 12] = (byte)(ms / 30 + 85 * i);
                bool az_on = state[o + 10] >= recipe[r + 6] && state[o + 10] <= recipe[r + 7];
                bool el_on = state[o + 11] >= recipe[r + 8] && state[o + 11] <= recipe[r + 9];
                state[o + 13] = (byte)(az_on ? 1 : 0);
                state[o + 14] = (byte)(el_on ? 1 : 0);
                bool sector_on = az_on && el_on && state[o + 12] >= recipe[r + 5];
                on = intersection ? on && sector_on : on || sector_on;
                any = true;
            }
            state[120] = (byte)(on && any ? 1 : 0);
            return state;
        }

        // The sensor that answers at address: the running one that came up there first.
        Sensor At(uint address)
        {
            Sensor found = null;
            foreach (Sensor s in sensors_.Values)
                if (address != 0 && s.state == State.Running && s.address == address && (found == null || s.up < found.up))
                    found = s;
            return found;
        }

        // The address the directive has DHCP give the sensor, 0 for none.
        uint DhcpAddress(uint sensor)
        {
            byte[] directive;
            if (!directives_.TryGetValue(sensor, out directive) || directive[12] == 0)
                return 0;
            return BitConverter.ToUInt32(directive, 0);
        }

        void StartBoot(Sensor s, int down)
        {
            s.state = State.Booting;
            new Thread(() => Boot(s, down)) { IsBackground = true }.Start();
        }

        void Boot(Sensor s, int down)
        {
            Thread.Sleep(down);
            uint address, stored;
            byte[] directive;
            lock (lock_)
            {
                s.recipes.Clear();
                Copy(s.recipes, s.committed);
                s.peers.Clear();
                Copy(s.peers, s.committed_peers);
                address = DhcpAddress(s.id);
                directive = address != 0 ? (byte[])directives_[s.id].Clone() : null;
                stored = s.ip;
                if (address == 0 && stored == 0)
                    s.state = State.Silent;
            }
            if (address == 0)
            {
                if (stored != 0)
                    Step(() => Up(s, stored), null);
                return;
            }
            string mac = string.Format("00:11:CE:{0:X2}:{1:X2}:{2:X2}", (s.id >> 16) & 0xFF, (s.id >> 8) & 0xFF, s.id & 0xFF);
            Step(() => { }, "DHCP-ACKED " + mac);
            Step(() => s.config = config_, "CONFIG-SENT " + new IPAddress(address));
            Step(() => { if (s.firmware == 0) s.firmware = FirmwareVersion; }, "FIRMWARE-FLASHED " + mac);
            Step(() => { if (s.fs == 0) { s.kernel = KernelVersion; s.fs = SoftwareVersion; } }, "SOFTWARE-FLASHED " + mac);
            Step(() =>
            {
                s.ip = address;
                s.gateway = BitConverter.ToUInt32(directive, 4);
                s.netmask = BitConverter.ToUInt32(directive, 8);
                Up(s, address);
            }, "NETWORK-STORED " + mac);
        }

        void Up(Sensor s, uint address)
        {
            s.address = address;
            s.up = DateTime.UtcNow;
            s.state = State.Running;
        }

        // One boot step: it takes StepTime, changes the sensor and reports (null: silently).
        void Step(Action change, string message)
        {
            Thread.Sleep(StepTime);
            lock (lock_)
                change();
            if (message != null)
                monitor_(message);
        }

        static void Copy(List<byte[]> to, List<byte[]> from)
        {
            foreach (byte[] block in from)
                to.Add((byte[])block.Clone());
        }

        static void Copy(SortedDictionary<uint, uint> to, SortedDictionary<uint, uint> from)
        {
            foreach (KeyValuePair<uint, uint> pair in from)
                to[pair.Key] = pair.Value;
        }
    }
}
