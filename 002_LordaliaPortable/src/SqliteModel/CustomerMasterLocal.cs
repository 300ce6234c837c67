/*
 * Compact customer row mapped by sqlite-net, with names, contact details, location and customer
 * type.
 */
using SQLite;

namespace Lordalia.Portable.SqliteModel
{
    public class CustomerMasterLocal
    {
        #region Field Members
        /// <summary>
        /// sqlite-net makes CustCode the table's primary key, so a plain Insert of a second row
        /// with the same code fails.
        /// </summary>
        [PrimaryKey]
        public string CustCode { get; set; }
        public string FirstName { get; set; }
        public string LocCode { get; set; }
        public string LastName { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }
        public string Combination { get; set; }
        public string CustomerType { get; set; }
        #endregion Filed Members
    }
}
