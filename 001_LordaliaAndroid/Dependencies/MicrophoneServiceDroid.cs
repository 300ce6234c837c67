using Lordalia.Portable.Interface;

namespace Lordalia.Android.Dependencies
{
    /// <summary>
    /// The app asks nothing of the microphone yet.
    /// </summary>
    public class MicrophoneServiceDroid : IMicrophoneService
    {
    }
}
