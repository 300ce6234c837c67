/*
 * Keeps a RadEntry's text to digits with at most one decimal point by dropping the last character
 * of any edit that fails the pattern; null, empty or whitespace-only text is left as it is.
 */
using System;
using System.Text.RegularExpressions;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.Behaviours
{
	public class NumberValidator : Behavior<RadEntry>
	{
		// Regular expression for a non-negative decimal number, including one still being typed
		const string contactRegex = @"^(\d*\.)?\d*$";

		protected override void OnAttachedTo(RadEntry entry)
		{
			entry.TextChanged += OnEntryTextChanged;
			base.OnAttachedTo(entry);
		}

		protected override void OnDetachingFrom(RadEntry entry)
		{
			try
			{
				entry.TextChanged -= OnEntryTextChanged;
				base.OnDetachingFrom(entry);
			}
			catch (Exception)
			{
			}
		}

		static void OnEntryTextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(e.NewTextValue))
					return;

				// A rejected value loses one trailing character and, when assigned back, raises
				// TextChanged again, so "12.3." becomes "12.3"; a longer invalid paste such as
				// "1ab" is trimmed one character per event until it matches.
				var isValid = Regex.IsMatch(e.NewTextValue, contactRegex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
				((RadEntry)sender).Text = isValid ? e.NewTextValue : e.NewTextValue.Remove(e.NewTextValue.Length - 1);
			}
			catch (Exception)
			{
			}
		}
	}
}
