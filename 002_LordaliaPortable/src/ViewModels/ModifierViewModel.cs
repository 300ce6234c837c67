namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Modifier choice (Modifier page): the groups, sub-items and save of CYOViewModel.
    /// </summary>
    public class ModifierViewModel : CYOViewModel
    {
        public ModifierViewModel(CartItem cart, int intInsertOrUpdate) : base(cart, intInsertOrUpdate)
        {
        }
    }
}
