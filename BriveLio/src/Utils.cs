using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Net;
using Zaltario.BriveLioInterop;

namespace BriveLio
{
    // Miscellaneous utility functions, especially for converting between
    // string and binary representations and for checking the validity of
    // strings.
    public static class Utils
    {
        // Valid hexadecimal digits.
        private static char[] hex_digits = {'0','1','2','3','4','5','6','7','8','9',
                                     'A','B','C','D','E','F'};

        // The "error" color we use to indicate invalid field content.
        private static Color error_color_ = Color.FromArgb(255, 200, 200);
        public static Color ErrorColor { get { return error_color_; } }

        // Brush for shading an error box red
        private static Brush error_brush_ = new SolidBrush(ErrorColor);
        /// <summary>
        /// One shared brush serves every caller, so callers must not dispose it.
        /// </summary>
        public static Brush ErrorBrush { get { return error_brush_; } }

        // Pen for drawing range circles
        private static Pen range_pen_ = new Pen(Color.FromArgb(220, 0, 220) /* Magenta */, 2);
        public static Pen RangePen { get { return range_pen_; } }

        // Check whether the given string is a valid four-element IP address.
        // A valid IP address can be parsed by IPAddress.TryParse and has exactly
        // four dot separators.  The latter condition will exclude addresses
        // without dots, which IPAddress.TryParse considers to be valid.
        public static bool ValidIPAddress(string str)
        {
            IPAddress ip;
            // TryParse also accepts forms such as "1" or "1.2"; the split requires three dots, so
            // only four-part dotted addresses pass. A null string fails TryParse and never reaches
            // Split.
            return (IPAddress.TryParse(str, out ip) &&
                    str.Split('.').Length == 4);
        }

        // Clear the given control and indicate the lack of a valid string.
        public static void ClearControl(Control control)
        {
            control.Text = "";
            // White clears any error shading, so an emptied field stays unmarked until it is
            // validated again.
            control.BackColor = Color.White;
        }

        // Check whether the given box is valid as an IP address.  Sets the
        // corresponding flag to indicate validity.
        public static void UpdateIPAddressValidity(TextBox box, ref bool flag)
        {
            if (ValidIPAddress(box.Text))
            {
                box.BackColor = Color.White;
                flag = true;
            }
            else
            {
                box.BackColor = ErrorColor;
                flag = false;
            }
        }

        // Check whether the given string is a valid unsigned short.
        public static bool ValidUShort(string str)
        {
            ushort ush;
            return ushort.TryParse(str, out ush);
        }

        // Check whether the given box is valid as a port number.  Sets the
        // corresponding flag to indicate validity.
        public static void UpdateUShortValidity(TextBox box, ref bool flag)
        {
            if (ValidUShort(box.Text))
            {
                box.BackColor = Color.White;
                flag = true;
            }
            else
            {
                box.BackColor = ErrorColor;
                flag = false;
            }
        }

        // Check whether the given string is a valid tag.  Valid formats include
        // the empty string and a 64-bit hex number with optional colons, which
        // is recognised by TAG2ID.  Reject the string if it is too short, has
        // other characters or more than sixteen digits, or the produced tag
        // does not survive a round trip through ID2TAG.
        public static bool ValidTag(string str)
        {
            if (str == "")
                return true;
            // Sixteen characters is the length of a 64-bit tag written without colons.
            if (str.Length < 16)//shortest 64-bit tag without colons
                return false;
            // TAG2ID takes any character as a digit and drops digits past sixteen.
            string digits = str.Replace(":", "");
            ulong id;
            if (digits.Length > 16 || !ulong.TryParse(digits, NumberStyles.AllowHexSpecifier, null, out id))
                return false;
            // The round trip compares numbers, not strings, so case and colon placement in the
            // input do not matter.
            return TAG2ID(ID2TAG(TAG2ID(str))) == TAG2ID(str);

        }

        // Check whether the given box is valid as a tag.  Sets the corresponding
        // flag to indicate validity.
        public static void UpdateTagValidity(TextBox box, ref bool flag)
        {
            if (ValidTag(box.Text))
            {
                box.BackColor = Color.White;
                flag = true;
            }
            else
            {
                box.BackColor = ErrorColor;
                flag = false;
            }
        }

        // Convert a Sensor Unit ID to a Zaltario hardware MAC address as a
        // colon-separated octuplet.  The MAC address is constructed from three
        // Zaltario-reserved octuplets, then 6 hex digits encoding the
        // Sensor Unit ID.
        //
        // If the Sensor Unit ID is zero, the result is always the
        // empty string.
        public static string ID2MAC(uint id)
        {
            if (id == 0) return ""; // Zeroes => empty string

            string mac = "00:11:CE";

            ushort colonwatchdog = 0;
            // i runs from 16^5 down to 1, six digits, so only the low 24 bits of the ID appear.
            // Example: 0x123456 gives "00:11:CE:12:34:56".
            for (uint i = 1048576; i >= 1; i /= 16)
            {
                // A colon goes before digits 0, 2 and 4, which splits the six digits into three
                // octets.
                if (colonwatchdog++ % 2 == 0)
                    mac += ':';
                mac += hex_digits[(id / i) % 16];
            }
            return mac;
        }

        // Convert a MAC address into a Sensor Unit ID, returns 0
        // for an invalid MAC address.
        //
        // If the input string is empty, return 0.
        public static uint MAC2ID(string mac)
        {
            if (mac == "") return 0;
            // 0x11 (17) is the length of "xx:xx:xx:xx:xx:xx".
            if (mac.Length < 0x11) return 0; // Too short to hold a MAC address

            uint id = 0;
            // 16^5 weights the first of the six digits read.
            uint shift = 1048576;

            // Indices 8 to 16 are the colon after the third octet and the last three octets. The
            // first three octets and any characters past index 16 are never checked.
            for (ushort i = 0x8; i < 0x11; ++i)
            {
                if (mac[i] == ':') continue;

                uint digit; // From 0x0 to 0xF
                if (mac[i] >= 'A' && mac[i] <= 'F')
                    digit = (uint)(mac[i] - 'A' + 0xA);
                else if (mac[i] >= 'a' && mac[i] <= 'f')
                    digit = (uint)(mac[i] - 'a' + 0xa);
                else if (mac[i] >= '0' && mac[i] <= '9')
                    digit = (uint)(mac[i] - '0');
                else
                    return 0; // Not hex digits

                id += digit * shift;
                shift /= 16;
            }
            return id;
        }

        // Convert a 64-bit tag ID to a Zaltario MID as a colon-separated
        // string of 16 hex digits, grouped in pairs.
        //
        // If the ID is zero, the result is always the empty string.
        public static string ID2TAG(ulong id)
        {
            if (id == 0) return ""; // Zeroes => empty string

            string mid = "";

            ushort colonwatchdog = 0;
            // 16 iterations, so leading zeros are kept: 1 gives "00:00:00:00:00:00:00:01".
            for (ulong i = 0x1000000000000000; i >= 1; i /= 16)
            {
                // The post-increment makes the counter 1 on the first pass, so no colon comes
                // before the first digit.
                if (colonwatchdog++ % 2 == 0 && colonwatchdog != 1)
                    mid += ':';
                mid += hex_digits[(id / i) % 16];
            }
            return mid;
        }

        // Convert a MID into a 64-bit tag ID, skipping any colons.
        //
        // If the input string is empty, return 0.
        public static ulong TAG2ID(string tag)
        {
            if (tag == "")
            {
                return 0;
            }

            ulong mid = 0;
            // Digits are weighted from the most significant end, so a short input is padded on the
            // right: "12" gives 0x1200000000000000. After 16 digits the shift reaches 0, so
            // further digits add nothing.
            ulong shift = 0x1000000000000000;

            for (int i = 0; i < tag.Length; ++i)
            {
                if (tag[i] == ':') continue;

                ulong digit; // From 0x0 to 0xF
                if (tag[i] >= 'A' && tag[i] <= 'F')
                    digit = (ulong)(tag[i] - 'A' + 0xA);
                else if (tag[i] >= 'a' && tag[i] <= 'f')
                    digit = (ulong)(tag[i] - 'a' + 0xa);
                else
                    digit = (ulong)(tag[i] - '0');

                mid += digit * shift;
                shift /= 16;
            }
            return mid;
        }

        // Convert IP address given in the form of an integer to an IP
        // address given as a string.
        // If the integer is zero, the given string is returned by default.
        public static string INT2IP(uint addr, string zero)
        {
            if (addr == 0)
                return zero;

            IPAddress ip = new IPAddress(addr);
            return ip.ToString();
        }

        // Convert IP address given in the form of an string to an IP
        // address as integer.  If an invalid IP address is given,
        // return zero.
        public static uint IP2INT(string addr)
        {
            IPAddress ip = new IPAddress(0);
            try
            {
                ip = IPAddress.Parse(addr);
                byte[] bytes = ip.GetAddressBytes();
                // IPv4 yields exactly four bytes; for IPv6 only the first four are used.
                return Server.Address(bytes[0], bytes[1], bytes[2], bytes[3]);
            }
            catch (Exception)
            {
                // Error leaves ip == 0, so fall through
            }
            return 0;
        }

        // Show an error message in an AngleIDConfig app. The dashID parameter tells which
        // BriveLioConfigUI the error belongs to.
        public static void ShowError(int dashID, string content)
        {
            // Each of the three forms that exists and whose DashboardID equals dashID shows the
            // message. If none match, nothing is shown.
            var error_fun = new Action<BriveLioConfigUI>(form =>
            {
                if (form != null && form.DashboardID == dashID)
                {
                    form.ShowError(content);
                }
            });
            error_fun(Program.settings_form);
            error_fun(Program.logs_form);
            error_fun(Program.main_form);
        } // end ShowError
    }
}
