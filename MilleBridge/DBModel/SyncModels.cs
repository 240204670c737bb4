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
        public string utente { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }

    /// <summary>Row of the host table agendae (the agendas).</summary>
    public class agendae
    {
        public string rowid { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }

    /// <summary>Row of the host table crossage (which user works on which agenda).</summary>
    public class crossage
    {
        public string rowid { get; set; }
        public string agenda_id { get; set; }
        public string userid { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
