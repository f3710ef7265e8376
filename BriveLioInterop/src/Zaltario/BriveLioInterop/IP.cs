/*
 * Holds a sensor's address, gateway and netmask with status flags; Server copies it byte-for-byte
 * to byte blocks, so layout matters.
 */
namespace Zaltario.BriveLioInterop
{
    public struct IP
    {
        public uint address_;
        public uint gateway_;
        public uint netmask_;
        public bool send_dhcp_;
        public bool dhcp_acked_;
        public bool config_sent_;
        public bool fw_flashed_;
        public bool sw_flashed_;
        public bool nw_flashed_;
        public bool edited_;
    }
}
