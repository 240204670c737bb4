/*
 * Two property-only request classes with no logic; both carry a table name, a region code and a
 * date, and differ only by a boolean or a version string.
 */
using System;


namespace SyncMLContract
{
    public class PharmaBookRequest
    {
        public string TableName { get; set; }
        public DateTime MaxDate { get; set; }
        public bool Full { get; set; }
        public string CodiceRegione { get; set; }       
    }

    public class CatalogoRequest
    {
        public string TableName { get; set; }
        public string Version { get; set; }
        public string CodiceRegione { get; set; }
        public DateTime MaxDate { get; set; }
    }
}
