/*
 * Routes to the platform effect registered under the name ListView.KeyEffect.
 */
using Xamarin.Forms;

namespace Lordalia.Portable.Effects
{
    public class CustomListViewEffectNew : RoutingEffect
    {
        public CustomListViewEffectNew() : base("ListView.KeyEffect")
        {
        }
    }
}
