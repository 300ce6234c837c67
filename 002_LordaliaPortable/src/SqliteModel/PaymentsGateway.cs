/*
 * Defines a sqlite-net row of payment gateway settings keyed by PaymentId, with a name, two key
 * strings and an int Url field.
 */
namespace Lordalia.Portable.SqliteModel
{
    public class PaymentsGateway
    {
            [SQLite.PrimaryKey]
            public string PaymentId { get; set; }
            public string PaymentName { get; set; }
            public string Saltkey { get; set; }
            public string MerchantKey { get; set; }
            public int Url { get; set; }

        }
}
