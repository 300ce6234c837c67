/*
 * Eight gradient directions from zero: four sides, then four corners.
 */
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
	public enum GradientColorStackMode
	{
		ToRight = 0x00,
		ToLeft,
		ToTop,
		ToBottom,
		ToTopLeft,
		ToTopRight,
		ToBottomLeft,
		ToBottomRight
	}
}
