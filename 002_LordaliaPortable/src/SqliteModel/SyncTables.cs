/*
 * Declares eight row types that carry only a string Id each, so a table built from any of them
 * holds nothing but row identities.
 */
namespace Lordalia.Portable.SqliteModel
{
    /// <summary>
    /// Server tables that FlexiDBController keeps a sync table of but reads nothing from.
    /// </summary>
    public class RoleMaster
    {
        /// <summary>
        /// Unlike the other SqliteModel rows, these Ids carry no [PrimaryKey] attribute.
        /// </summary>
        public string Id { get; set; }
    }

    public class Users_ModuleAccess
    {
        public string Id { get; set; }
    }

    public class WalletInfo
    {
        public string Id { get; set; }
    }

    public class PaymentModeDetail
    {
        public string Id { get; set; }
    }

    public class BillPrintContent
    {
        public string Id { get; set; }
    }

    public class PromoMaster
    {
        public string Id { get; set; }
    }

    public class PromoLocation
    {
        public string Id { get; set; }
    }

    public class TransactionPOSMain
    {
        public string Id { get; set; }
    }
}
