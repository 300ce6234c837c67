/*
 * Attaches to a RadEntry and cuts its text back to the first MaxLength characters whenever an edit
 * makes it longer, writing the shortened value back to the entry's Text from inside its own
 * TextChanged handler.
 */
using System;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.Behaviours
{
	public class MaxLengthValidator : Behavior<RadEntry>
	{
		public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create("MaxLength", typeof(int), typeof(MaxLengthValidator), 0, BindingMode.TwoWay);

		public int MaxLength
		{
			get { return (int)GetValue(MaxLengthProperty); }
			set { SetValue(MaxLengthProperty, value); }
		}

		protected override void OnAttachedTo(RadEntry bindable)
		{
			bindable.TextChanged += bindable_TextChanged;
		}
		private void bindable_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// Writing the shortened text raises TextChanged again, but that value's length
				// equals MaxLength, so this check returns; with the default MaxLength of 0, any
				// non-empty text is cleared.
				if (e.NewTextValue == null || e.NewTextValue.Length <= 0 || e.NewTextValue.Length <= MaxLength)
					return;

				((RadEntry)sender).Text = e.NewTextValue.Substring(0, MaxLength);
			}
			catch (Exception)
			{
			}
		}
		protected override void OnDetachingFrom(RadEntry bindable)
		{
			try
			{
				bindable.TextChanged -= bindable_TextChanged;
			}
			catch (Exception)
			{
			}
		}
	}
}
