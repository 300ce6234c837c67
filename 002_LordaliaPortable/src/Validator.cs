/*
 * Defines a behavior that keeps a RadEntry's text a non-negative decimal number with at most two
 * fractional digits, and a RadEntry subclass with bindable Minimum and Maximum values. The
 * behavior hooks TextChanged on attach and unhooks it on detach; each change is kept if it matches
 * the pattern or rolled back to the previous text, and blank text becomes "0.0".
 */
using System;
using System.Text.RegularExpressions;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

public class NumberValidatorWitDot : Behavior<RadEntry>
{
    /// <summary>
    /// Digits, optionally followed by a dot and up to two more digits: "12", "12.", "12.5" and
    /// "12.50" match; "12.345", ".5" and "-1" do not.
    /// </summary>
    const string contactRegex = @"^\d+(?:\.\d{0,2})?$";
    protected override void OnAttachedTo(RadEntry entry)
    {
        try
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }
        catch(Exception ex)
        { }
       
    }

    protected override void OnDetachingFrom(RadEntry entry)
    {
        try
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }
        catch(Exception ex)
        { }
    }

    static void OnEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        try
        {
            // Empty or whitespace-only text is replaced with "0.0", which itself matches the
            // pattern on the next TextChanged.
            if (!string.IsNullOrWhiteSpace(e.NewTextValue))
            {

                if (e.NewTextValue != e.OldTextValue)
                {
                    // If matching exceeds 250 ms, Regex throws RegexMatchTimeoutException; the
                    // catch below takes it and the text stays as typed.
                    bool isValid = Regex.IsMatch(e.NewTextValue, contactRegex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
                    ((RadEntry)sender).Text = isValid ? e.NewTextValue : e.OldTextValue;
                }
            }
            else
            {
                ((RadEntry)sender).Text = "0.0";
            }
        }
        catch (Exception ex)
        { }
    }
}


public class RangeValidator : RadEntry
{
    /// <summary>
    /// Minimum defaults to 0 and Maximum to 100, and both bind two-way unless a binding says
    /// otherwise.
    /// </summary>
    public static readonly BindableProperty MinimumProperty =
    BindableProperty.Create<RangeValidator, double>
    (p => p.Minimum, default(double), BindingMode.TwoWay);

    public double Minimum
    {
        get { return (double)GetValue(MinimumProperty); }
        set { SetValue(MinimumProperty, value); }
    }

    public static readonly BindableProperty MaximumProperty =
        BindableProperty.Create<RangeValidator, double>
        (p => p.Maximum, 100d, BindingMode.TwoWay);

    public double Maximum
    {
        get { return (double)GetValue(MaximumProperty); }
        set { SetValue(MaximumProperty, value); }
    }
} 
