using System.Windows.Forms;

namespace BriveLio
{
    /// <summary>
    /// The sector viewer's pitch adjust switch: the user toggles it, and ExtractRecipe reads
    /// Activated into the recipe's mode.
    /// </summary>
    public class PitchAdjust : CheckBox
    {
        public PitchAdjust()
        {
            Text = "Pitch adjust";
            Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        }

        public bool Activated
        {
            get { return Checked; }
            set { Checked = value; }
        }
    }
}
