/*
 * Holds the receiving program's shared state in one process-wide Settings object: destination
 * folder, associati list, logged-in user, document list, server confirmations, operating mode,
 * current Stato, final Risultato, debug level, millexde folder and password. Instance creates the
 * object lazily. On first use it also asks RegistryReader for the folder, and that registry load
 * in turn writes debuglevel back onto the same object. All properties are plain get/set pairs with
 * no checks or locking, so every caller reads and changes one shared set of values and list
 * references.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using RegistryAccess;

namespace GestoreRicezioneXDE
{
    public class Settings
    {
        /// <summary>
        /// volatile lets a thread that reads _instance outside the lock in Instance see the
        /// published reference; _syncobj is locked only while the object is first created.
        /// </summary>
        static volatile Settings _instance;
        static object _syncobj = new Object();
        
        string _strDestinationFolder;
        List<Associato> _list_associati;  //lista degli associati
        string _utente_codicefiscale;      //codice fiscale utente collegato
        ListaDocumenti _lista;          //elenco di tutti i documenti degli associati
        string _modalita;               //modalità operativa
        List<ConfermaSlot> _listaconferme;  //risposta del server
        Risultato _risultato;           //risultato finale
        string _utente_nominativo;      //nominativo utente collegato
        Stato _stato;                   //stato attuale dell'oggetto
        DebugLevel _debuglevel;         //debuglevel dell'applicazione
        string _millexdefolder;         //cartella Millewin/Millexde
        string _password;               //Password

        /// <summary>
        /// info and warn both have the value 100, so they compare equal. The field's default of 0
        /// is off. RegistryReader maps its flag only onto off, info, debug and all.
        /// </summary>
        public enum DebugLevel
        {
            off = 0,
            info = 100,
            warn = 100,
            debug = 400,
            all = 500

        }

        /// <summary>
        /// Every state is negative, but the numbers do not follow declaration order; for example
        /// NessunDocumentoScaricato is -14. Until stato is assigned it holds 0, which matches no
        /// member.
        /// </summary>
        public enum Stato
        {
            Inizializzazione = -1,
            InizializzazioneFallita = -2,
            InizializzazioneFallitaChiaviRegistroNulle = -15,
            AttesaComandiUtente = -3,
            AttesaRispostaServer = -4,
            NessunDocumentoInviato = -5,
            NessunDocumentoScaricato=-14,
            UploadInCorso=-6,
            UploadTerminato=-7,
            InvioRichiestaAlServer=-8,
            DownloadInCorso=-9,
            DownloadTerminato=-10,
            DecifraturaInCorso=-11,
            DecifraturaTerminata=-12,
            ConfermaImportTerminata=-13
        }


        /// <summary>
        /// Ok is 1, Annulla is 0 and every failure code is negative, from -1 to -16. An unassigned
        /// risultato therefore reads as Annulla.
        /// </summary>
        public enum Risultato
        {

            Ok = 1,
            Annulla = 0,
            ErroreInizializzazione = -1,
            ErroreRicezioneDatiServer = -2,
            UploadConnessioneFallita = -3,
            UploadRichiestaHttpFallita = -4,
            UploadCifraturaFallita = -5,
            UploadCompressioneFallita = -6,
            UploadAltroTipoErrore = -7,
            ErroreGenerico = -8,
            PathNonEsiste = -9,
            ErroreLetturaRegistro = -10,
            DimensioniFileEccessive = -11,
            CodiceDestinatarioNonDisponibile = -12,
            PathXMLNonValido = -13,
            ErroreInvioDatiAlServer = -14,
            DecifraturaFallita = -15,
            ConnessioneRASMillenetFallita = -16

        }

        public string strDestinationFolder
        {
            get
            {
                return _strDestinationFolder;
            }
            set
            {
                _strDestinationFolder = value;
            }
        }

        /// <summary>
        /// The getter and setter pass the List reference itself, so items added through it are
        /// visible to every user of Settings.Instance.
        /// </summary>
        public List<Associato> list_associati
        {
            get
            {
                return _list_associati;
            }
            set
            {
                _list_associati = value;
            }
        }


        public string utente_codicefiscale
        {
            get
            {
                return _utente_codicefiscale;
            }
            set
            {
                _utente_codicefiscale = value;
            }
        }


        public static Settings Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the object exists,
                // and the inner test stops a second thread that waited on the lock from building
                // another instance.
                if (_instance is null)
                {
                    lock (_syncobj)
                    {
                        if (_instance is null)
                        {
                            // _instance must be assigned before the registry call below.
                            // RegistryReader.LoadRegistrySettings reads Settings.Instance to set
                            // debuglevel. If the field were still null, that call would enter this
                            // branch again on the same thread (the lock is reentrant) and recurse.
                            _instance = new Settings();
                            // The folder is the Millenet folder from the registry followed by a
                            // fixed lookup text. If the registry read throws, the exception
                            // reaches the caller while _instance is already set, so later calls
                            // return the object without millexdefolder.
                            _instance.millexdefolder = RegistryReader.GetInstance().GetMillenetFolder() + StringDecryptor.LookupText.dCjPZVdbcq(unchecked(-(-421665144)) ^ 421659952);
                        }
                    }
                }

                return _instance;
            }
        }
        public ListaDocumenti lista
        {
            get
            {
                return _lista;
            }

            set
            {
                _lista = value;
            }
        }

        public string modalita
        {
            get
            {
                return _modalita;
            }

            set
            {
                _modalita = value;
            }

        }

        public List<ConfermaSlot> listaconferme
        {
            get
            {
                return _listaconferme;
            }

            set
            {
                _listaconferme = value;
            }
        }
        
        public string utente_nominativo
        {
            get
            {
                return _utente_nominativo;
            }

            set
            {
                _utente_nominativo = value;
            }
        }

        public Risultato risultato
        {
            get
            {
                return _risultato;
            }

            set
            {
                _risultato = value;
            }
        }
        /// <summary>
        /// No transition rules are applied; any Stato can be written at any time, from any thread.
        /// </summary>
        public Stato stato
        {
            get
            {
                return _stato;
            }
            set
            {
                _stato = value;
            }
        }

        /// <summary>
        /// Normally filled during the first registry load, but callers may overwrite it afterwards.
        /// </summary>
        public DebugLevel debuglevel
        {
            get
            {
                return _debuglevel;
            }
            set
            {
                _debuglevel = value;         
            }
        }

        public string millexdefolder
        {
            get
            {
                return _millexdefolder;
            }
            set
            {
                _millexdefolder = value;

            }
        }

        /// <summary>
        /// Stored and returned as a plain string, with nothing done to it on get or set.
        /// </summary>
        public string password
        {
            get
            {
                return _password;

            }
            set
            {
                _password = value;
            }
        }


    }
}
