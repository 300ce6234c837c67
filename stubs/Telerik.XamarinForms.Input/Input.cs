// Stand-in for Telerik UI for Xamarin's input controls: RadEntry, RadButton, RadNumericInput, RadSegmentedControl, RadAutoCompleteView.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    // An entry that is a plain View, not an Xamarin.Forms Entry. Every change of Text raises
    // TextChanged, also a change made by a TextChanged handler.
    public class RadEntry : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(RadEntry), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadEntry)b).TextChanged?.Invoke(b, new TextChangedEventArgs((string)o, (string)n)));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string WatermarkText { get; set; }
        public Color WatermarkTextColor { get; set; }
        public Color TextColor { get; set; }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public Keyboard Keyboard { get; set; }
        public bool IsPassword { get; set; }
        public BorderStyle BorderStyle { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler Completed;

        // The device calls this when the user presses Enter in the entry.
        public void SendCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BorderStyle : BindableObject
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(BorderStyle), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(Thickness), typeof(BorderStyle), default(Thickness));
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(BorderStyle), 0d);

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    public class RadButton : Button
    {
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(Thickness), typeof(RadButton), default(Thickness));

        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
    }

    public class RadNumericInput : View
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(RadNumericInput), 0d, BindingMode.TwoWay);

        /// <summary>
        /// Value is not clamped to Minimum and Maximum here, and IsReadOnly does not stop changes,
        /// unlike the library's control, which keeps Value within its range.
        /// </summary>
        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public bool IsReadOnly { get; set; }
    }

    public class RadSegmentedControl : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadSegmentedControl));
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(RadSegmentedControl), -1, BindingMode.TwoWay);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public Color SegmentBackgroundColor { get; set; }
        public Color SelectedSegmentBackgroundColor { get; set; }
    }

    // Nothing is typed into it here, so no filter has run and FilteredItems stays null.
    public class RadAutoCompleteView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadAutoCompleteView));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        /// <summary>
        /// This stub has no SuggestionItemSelected event, unlike the library's view, which raises
        /// one with SuggestionItemSelectedEventArgs when a suggestion is picked.
        /// </summary>
        public IEnumerable FilteredItems { get; }
    }
}

namespace Telerik.XamarinForms.Input.AutoComplete
{
    public class SuggestionItemSelectedEventArgs : EventArgs
    {
        public SuggestionItemSelectedEventArgs(object dataItem)
        {
            DataItem = dataItem;
        }

        public object DataItem { get; }
    }
}
