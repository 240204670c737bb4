/*
 * Exposes a COM object that passes an XML path and credentials to
 * SaniarpOfflineElaboration.invioTelematicoSanita and copies the returned receipt into read-only
 * string properties. A COM client calls invioTelematicoSanita first, then reads the properties.
 * They stay null until the first call and keep the last call's values afterwards.
 */
using SANIARP_CLASSES;
using SANIARP_WINDOWS_DAEMON_LIBRARY;
using System;
using System.Runtime.InteropServices;

namespace Elvetia.SANIARP.COM
{
    /// <summary>
    /// With ClassInterfaceType.None and ComDefaultInterface, COM clients see only the ISaniarp
    /// members. The ProgId lets them create the object by the name "SaniarpCom".
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISaniarp))]
    [ProgId("SaniarpCom")]
    [ComVisible(true)]
    public class Saniarp : ISaniarp
    {
        public bool invioTelematicoSanita(string xmlPath, string username, string password)
        {
            // An empty string is rejected here as well, and it throws ArgumentNullException, not
            // ArgumentException.
            if (string.IsNullOrEmpty(xmlPath))
            {
                throw new ArgumentNullException("xmlPath");
            }

            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException("username");
            }

            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }

            // Every receipt field is copied before the outcome check, so callers can read the
            // details even when this method returns false.
            RicevutaDiAccoglienza ricevuta = SaniarpOfflineElaboration.invioTelematicoSanita(xmlPath, "", "", "", username, password);

            CodiceEsito = ricevuta.codiceEsito;
            CodiceSaniarp = ricevuta.codiceSaniarp;
            // The "/" in this format becomes the current culture's date separator, and HH gives a
            // 24-hour clock.
            DataAccoglienza = ricevuta.dataAccoglienza.ToString("dd/MM/yyyy HH:mm");
            DescrizioneEsito = ricevuta.descrizioneEsito;
            DimensioneFileAllegato = ricevuta.dimensioneFileAllegato.ToString();
            NomeFileAllegato = ricevuta.nomeFileAllegato;
            ProtocolloSAC = ricevuta.protocolloSAC;

            // Only an exact, case-sensitive "NOK" gives false. Any other code, null included,
            // gives true.
            if (CodiceEsito == "NOK" )
            {
                return false;
            } 
            
            return true;
        }

        /// <summary>
        /// The setters are internal, so COM clients can only read these values.
        /// </summary>
        public string CodiceEsito { get; internal set; }

        public string CodiceSaniarp { get; internal set; }

        public string DataAccoglienza { get; internal set; }

        public string DescrizioneEsito { get; internal set; }

        public string DimensioneFileAllegato { get; internal set; }

        public string NomeFileAllegato { get; internal set; }

        public string ProtocolloSAC { get; internal set; }
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISaniarp
    {
        bool invioTelematicoSanita(string xmlPath, string username, string password);

        string CodiceEsito { get; }
        string CodiceSaniarp { get; }
        string DataAccoglienza { get; }
        string DescrizioneEsito { get; }
        string DimensioneFileAllegato { get; }
        string NomeFileAllegato { get; }
        string ProtocolloSAC { get; }
    }
}
