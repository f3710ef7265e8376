/*
 * Wraps a SliderBody between two icons and exposes its position as a byte, mirrored so that it
 * reads 255 minus the body's value.
 */
using System.Windows.Forms;

namespace BriveLio
{
    public partial class DampingSlider : UserControl
    {
        public DampingSlider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Get/set the damping filter factor.
        /// </summary>
        public byte Value
        {
            get
            {
                // A body value of 200 reads as 55, so this value rises as the grip moves left.
                return (byte)(255 - body.Value);
            }

            set
            {
                body.Value = (byte)(255 - value);
            }
        }
    }
}
