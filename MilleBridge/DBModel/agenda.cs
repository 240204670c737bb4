using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table agenda; property names are its column names.</summary>
    public class agenda
    {
        public string rowid { get; set; }
    }
}
