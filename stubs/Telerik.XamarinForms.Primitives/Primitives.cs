// Stand-in for Telerik UI for Xamarin's primitives: RadBorder, RadBusyIndicator, RadSideDrawer, RadCheckBox, RadExpander.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    public class RadBorder : ContentView
    {
        public Color BorderColor { get; set; }
        public Thickness BorderThickness { get; set; }
        public Thickness CornerRadius { get; set; }
    }

    /// <summary>
    /// The library's AnimationType runs from Animation1 to Animation10; this stub has only these
    /// two values.
    /// </summary>
    public enum AnimationType { Animation6, Animation7 }

    public class RadBusyIndicator : View
    {
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator), false);

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public View BusyContent { get; set; }
        public AnimationType AnimationType { get; set; }
        public Color AnimationContentColor { get; set; }
        public double AnimationContentHeightRequest { get; set; }
        public double AnimationContentWidthRequest { get; set; }
    }

    // A side drawer: MainContent is always shown, DrawerContent on top of it only while IsOpen.
    [ContentProperty(nameof(MainContent))]
    public class RadSideDrawer : Grid
    {
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(RadSideDrawer), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => { var drawer = ((RadSideDrawer)b).DrawerContent; if (drawer != null) drawer.IsVisible = (bool)n; });
        public static readonly BindableProperty MainContentProperty = BindableProperty.Create(nameof(MainContent), typeof(View), typeof(RadSideDrawer),
            propertyChanged: (b, o, n) =>
            {
                var drawer = (RadSideDrawer)b;
                if (o != null) drawer.Children.Remove((View)o);
                if (n != null) drawer.Children.Insert(0, (View)n);
            });
        public static readonly BindableProperty DrawerContentProperty = BindableProperty.Create(nameof(DrawerContent), typeof(View), typeof(RadSideDrawer),
            propertyChanged: (b, o, n) =>
            {
                var drawer = (RadSideDrawer)b;
                if (o != null) drawer.Children.Remove((View)o);
                if (n == null) return;
                ((View)n).IsVisible = drawer.IsOpen;
                drawer.Children.Add((View)n);
            });

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public View MainContent { get => (View)GetValue(MainContentProperty); set => SetValue(MainContentProperty, value); }
        public View DrawerContent { get => (View)GetValue(DrawerContentProperty); set => SetValue(DrawerContentProperty, value); }
    }

    public class RadCheckBox : CheckBox
    {
    }

    /// <summary>
    /// The library also has a Start location; this stub has only End.
    /// </summary>
    public enum ExpandCollapseIndicatorLocation { End }

    public class RadExpander : ContentView
    {
        public Color BorderColor { get; set; }
        public Thickness BorderThickness { get; set; }
        /// <summary>
        /// This stub has no IsExpanded, so Content always shows, unlike the library's expander,
        /// which shows it only while expanded.
        /// </summary>
        public ExpanderHeader Header { get; set; }
    }

    public class ExpanderHeader : ContentView
    {
        public string IndicatorText { get; set; }
        public Color IndicatorColor { get; set; }
        public string IndicatorFontFamily { get; set; }
        public double IndicatorFontSize { get; set; }
        public ExpandCollapseIndicatorLocation IndicatorLocation { get; set; }
        public int IndicatorAnimationDuration { get; set; }
        public Color BorderColor { get; set; }
        public Thickness BorderThickness { get; set; }
    }
}
