/*
 * A plain record of a code, a name, an int StateId and a modification time.
 */
using System;

namespace Lordalia.Portable.SqliteModel
{
    public class CityMaster
    {
        public string CityCode { get; set; }
        public string CityName { get; set; }
        public int StateId { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
