/*
 * Paints a StackLayout's background as a linear gradient on Android. When the forms element first
 * attaches, its colors and direction are copied into two properties. Each later draw turns those
 * colors into packed Android ints, picks start and end points from the direction, fills the whole
 * canvas, and then draws the children on top.
 */
using System;
using Android.Content;
using Android.Graphics;
using Lordalia.Portable.CustomCells;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Lordalia.Android.Renderers
{
    public class GradientLayoutRenderer : VisualElementRenderer<StackLayout>
    {
        /// <summary>
        /// Copied once on first attach; later changes on the element are not read again.
        /// </summary>
        private Xamarin.Forms.Color[] Colors { get; set; }
        private GradientColorStackMode Mode { get; set; }
        public GradientLayoutRenderer(Context ctx) : base(ctx) { }

        protected override void DispatchDraw(Canvas canvas)
        {
            // One packed ARGB int per color, in the same order, because LinearGradient takes
            // Android ints.
            int[] gradient_colors = new int[Colors.Length];

            for (var i = 0; i < Colors.Length; i++)
            {
                gradient_colors[i] = Colors[i].ToAndroid().ToArgb();
            }

            // Points run from the start edge or corner to the opposite one. For example, with
            // Width 300, ToLeft starts at x 300 and ends at x 0, so the first color sits on the
            // right. Null positions spread the colors evenly, so three colors land at 0, 0.5 and
            // 1.
            LinearGradient linearGradient;
            switch (Mode)
            {
                case GradientColorStackMode.ToRight:
                    linearGradient = new LinearGradient(0, 0, Width, 0, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                case GradientColorStackMode.ToLeft:
                    linearGradient = new LinearGradient(Width, 0, 0, 0, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                case GradientColorStackMode.ToTop:
                    linearGradient = new LinearGradient(0, Height, 0, 0, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                case GradientColorStackMode.ToBottom:
                    linearGradient = new LinearGradient(0, 0, 0, Height, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                case GradientColorStackMode.ToTopLeft:
                    linearGradient = new LinearGradient(Width, Height, 0, 0, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                case GradientColorStackMode.ToTopRight:
                    linearGradient = new LinearGradient(0, Height, Width, 0, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                case GradientColorStackMode.ToBottomLeft:
                    linearGradient = new LinearGradient(Width, 0, 0, Height, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                case GradientColorStackMode.ToBottomRight:
                    linearGradient = new LinearGradient(0, 0, Width, Height, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
                // Any other mode falls back to the ToRight direction.
                default:
                    linearGradient = new LinearGradient(0, 0, Width, 0, gradient_colors, null, Shader.TileMode.Mirror);
                    break;
            }
            var paint = new Paint { Dither = true };
            paint.SetShader(linearGradient);
            // Filling the canvas before base.DispatchDraw keeps the gradient behind the child
            // views; reversing the order would paint over them.
            canvas.DrawPaint(paint);
            base.DispatchDraw(canvas);
        }
        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);

            // if there are no changes to the visual element, just do a default action
            if (e.OldElement != null || Element == null)
                return;

            // Only a fresh attach reaches here, with no old element and a new element present.
            // Elements that are not GradientColorStack leave both properties untouched, and any
            // exception is swallowed.
            try
            {
                // cast the default gradient property to the new GradientStackLayout
                // and assign its properties to the private attribute of LinearVisual renderer
                GradientColorStack gradientColorStack = e.NewElement as GradientColorStack;
                if (gradientColorStack != null)
                {
                    Colors = gradientColorStack.Colors;
                    Mode = gradientColorStack.Mode;
                } 
            }
            catch (Exception)
            {
            }
        }

    }
}
