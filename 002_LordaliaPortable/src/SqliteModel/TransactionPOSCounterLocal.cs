namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// The device's stored copy of its TransactionPOSCounter row.
    /// </summary>
    public class TransactionPOSCounterLocal : TransactionPOSCounter
    {
    }
}
