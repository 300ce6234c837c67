/*
 * Message carrying the culture to switch to; the string constructor builds a CultureInfo from the
 * name, which throws for names the platform does not recognise.
 */
using System;
using System.Globalization;

namespace Lordalia.Portable.Localization
{
    public class CultureChangedMessage
    {
        public CultureChangedMessage(String lngName) : this(new CultureInfo(lngName))
        {
        }
        public CultureChangedMessage(CultureInfo newCultureInfo)
        {
            NewCultureInfo = newCultureInfo;
        }
        public CultureInfo NewCultureInfo { get; private set; }
    }
}
