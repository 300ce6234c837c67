using System.Resources;

namespace Lordalia.Portable.Localization
{
    /// <summary>
    /// Strings of AppResources.resx, in the current UI culture. Written by hand: the resx designer
    /// does not run in this build.
    /// </summary>
    public class AppResources
    {
        static readonly ResourceManager resourceManager = new ResourceManager(typeof(AppResources));

        public static string More => resourceManager.GetString("More");
        public static string Less => resourceManager.GetString("Less");
        public static string errorMsg => resourceManager.GetString("errorMsg");
    }
}
