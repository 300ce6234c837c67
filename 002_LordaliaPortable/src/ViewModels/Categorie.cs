namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// A category of the item list.
    /// </summary>
    public class Categorie
    {
        public string CategoryName { get; set; }
    }
}
