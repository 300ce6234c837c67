/*
 * Marks a RadEntry whose text does not parse as a number by setting its TextColor to InvalidColor,
 * and restores Color.Default once the text parses again; the text itself is never changed. On
 * every edit, AllowDecimal decides whether the text is parsed as a double or as a long.
 */
using System;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.Behaviours
{
	public class NumericValidationBehavior : Behavior<RadEntry>
	{
		/// <summary>
		/// Defaults to true, so decimal input is accepted unless turned off.
		/// </summary>
		public static BindableProperty AllowDecimalProperty = BindableProperty.Create("AllowDecimal", typeof(bool), typeof(NumericValidationBehavior), true, BindingMode.TwoWay);
		public bool AllowDecimal
		{
			get { return (bool)GetValue(AllowDecimalProperty); }
			set { SetValue(AllowDecimalProperty, value); }
		}

		public static BindableProperty InvalidColorProperty = BindableProperty.Create("InvalidColor", typeof(Color), typeof(NumericValidationBehavior), Color.Red, BindingMode.TwoWay);
		public Color InvalidColor
		{
			get { return (Color)GetValue(InvalidColorProperty); }
			set { SetValue(InvalidColorProperty, value); }
		}

		protected override void OnAttachedTo(RadEntry bindable)
		{
			try
			{
				base.OnAttachedTo(bindable);
				bindable.TextChanged += OnEntryTextChanged;
			}
			catch (Exception)
			{
			}
		}

		protected override void OnDetachingFrom(RadEntry bindable)
		{
			try
			{
				base.OnDetachingFrom(bindable);
				bindable.TextChanged -= OnEntryTextChanged;
			}
			catch (Exception)
			{
			}
		}

		void OnEntryTextChanged(object sender, TextChangedEventArgs args)
		{
			try
			{
				bool isValid = false;
				// With AllowDecimal false, "42" passes but long.TryParse rejects "3.5", turning
				// the entry InvalidColor. Null or empty text fails both parses, so a cleared entry
				// is also shown in InvalidColor.
				if (AllowDecimal)
				{
					double val;
					isValid = Double.TryParse(args.NewTextValue, out val);
				}
				else
				{
					long val;
					isValid = long.TryParse(args.NewTextValue, out val);
				}
				((RadEntry)sender).TextColor = isValid ? Color.Default : InvalidColor;
			}
			catch (Exception)
			{
			}
		}
	}
}
