namespace Lordalia.Portable.Interface
{
    /// <summary>
    /// Device identifiers used as the POS terminal's DeviceUniqueId.
    /// </summary>
    public interface IServiceImei
    {
        string GetImei();
        string GetMac();
    }
}
