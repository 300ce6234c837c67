/*
 * Label subclass whose TypeFace setter cuts a font file name at the first dot and writes the rest
 * into the inherited FontFamily, so Fonts.FontAwesome ("FontAwesome.ttf") yields the family
 * "FontAwesome".
 */
using Xamarin.Forms;


namespace Lordalia.Portable.Interface
{
    public class FontLabel : Label
    {
        public static class Fonts
        {
            public static string FontAwesome = "FontAwesome.ttf";

        }
        public string TypeFace
        {
            get
            {
                return this.FontFamily;
            }

            set
            {
                var fontref = value.Split('.')[0];
                this.FontFamily = fontref;
            }
        }
        public FontLabel(string font)
        {
            TypeFace = font;
            // Repeats the setter's cut; with no dot left the value is unchanged.
            var fontref = TypeFace.Split('.')[0];
            this.FontFamily = fontref;
        }
        public FontLabel()
        {

        }
    }

}
