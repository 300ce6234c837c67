using System;
using Xamarin.Forms;

namespace Lordalia.Portable.Helpers
{
    /// <summary>
    /// Label that opens its Url when tapped.
    /// </summary>
    public class HyperlinkLabel : Label
    {
        public static readonly BindableProperty UrlProperty =
            BindableProperty.Create(nameof(Url), typeof(string), typeof(HyperlinkLabel), null);

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        public HyperlinkLabel()
        {
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    if (!string.IsNullOrWhiteSpace(Url))
                        Device.OpenUri(new Uri(Url));
                })
            });
        }
    }
}
