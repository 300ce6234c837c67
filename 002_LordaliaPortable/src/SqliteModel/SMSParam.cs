namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// SMS gateway settings of the location; the SMS sibling of EmailParam.
    /// </summary>
    public class SMSParam
    {
    }
}
