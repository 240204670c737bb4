using System;
using System.Collections.Generic;

namespace MilleUpdater.Services
{
    /// <summary>
    /// One "versioni" entry of the Configuration sent to the update server.
    /// </summary>
    public class Versione
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// The "database" object of the Configuration: kind, connection and version of the host program database.
    /// </summary>
    public class DbConfig
    {
        public string Tipo { get; set; }

        public string Connection { get; set; }

        public string Versione { get; set; }
    }

    /// <summary>
    /// A user of the host program as sent in "users" and "ultimoutente".
    /// </summary>
    public class UtenteMw
    {
        public string CodiceFiscale { get; set; }

        public string Userid { get; set; }

        public string Tipo { get; set; }

        public List<Progetto> Progetti { get; set; } = new List<Progetto>();

        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// A licensed project of a user, with its expiry.
    /// </summary>
    public class Progetto
    {
        public string Codice { get; set; }

        public string Descrizione { get; set; }

        public DateTime DataScadenza { get; set; }
    }
}
