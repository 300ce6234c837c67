/*
 * A record of an int id, a code, a name and a modification time. An unset CountryId reads as 0.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class CountryMaster
    {
        public int CountryId { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
