/*
 * Label subclass that takes a font file name and keeps only the text before the first dot, so
 * "FontAwesome.ttf" is stored as "FontAwesome" in its own Font_Family property, not the inherited
 * FontFamily.
 */
using Xamarin.Forms;

namespace Lordalia.Portable.Interface
{

    public class FontAwesomeLabel : Label
    {
        public string TypeFace
        {
            get
            {
                return Font_Family;
            }

            set
            {
                var fontref = value.Split('.')[0];
                this.Font_Family = fontref;
            }
        }
        public string Font_Family { get; private set; }

        public FontAwesomeLabel(string font)
        {
            TypeFace = font;
            var fontref = TypeFace.Split('.')[0];
            this.Font_Family = fontref;
        }
        public FontAwesomeLabel()
        {

        }
    }
}
