using System;
using System.Xml;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_NORLEBEX
    {
        /// <summary>
        /// The obfuscated string helper the generated send proxy calls: not in the repo. It decodes
        /// nothing and returns string.Empty.
        /// </summary>
        public static class Streams
        {
            public static class DecryptionStream
            {
                public static string CryptEngine(string text, string key, System.Security.Cryptography.CipherMode mode, System.Security.Cryptography.PaddingMode padding, string iv) => string.Empty;
            }
        }
    }

    /// <summary>Login-rejection texts the gate uses beyond the first file's (blank as those).</summary>
    public static partial class DematNorlebexMessage
    {
        public static string MSG_SERV_READER_SC_ERROR;
        public static string MSG_OPERATION_RETRY;
    }

    /// <summary>The application a demat error comes from.</summary>
    public static class ApplicationDemat
    {
        public const string DEMAT_NORLEBEX = "DEMAT_NORLEBEX";
    }

    /// <summary>The doctor's card authentication (CNS) as the host hands it in the session.</summary>
    public static class ESA_CNS_AUTH
    {
        public static class SessionParameters
        {
            /// <summary>The card data XML (serial number and PIN).</summary>
            public const string CARDDATAXML = "CARDDATAXML";
        }
    }

    /// <summary>The NORLEBEX regional parameters the gate reads and writes.</summary>
    public static class RegionalParametersNORLEBEX
    {
        public const string CODICETESSERA = "CODICETESSERA";
        public const string TRASMISSIONE_SMARTCARD_ERRORE_BISOGNA_CHIUDERE_BROWSER = "TRASMISSIONE_SMARTCARD_ERRORE_BISOGNA_CHIUDERE_BROWSER";
    }

    /// <summary>The host's prescription types (pitt_tipo_prescr) for NORLEBEX.</summary>
    public static class RicettaRossaNorlebex
    {
        public const string RICETTA_NORMALE_N = "N";
    }

    public static class CommonLiterals
    {
        public static readonly string StandardNewLine = Environment.NewLine;
    }

    public static class XmlNodeExtensions
    {
        /// <summary>072's Utility.Tools.GetCaseInsensitiveItemValue, as the gate calls it on a node.</summary>
        public static string GetCaseInsensitiveItemValue(this XmlNode node, string name) => global::Utility.Tools.GetCaseInsensitiveItemValue(node, name);
    }
}
