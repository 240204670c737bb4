using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table ut_story; property names are its column names.</summary>
    public class ut_story
    {
        public string userid { get; set; }
        public string nomeuser { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
