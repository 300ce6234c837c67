namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Combo choice (CMY page): the groups, sub-items and save of CYOViewModel.
    /// </summary>
    public class COMBIViewModel : CYOViewModel
    {
        public COMBIViewModel(CartItem cart, int intInsertOrUpdate) : base(cart, intInsertOrUpdate)
        {
        }
    }
}
