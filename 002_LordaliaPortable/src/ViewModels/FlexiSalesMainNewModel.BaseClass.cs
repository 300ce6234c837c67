using Lordalia.Utilities.MVVM;

namespace Lordalia.Portable.ViewModels
{
    public partial class FlexiSalesMainNewModel : BindableBase
    {
    }
}
