using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;

namespace MilleUpdater.Services
{
    /// <summary>
    /// Workstation description sent to the update server. ConfigurationSerializer writes each
    /// property under a fixed lower-case JSON key, so renaming a property here leaves the wire
    /// format unchanged, and a new property needs a matching line there.
    /// </summary>
    public class Configuration
    {
        private string _versione;

        /// <summary>
        /// A bool is always sent, as false by default.
        /// </summary>
        private bool _modalitaportatile;

        private string _machineguid;
        private string _idmacchina;

        private string _millewin;

        private string _mwgate;

        private string _rgregole;

        private string _milleupdater;

        private string _norvatec;

        private string _milledss;
        private string _regione;

        /// <summary>
        /// When null, the serializer omits the whole "database" object. Its Connection value is
        /// masked only in the logged copy.
        /// </summary>
        private DbConfig _database;

        /// <summary>
        /// Sent as key/value objects in list order. The list starts empty rather than null so
        /// callers can add without a check. The serializer also accepts null assigned through the
        /// setter.
        /// </summary>
        private List<Versione> _versioni = new List<Versione>();



        /// <summary>
        /// Entries with a null or empty CodiceFiscale are dropped from the JSON.
        /// </summary>
        private List<UtenteMw> _users = new List<UtenteMw>();

        /// <summary>
        /// Only codice fiscale, user id and tipo are sent for this user, even when it also carries
        /// progetti or properties. It is sent even without a codice fiscale.
        /// </summary>
        private UtenteMw _ultimoutente;




        /// <summary>
        /// An empty list leaves "addresses" out entirely rather than sending an empty array.
        /// </summary>
        private List<string> _addresses = new List<string>();

        /// <summary>
        /// Sent as an array of key/value objects in dictionary enumeration order, not as a JSON
        /// object.
        /// </summary>
        private Dictionary<string, string> _properties = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets the versione.
        /// </summary>
        /// <value>
        /// The versione.
        /// </value>
        public string Versione
        {
            get
            {
                return _versione;
            }

            set
            {
                _versione = value;
            }
        }


        /// <summary>
        /// Gets or sets the modalitaportatile.
        /// </summary>
        /// <value>
        /// The modalitaportatile.
        /// </value>
        public bool ModalitaPortatile
        {
            get
            {
                return _modalitaportatile;
            }

            set
            {
                _modalitaportatile = value;
            }
        }



        /// <summary>
        /// Gets or sets the machineguid.
        /// </summary>
        /// <value>
        /// The machineguid.
        /// </value>
        public string MachineGuid
        {
            get
            {
                return _machineguid;
            }

            set
            {
                _machineguid = value;
            }
        }


        /// <summary>
        /// Gets or sets the idmacchina.
        /// </summary>
        /// <value>
        /// The idmacchina.
        /// </value>
        public string IdMacchina
        {
            get
            {
                return _idmacchina;
            }

            set
            {
                _idmacchina = value;
            }
        }


        /// <summary>
        /// Gets or sets the millewin.
        /// </summary>
        /// <value>
        /// The millewin.
        /// </value>
        public string Millewin
        {
            get
            {
                return _millewin;
            }

            set
            {
                _millewin = value;
            }
        }


        /// <summary>
        /// Gets or sets the mwgate.
        /// </summary>
        /// <value>
        /// The mwgate.
        /// </value>
        public string MwGate
        {
            get
            {
                return _mwgate;
            }

            set
            {
                _mwgate = value;
            }
        }

        /// <summary>
        /// Gets or sets the rgregole.
        /// </summary>
        /// <value>
        /// The rgregole.
        /// </value>
        public string RgRegole
        {
            get
            {
                return _rgregole;
            }

            set
            {
                _rgregole = value;
            }
        }


        /// <summary>
        /// Gets or sets the milleupdater.
        /// </summary>
        /// <value>
        /// The milleupdater.
        /// </value>
        public string MilleUpdater
        {
            get
            {
                return _milleupdater;
            }

            set
            {
                _milleupdater = value;
            }
        }

        /// <summary>
        /// Gets or sets the norvatec.
        /// </summary>
        /// <value>
        /// The norvatec.
        /// </value>
        public string Norvatec
        {
            get
            {
                return _norvatec;
            }

            set
            {
                _norvatec = value;
            }
        }

        public string Milledss { get => _milledss; set => _milledss = value; }

        /// <summary>
        /// Gets or sets the regione.
        /// </summary>
        /// <value>
        /// The regione.
        /// </value>
        public string Regione
        {
            get
            {
                return _regione;
            }

            set
            {
                _regione = value;
            }
        }

        /// <summary>
        /// Gets or sets the versioni.
        /// </summary>
        /// <value>
        /// The versioni.
        /// </value>
        public List<Versione> Versioni
        {
            get
            {
                return _versioni;
            }

            set
            {
                _versioni = value;
            }
        }

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>
        /// The database.
        /// </value>
        public DbConfig Database
        {
            get
            {
                return _database;
            }

            set
            {
                _database = value;
            }
        }


        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        /// <value>
        /// The users.
        /// </value>
        public List<UtenteMw> Users
        {
            get
            {
                return _users;
            }

            set
            {
                _users = value;
            }
        }


        /// <summary>
        /// Gets or sets the ultimoutente.
        /// </summary>
        /// <value>
        /// The ultimoutente.
        /// </value>
        public UtenteMw UltimoUtente
        {
            get
            {
                return _ultimoutente;
            }

            set
            {
                _ultimoutente = value;
            }
        }


        /// <summary>
        /// Gets or sets the addresses.
        /// </summary>
        /// <value>
        /// The addresses.
        /// </value>
        public List<string> Addresses
        {
            get
            {
                return _addresses;
            }

            set
            {
                _addresses = value;
            }
        }




        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public Dictionary<string, string> Properties
        {
            get
            {
                return _properties;
            }

            set
            {
                _properties = value;
            }
        }
    }
}
