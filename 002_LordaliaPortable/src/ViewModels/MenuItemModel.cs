namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// An entry of the sales screen's side menu: its name and its icon glyph.
    /// </summary>
    public class MenuItemModel
    {
        public string MenuName { get; set; }
        public string MenuFont { get; set; }
    }
}
