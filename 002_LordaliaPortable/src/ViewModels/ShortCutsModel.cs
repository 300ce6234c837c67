/*
 * Holds one shortcut entry: a key name and its action text.
 */
namespace Lordalia.Portable.ViewModels
{
    public class ShortCutsModel
    {

        public string CONTROL { get; set; }

        public string SHORTCUTKEY { get; set; }


    }
}
