/*
 * Holds an error as a code plus a description, and adds an empty partial piece of DEMAT_TOSCANA;
 * compiler warning 1591 for missing XML doc comments stays off until the restore at the end of the
 * file.
 */
#pragma warning disable 1591

namespace Eu.Teltaza.MilleDemat
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Web.Services;
    using Eu.Teltaza.MilleDemat;
    using System.Net.Cache;
    using Formatting = System.Xml.Formatting;
    using System.Net.Security;
    using System.Xml;
    using Eu.Teltaza.MilleCommons.Utility;
    using static System.Net.Mime.MediaTypeNames;
    using Eu.Teltaza.MilleCommons.Beans;
    using System.Security.Cryptography.X509Certificates;
    using System.Timers;

    public partial class DEMAT_TOSCANA: DEMAT_BASE {
    }

    /// <summary>
    /// The two properties pass values straight to their fields with no checks, so null or empty
    /// strings are stored as given, and both start as null.
    /// </summary>
    public class ErroreInvio {
        private string codice;
        private string descrizione;

        public string Codice {
            get { return this.codice; }
            set { this.codice = value; }
        }

        public string Descrizione {
            get { return this.descrizione; }
            set { this.descrizione = value; }
        }


    }
}

#pragma warning restore 1591
