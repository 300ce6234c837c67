/*
 * Supplies localized strings through an indexer that looks a key up in a ResourceManager for the
 * current culture, which is "en" when no language is given. Each constructed instance subscribes
 * to MessagingCenter CultureChangedMessage notifications; each one replaces the culture and raises
 * PropertyChanged so bindings re-read the indexer.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Text;
using Xamarin.Forms;

namespace Lordalia.Portable.Localization
{
    public class LocalizedResources : INotifyPropertyChanged
    {
        private const string DEFAULT_LANGUAGE = "en";

        private readonly ResourceManager ResourceManager;

        private CultureInfo CurrentCultureInfo;

        public string this[string key]
        {
            get { return ResourceManager.GetString(key, CurrentCultureInfo); }
        }

        public LocalizedResources(Type resource, string language = null)
            : this(resource, new CultureInfo(language ?? DEFAULT_LANGUAGE))
        {
        }

        public LocalizedResources(Type resource, CultureInfo cultureInfo)
        {
            CurrentCultureInfo = cultureInfo;
            ResourceManager = new ResourceManager(resource);

            // The empty message name and the null source filter mean any sender's
            // CultureChangedMessage with that name is received.
            MessagingCenter.Subscribe<object, CultureChangedMessage>(this, string.Empty,
                (s, ccm) => OnCultureChanged(s, ccm), null);
        }

        private void OnCultureChanged(object s, CultureChangedMessage ccm)
        {
            CurrentCultureInfo = ccm.NewCultureInfo;
            // "Item" is the property name raised for an indexer, so every binding that uses a key
            // refreshes at once.
            PropertyChanged?.Invoke(this,
                new System.ComponentModel.PropertyChangedEventArgs("Item"));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
