/*
 * Routes to the platform effect registered under the name WighnEntry.WeighnQtyEffect.
 */
using Xamarin.Forms;

namespace Lordalia.Portable.Effects
{
    public class WeighnQtyEffect : RoutingEffect
    {
        public WeighnQtyEffect() : base("WighnEntry.WeighnQtyEffect")
        {
        }
    }
}
