using System.Windows.Forms;

namespace BriveLio
{
    /// <summary>
    /// The recipe viewer's protocol trace: a read-only text area that Clear empties when a new
    /// recipe is tuned.
    /// </summary>
    public class Protocol : TextBox
    {
        public Protocol()
        {
            Multiline = true;
            ReadOnly = true;
        }
    }
}
