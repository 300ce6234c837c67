/*
 * Defines a routing effect bound to the name Lordalia.Portable.KeyboardEnableEffect, and a
 * process-wide SoftKeyboard object whose InvokeVisibilityChanged raises VisibilityChanged with a
 * flag telling whether text is being accepted.
 */
using System;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lordalia.Portable
{
    public class KeyboardEnableEffect : RoutingEffect
    {
        public KeyboardEnableEffect()
            : base("Lordalia.Portable.KeyboardEnableEffect")
        {
        }
    }

    public class SoftKeyboard
    {
        public event SoftKeyboardEventHandler VisibilityChanged;

        /// <summary>
        /// PublicationOnly lets racing first calls each build an instance, but only one is ever
        /// published as Current.
        /// </summary>
        private static readonly Lazy<SoftKeyboard> MySingleton = new Lazy<SoftKeyboard>(() => new SoftKeyboard(),
            LazyThreadSafetyMode.PublicationOnly);

        public static SoftKeyboard Current => MySingleton.Value;

        public void InvokeVisibilityChanged(bool isAcceptingText)
        {
            try
            {
                // The isAcceptingText flag reaches subscribers as IsVisible.
                VisibilityChanged?.Invoke(new SoftKeyboardEventArgs(isAcceptingText));
            }
            catch (Exception ex)
            {

            }

        }
    }

    public class SoftKeyboardEventArgs : EventArgs
    {
        public SoftKeyboardEventArgs(bool isVisible)
        {
            IsVisible = isVisible;
        }

        public bool IsVisible { get; private set; }
    }
}
