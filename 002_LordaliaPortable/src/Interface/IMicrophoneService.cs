namespace Lordalia.Portable.Interface
{
    /// <summary>
    /// Microphone for the spoken item search; resolved by ItemSearchPopup.
    /// </summary>
    public interface IMicrophoneService
    {
    }
}
