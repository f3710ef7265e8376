using System.Windows.Forms;

namespace BriveLio
{
    /// <summary>
    /// A slider with power on top, between quiet and loud icons.
    /// </summary>
    public partial class PowerSlider : UserControl
    {
        public PowerSlider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Get/set the power map/current value
        /// </summary>
        public byte Value
        {
            get
            {
                // Unlike DampingSlider, the body value passes through without inversion.
                return (byte)body.Value;
            }

            set
            {
                body.Value = value;
            }
        }

        /// <summary>
        /// Get/set the power flag/power value
        /// </summary>
        public byte Power
        {
            get
            {
                return (byte)body.Power;
            }

            set
            {
                body.Power = value;
            }
        }
    }
}
