namespace Lordalia.Portable.ViewModels
{
    /// <summary>
    /// Base of FlexiSalesMainNewModel; it needs only the property-change notification.
    /// </summary>
    public abstract class BindableBase : ViewModelBase
    {
    }
}
