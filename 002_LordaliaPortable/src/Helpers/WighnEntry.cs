using Xamarin.Forms;

namespace Lordalia.Portable.Helpers
{
    /// <summary>
    /// Quantity entry of the weighing screens; WighnBool marks it for the WeighnQtyEffect.
    /// </summary>
    public class WighnEntry : Entry
    {
        public static readonly BindableProperty WighnBoolProperty =
            BindableProperty.Create(nameof(WighnBool), typeof(bool), typeof(WighnEntry), false);

        public bool WighnBool
        {
            get { return (bool)GetValue(WighnBoolProperty); }
            set { SetValue(WighnBoolProperty, value); }
        }
    }
}
