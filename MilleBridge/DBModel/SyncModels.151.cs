using System;

namespace MilleBridge.DBModel
{
    /// <summary>users row as sent in a user sync stream (stored into users).</summary>
    public class users_for_sync : users { }

    /// <summary>nos_002 row as sent on the second try of a patient stream (stored into nos_002).</summary>
    public class nos_0022 : nos_002 { }

    /// <summary>Row of the host table phone (a user's phone book); property names are its column names.</summary>
    public class phone
    {
        public string rowid { get; set; }
        public string userid { get; set; }
        public string nome { get; set; }
        public string numero { get; set; }
        public DateTime? time_last { get; set; }
    }

    /// <summary>Row of the host table agendae (a user's agendas).</summary>
    public class agendae
    {
        public string rowid { get; set; }
        public string userid { get; set; }
        public string descrizione { get; set; }
        public DateTime? time_last { get; set; }
    }

    /// <summary>Row of the host table crossage (agendas shared between users).</summary>
    public class crossage
    {
        public string rowid { get; set; }
        public string userid { get; set; }
        public string agenda { get; set; }
        public DateTime? time_last { get; set; }
    }
}
