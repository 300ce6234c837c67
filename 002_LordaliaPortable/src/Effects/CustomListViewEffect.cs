/*
 * Routes to the platform effect registered under the name RadListView.KeyEffect.
 */
using Xamarin.Forms;

namespace Lordalia.Portable.Effects
{
    public class CustomListViewEffect : RoutingEffect
    {
        public CustomListViewEffect() : base("RadListView.KeyEffect")
        {
        }
    }
}
