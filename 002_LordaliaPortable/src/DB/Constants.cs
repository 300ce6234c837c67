/*
 * Holds service addresses, keys and names as public static fields that are neither const nor
 * readonly, so any code can reassign them at run time and later readers see the new value.
 */
namespace Lordalia.Portable.DB
{
    using Xamarin.Essentials;
    public static class Constants
    {
        public static string TenantReadURL = "https://registration.example";
        /// <summary>
        /// The connectivity probe and the two payment gateways; a device points them elsewhere.
        /// </summary>
        public static string ReachabilityURL = "https://google.com";
        public static string PaymentGatewayURL = "https://gateway.example";
        public static string WalletGatewayURL = "https://api.wallet-host.example";
        public static string ApplicationURL = "";
        /// <summary>
        /// Starts as string.Empty rather than null, so a read before any assignment gets a non-null
        /// value.
        /// </summary>
        public static string DeviceInfo = string.Empty;
        public static string CognitiveServicesApiKey = "<COGNITIVE_SERVICES_API_KEY>";
        public static string CognitiveServicesRegion = "southeastasia";
        public static string trainingKey = "<CUSTOM_VISION_TRAINING_KEY>";
        public static string predictionKey = "<CUSTOM_VISION_PREDICTION_KEY>";
        public static string ENDPOINT = "https://customvision.example/";
        public static string ProjectId = "<CUSTOM_VISION_PROJECT_ID>";
        public static string publishedModelName = "AIDEMOCUSTOM";
    }
}
