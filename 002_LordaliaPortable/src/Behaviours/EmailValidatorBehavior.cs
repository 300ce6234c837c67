using System;
using System.Text.RegularExpressions;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.Behaviours
{
	public class EmailValidatorBehavior : Behavior<RadEntry>
	{
		// One "@", no spaces, and a dot in the domain part
		const string emailRegex = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

		public bool validate(string email)
		{
			return Regex.IsMatch(email, emailRegex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
		}
	}
}
