/*
 * Edits a timeout held as a byte in tenths of a second and shown as seconds with one decimal. Each
 * text change is parsed and formatted again; only text that formats back to itself and is at least
 * 0.1 s updates the value. Invalid text turns the box the error colour, and when focus leaves, the
 * last valid value is written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriveLio
{
    public partial class Timeout : UserControl
    {
        private byte current; // timeout in tenths of second

        public Timeout()
        {
            InitializeComponent();
        }

        public byte Value
        {
            get { return current; }
            set
            {
                // Setting the text raises TextChanged, which parses the formatted text back to the
                // same value.
                current = value;
                text.Text = ToTextFloat(current);
            }
        }

        private string ToTextFloat(byte x)
        {
            return (x / 10.0f).ToString("F1");
        }

        private string ToTextInt(byte x)
        {
            // Whole-second form, e.g. 20 gives "2", so typing "2" is accepted.
            return ((int)Math.Round(x / 10.0f)).ToString();
        }

        private bool FromText(string str, out byte result)
        {
            float val;
            if (float.TryParse(str, out val))
            {
                // Rounds to tenths: "2.34" gives 23.
                result = (byte)Math.Round(val * 10.0f);
                return true;
            }
            result = current;
            return false;
        }

        private bool CheckText(out byte value)
        {
            value = current;
            if (text.Text == "")
                return false;
            if (!FromText(text.Text, out value))
                return false;
            // Zero is rejected, so the smallest timeout is 0.1 s.
            if (value < 1)
                return false;
            // The text must equal a formatted form of the parsed value: "2.3" and "2" pass, but
            // "2.34" fails because it formats as "2.3".
            if (ToTextFloat(value) == text.Text)
                return true;
            if (ToTextInt(value) == text.Text)
                return true;
            return false;
        }

        private void text_TextChanged(object sender, EventArgs e)
        {
            byte value;
            if (!CheckText(out value))
                text.BackColor = Utils.ErrorColor;
            else
            {
                current = value;
                text.BackColor = Color.White;
            }
        }

        private void text_Leave(object sender, EventArgs e)
        {
            byte value;
            if (!CheckText(out value))
                text.Text = ToTextFloat(current);
        }
    }
}
