/*
 * Gives a RadEntry subclass the Xamarin.Forms platform-specific API by passing On<T>() calls to a
 * registry that is created on first use. The registry builds one configuration object per platform
 * type through Configuration<T, TElement>.Create and caches it by that type, so repeated calls for
 * the same platform return the same instance.
 */
using System;
using System.Collections.Generic;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace Lordalia.Portable
{
    public class MyEntry : RadEntry, IElementConfiguration<MyEntry>
    {
        readonly Lazy<PlatformConfigurationRegistry<MyEntry>> _platformConfigurationRegistry;
        public MyEntry()
        {
            // The lambda captures this, and the registry is built only when On<T>() first reads
            // Value.
            _platformConfigurationRegistry = new Lazy<PlatformConfigurationRegistry<MyEntry>>(() => new PlatformConfigurationRegistry<MyEntry>(this));
        }

        public IPlatformElementConfiguration<T, MyEntry> On<T>() where T : IConfigPlatform
        {
            return _platformConfigurationRegistry.Value.On<T>();
        }
    }

    internal class PlatformConfigurationRegistry<TElement> : IElementConfiguration<TElement> where TElement : Element
    {
        readonly TElement _element;
        /// <summary>
        /// Keyed by the platform type T; each value is the IPlatformElementConfiguration&lt;T,
        /// TElement&gt; created for that T, which lets the cast on return succeed.
        /// </summary>
        readonly Dictionary<Type, object> _platformSpecifics = new Dictionary<Type, object>();

        internal PlatformConfigurationRegistry(TElement element)
        {
            _element = element;
        }

        public IPlatformElementConfiguration<T, TElement> On<T>() where T : IConfigPlatform
        {
            if (_platformSpecifics.ContainsKey(typeof(T)))
                return (IPlatformElementConfiguration<T, TElement>)_platformSpecifics[typeof(T)];

            var _platformSpecific =
                Configuration<T, TElement>.Create(_element);
            _platformSpecifics.Add(typeof(T), _platformSpecific);
            return _platformSpecific;
        }
    }
}
