/*
 * A StackLayout that only carries gradient settings: start and end colors, a mode, and a
 * comma-separated list of hex colors exposed as a Color array.
 */
using System;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class GradientColorStack : StackLayout
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }

        public string ColorsList { get; set; }


        public Color[] Colors
        {
            get
            {
                // Entries are trimmed before parsing, so "#FF0000, #0000FF" gives two colors. A
                // null ColorsList makes Split throw.
                var colors = ColorsList.Split(',');
                var color = new Color[colors.Length];
                for (int i = 0; i < colors.Length; i++)
                {
                    color[i] = Color.FromHex(colors[i].Trim());
                }
                return color;
            }
        }

        public GradientColorStackMode Mode { get; set; }
    }
}
