/*
 * Static data-access layer that turns connection parameters into adapter calls and reshapes the
 * results into beans for callers: users and login, municipalities, user and machine options, drug
 * details, patient clinical lists, PPIP services, visits and proxy settings. Each method creates
 * the adapters or storage objects it needs on every call, so apart from the constant strings and
 * the shared logger no state survives between calls. Option reads all funnel through get_opzione,
 * which GetProfessionista, GetOpzionePerAssociante and GetProxy build on. Many list getters catch
 * any exception, log it and return null, so callers must tell null (failure) apart from an empty
 * list (nothing found).
 */
using System.Collections.Generic;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Beans;
using Comune = Eu.Teltaza.MilleCommons.Beans.Comune;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using MilleBridge.Adapter.Interface;
using System;
using System.Data;
using Beans.Interface;
using MilleBridge;
using Microsoft.Win32;
using System.Globalization;
using MilleMessage;
using Newtonsoft.Json;
using Utility;
using System.Net;
using DAO.Millewin;
using System.Windows.Forms;


namespace DAO
{
    public partial class MillepatPorting
    {
        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE that the mil branch of get_opzione extends with
        /// the OPZIONI subkey to read the machine identifier value.
        /// </summary>
        private const string prefix = @"SOFTWARE\Elvetia-Teltaza\";

        /// <summary>
        /// Keys whose per-user value get_opzione keeps in step with the mil store. Each key is
        /// wrapped in single spaces so membership is tested by searching for " key ", which stops a
        /// shorter key matching inside a longer one: "opzioni\regione" matches, "opzioni\reg" does
        /// not. The doubled backslashes in this literal become single ones, matching keys after
        /// get_opzione collapses doubled backslashes.
        /// </summary>
        private static string lista_opzioni_mai_vuote_trasferite_da_registri = " opzioni\\regione opzioni\\automatismo_esenzioni opzioni\\conferma_sempre_esenzioni opzioni\\marcatore_like_dos opzioni\\fasciac_numvoci opzioni\\riabil_numvoci ";

        /// <summary>
        /// One logger shared by every method; most methods guard their debug trace with
        /// IsDebugEnabled so the message string is only built when debug logging is on.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(MillepatPorting));

        /// <summary>
        /// Connette l'utente all'applicativo
        /// </summary>
        /// <param name="username">username</param>
        /// <param name="password">password</param>
        /// <param name="backend">dati connessione</param>
        /// <returns>l'utente</returns>
        public static User Connetti(string username, string password, DBConnectionParams backEnd)
        {
            // Loads the user record by username; the as-cast yields null if the adapter returns
            // some other IUser implementation.
            MilleBridge.Adapter.UserAdapter ua = new MilleBridge.Adapter.UserAdapter(backEnd);
            User u = ua.GetUserFromUsername(username) as User;

            string calcolatoPasswordHash = string.Empty;
            string passwordHash;

            // Only when the password check returns true is the user reloaded through
            // GetProfessionista, which blanks Username and Password and fills stamp lines,
            // associated titolari and option-derived flags; a failed check returns null, which
            // callers read as a rejected login.
            if(DradeVia.DradeVia.VerifyPassword_LOCAL(u, calcolatoPasswordHash, password, out passwordHash))
            {
                u = GetProfessionista(u.IdMw, backEnd);
            }
            else
            {
                u = null;
            }

            return u;
        }

        /// <summary>
        /// Risolve il comune dal nome
        /// </summary>
        /// <param name="nome">il nome</param>
        /// <returns></returns>
        public static string DecodificaCatastaleDaComune(string nome, DBConnectionParams backEnd)
        {
            // The second argument true is passed as given to the adapter; when several
            // municipalities match the description, the first in the adapter's order wins, and an
            // empty result gives null rather than an empty string.
            List<ICity> comuni = ((IComuniAdapter<ICity>)new ComuniAdapter(backEnd)).GetComuniFromDescrizione(nome, true);

            if(comuni.Count == 0)
            {
                return null;
            }
            else
            {
                return comuni[0].CodiceCatastale;
            }
        }

        /// <summary>
        /// Risolve il comune dal codice istat
        /// </summary>
        /// <param name="nome">il nome</param>
        /// <returns></returns>
        public static string DecodificaCatastaleDaIstat(string codiceIstat, DBConnectionParams backEnd)
        {
            // Lookup by ISTAT code; an unknown code gives a null city and so a null result.
            ICity c = ((IComuniAdapter<ICity>)new ComuniAdapter(backEnd)).GetComuneFromCodiceIstat(codiceIstat);

            if(c == null)
            {
                return null;
            }
            else
            {
                return c.CodiceCatastale;
            }
        }

        public static string DecodificaComuneDaCatastale(string codiceCatastale, DBConnectionParams backEnd)
        {
            // Inverse of the two lookups above: from the cadastral code to the municipality name,
            // null when the code is unknown.
            ICity c = ((IComuniAdapter<ICity>)new ComuniAdapter(backEnd)).GetComuneFromCodiceCatastale(codiceCatastale);

            if(c == null)
            {
                return null;
            }
            else
            {
                return c.Nome;
            }
        }

        /// <summary>
        /// Ottiene codice ISTAT del comune corrispondente alla descrizione
        /// </summary>
        /// <param name="denominazione">la descrizione</param>
        /// <returns></returns>
        public static string GetIstatFromDenominazione(string denominazione, DBConnectionParams backEnd)
        {
            // Same description search as DecodificaCatastaleDaComune but returns the ISTAT code of
            // the first match, or null when nothing matches.
            List<ICity> l = ((IComuniAdapter<ICity>)new ComuniAdapter(backEnd)).GetComuniFromDescrizione(denominazione, true);
            if(l.Count == 0)
                return null;
            else
            {
                return l[0].CodiceIstat;
            }
        }

        /// <summary>
        /// Recupera l'elenco dei comuni della provincia
        /// </summary>
        /// <param name="provincia">la provincia</param>
        /// <returns>l'elenco dei comuni</returns>
        public static List<ICity> GetComuniFromProvincia(string provincia, DBConnectionParams backEnd)
        {
            // Straight pass-through to the adapter; no filtering or null handling happens here.
            return ((IComuniAdapter<ICity>)new ComuniAdapter(backEnd)).GetComuniFromProvincia(provincia);
        }

        /// <summary>
        /// Ritorna il valore di un opzione per conto di un associato 
        /// </summary>
        /// <param name="CodiceFiscaleUtente">Il codice fiscale dell'utente associato</param>
        /// <param name="NomeOpzione">Il nome dell'opzione</param>
        /// <returns></returns>
        public static string GetOpzionePerAssociante(string codiceFiscaleUtente, string nomeOpzione, DBConnectionParams backEnd)
        {
            // Finds the user owning the fiscal code so the option is read for that user rather
            // than the caller.
            IUser user = ((IUserAdapter<IUser>)new UserAdapter(backEnd)).GetUserFromCF(codiceFiscaleUtente);

            // When no user matches, the null-conditional chain yields null; get_opzione then
            // queries with an empty userid, so it finds only rows stored under an empty userid,
            // and the fallback to the mil store is switched off because the userid is empty.
            string codiceUtenteDestinazione = user?.IdMw?.IdStr;

            return get_opzione(TipoOpzione.opzioni, codiceUtenteDestinazione, nomeOpzione, backEnd);
        }

        /// <summary>
        /// Restituisce il valore di un'opzione
        /// </summary>
        /// <param name="tipo_opzione">tipo di opzione</param>
        /// <param name="codice_userid">codice userid</param>
        /// <param name="chiave">chiave</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>valore opzione</returns>
        public static string get_opzione(Beans.TipoOpzione tipo_opzione, string codice_userid, string chiave, DBConnectionParams _backEnd)
        {
            // Stays empty when nothing is found, so callers can compare the result with "" or with
            // values such as "1" without a null check.
            string risultato = string.Empty;
            bool esegui_fallback = false;
            bool bIsDate = false;

            // A null or empty key returns at once without touching the registry or the database.
            if (string.IsNullOrEmpty(chiave))
            {
                return risultato;
            }

            // The prefix check is case-insensitive ("data:" works too). The flag only changes the
            // userdata and opzioni lookups, which then return the row's update timestamp instead
            // of its value; every other branch just uses the key with the prefix removed.
            if (chiave.ToUpper().StartsWith("DATA:"))
            {
                bIsDate = true;
                chiave = MillepatPortingStringUtils.mid(chiave, 6);
            }

            // Doubled backslashes collapse to one, so a key such as opzioni\\regione written with
            // an escaped separator matches both the stored option name and the padded list of
            // mirrored keys.
            chiave = chiave.Replace(@"\\", @"\");
			
            switch (tipo_opzione)
            {
                // The mil branch first turns the machine identifier from the registry into a
                // userid by finding the single user_opzioni row whose option
                // opzioni\mcchn_idntfctr holds that identifier, then reads the option for that
                // user.
                case TipoOpzione.mil:
                    {
                        string mcchn_idntfctr = string.Empty;
                        // A missing registry key only logs a warning and leaves the identifier
                        // empty, so the database lookup below searches for an empty value.
                        using (RegistryKey glbpth_ky = Registry.LocalMachine.OpenSubKey(prefix + @"\OPZIONI"))
                        {
                            if (glbpth_ky != null)
                            {
                                mcchn_idntfctr = glbpth_ky.GetValue("mcchn_idntfctr") as string;
                            }
                            else
                            {
                                logger.Warn("MasterKey not found for subKey mcchn_idntfctr");
                            }
                        }

                        using (MilleDbStorage db = new MilleDbStorage(_backEnd))
                        {
                            // Apostrophes are doubled so the identifier fits inside the SQL string
                            // literal; a null identifier concatenates as empty, giving valore =
                            // ''.
                            List<user_opzioni> opzioneUserId = db.GetGenericUserOpzioni(" opzione = 'opzioni\\mcchn_idntfctr' and valore = '" + mcchn_idntfctr?.Replace("'", "''") + "'");

                            // Only a single matching row replaces the identifier with that row's
                            // userid; with zero or several rows the raw registry identifier stays
                            // in the variable and is used as the userid in the recursive call
                            // below.
                            if (opzioneUserId.Count == 1)
                            {
                                mcchn_idntfctr = opzioneUserId[0].userid;
                            }
                            else
                            {
                                logger.Warn("Trovati più risultati per opzione = 'opzioni\\mcchn_idntfctr' and valore = " + mcchn_idntfctr);
                            }
                        }

                        // Lowercased before the mapping, so callers may pass keys in any case, as
                        // GetProxy does with its OPZIONI\ keys.
                        chiave = chiave.ToLower();
                        string ex_value = String.Empty;

                        // When opzione_ex_registro recognises the key, the recursive call reads
                        // the name it puts in ex_value as an opzioni option of the resolved user.
                        // Otherwise the ex_value that opzione_ex_registro produced is handed to
                        // get_opzione_no_hldc with the mil type.
                        if (MillepatPortingStringUtils.opzione_ex_registro(chiave, out ex_value))
                        {
                            risultato = get_opzione(TipoOpzione.opzioni, mcchn_idntfctr, ex_value, _backEnd);
                        }
                        else
                        {
                            risultato = MillepatPortingFunctionUtils.get_opzione_no_hldc(tipo_opzione, ex_value);
                        }
                    }
                    break;

                // HLDv12 goes straight to get_opzione_no_hldc with its own type and the normalised
                // key; no database lookup and no mirroring.
                case TipoOpzione.HLDv12:
                    risultato = MillepatPortingFunctionUtils.get_opzione_no_hldc(tipo_opzione, chiave);
                    break;
                // Machine configuration such as "mw_acn\SOGEI_urltest_certmalattia" (LACN's service addresses): the value
                // under the product's registry key, as 188 reads mw_acn directly.
                case TipoOpzione.Configurazione:
                    // The read is made with Opzione_PC as the type, not with the caller's
                    // Configurazione.
                    risultato = MillepatPortingFunctionUtils.get_opzione_no_hldc(TipoOpzione.Opzione_PC, chiave);
                    break;
                    default:
                    {
                        // Decided before the branches below so that any option type can take part
                        // in the mirroring, not only the user-table types.
                        esegui_fallback = lista_opzioni_mai_vuote_trasferite_da_registri.Contains(" " + chiave + " ");
                        
                        // userdata and opzioni share the user_opzioni table. For them the fallback
                        // also needs a non-empty userid, so a lookup for an unknown user never
                        // reads from or writes to the mil store.
                        if (tipo_opzione == TipoOpzione.userdata || tipo_opzione == TipoOpzione.opzioni)
                        {
                            esegui_fallback = esegui_fallback && !string.IsNullOrEmpty(codice_userid);

                            // Keys longer than 30 characters are cut to their first 30, so a
                            // 35-character key is looked up by its 30-character prefix and two
                            // keys that share those 30 characters read the same row.
                            if (chiave.Length > 30)
                                chiave = chiave.Substring(0, 30);

                            using (MilleDbStorage db = new MilleDbStorage(_backEnd))
                            {
                                // Both userid and key have their apostrophes doubled; a null
                                // userid concatenates as empty and gives userid = ''.
                                List<user_opzioni> opzioni = db.GetGenericUserOpzioni(" userid = '" + codice_userid?.Replace("'", "''") + "' AND opzione = '" + chiave.Replace("'", "''") + "'");
                                
                                // Exactly one row is needed. With the DATA: flag the result is
                                // data_upd formatted by ToString in the current culture; otherwise
                                // it is the stored valore. Zero or several rows leave the result
                                // empty and only log a warning.
                                if (opzioni.Count == 1)
                                {
                                    if(bIsDate)
                                    {
                                        risultato = opzioni[0].data_upd.ToString();
                                    }
                                    else
                                    {
                                        risultato = opzioni[0].valore;
                                    }
                                }
                                else if (opzioni.Count == 0)
                                {
                                    logger.Warn("Non Trovato nessun risultato per la chiave = " + chiave + " userid = " + codice_userid);
                                }
                                else
                                {
                                    logger.Warn("Trovati più risultati per la chiave = " + chiave + " userid = " + codice_userid);
                                }
                            }
                        }
                        else if (tipo_opzione == TipoOpzione.TabelleOmogenee)
                        {
                            // TabelleOmogenee treats the key as a table name in elenco_tabelle and
                            // returns chiave1 of its single row. Zero rows end up in the same else
                            // branch as several, so the warning text is logged in both cases.
                            using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_backEnd))
                            {
                                string tabella = "'" + chiave.Replace("'", "''") + "'";
                                List<elenco_tabelle> opzioni = db.GetGenericElencoTabelle("tabella = " + tabella);
                                
                                if (opzioni.Count == 1)
                                {
                                    risultato = opzioni[0].chiave1;
                                }
                                else
                                {
                                    logger.Warn("Trovati più risultati per elenco_tabelle con filtro tabella = " + chiave);
                                }
                            }

                            // A non-empty region read from elenco_tabelle is also written to the
                            // mil store. Because opzioni\regione is in the mirrored list, the
                            // fallback step below writes it there a second time.
                            if (chiave == @"opzioni\regione" && !string.IsNullOrEmpty(risultato))
                            {
                                MillepatPortingFunctionUtils.set_opzione_no_hldc(TipoOpzione.mil, chiave, risultato);
                            }
                        }
                        else
                        {
                            // Types with no branch of their own, such as Opzione_PC, only log here
                            // and leave the result empty. The fallback below still applies to them
                            // when the key is in the list, because only the user-table branch adds
                            // the userid condition.
                            logger.Info("get_opzione sconosciuto: " + tipo_opzione.GetType() + "  chiave: " + chiave);
                        }

                        // The fallback keeps the two stores aligned for the listed keys: an empty
                        // result is replaced by the mil-store value, and a non-empty one is copied
                        // into the mil store. For example, opzioni\regione found in the user's row
                        // is returned and written to the mil store; if the row is missing, the
                        // mil-store value is returned instead.
                        if (esegui_fallback)
                        {
                            if (string.IsNullOrEmpty(risultato))
                            {
                                risultato = MillepatPortingFunctionUtils.get_opzione_no_hldc(TipoOpzione.mil, chiave);
                            }
                            else
                            {
                                MillepatPortingFunctionUtils.set_opzione_no_hldc(TipoOpzione.mil, chiave, risultato);
                            }
                        }
                    }
                    break;
            }

            // The only exit apart from the empty-key shortcut; every branch leaves its answer in
            // risultato.
            return risultato;
        }

        /// <summary>
        /// Restiusce il valore di un dettaglio di un farmaco
        /// </summary>
        /// <param name="tipo_dettaglio">il tipo di dettaglio</param>
        /// <param name="minsan">il minsan</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>il valore del dettaglio</returns>
        public static string get_dettaglio_farmaco(DettaglioFarmaco tipo_dettaglio, string minsan, string userid, DBConnectionParams _backEnd)
        {
            // The drug is loaded once by minsan. An unknown code returns the empty string before
            // any case is examined, so callers cannot tell a missing drug from an empty field.
            IFarmacoAdapter<Farmaco> farmacoAdapter = new FarmacoAdapter(_backEnd);
            Farmaco farmaco = farmacoAdapter.GetFarmacoByMinsan(minsan);
            string aitemp = string.Empty;

            if (farmaco == null)
                return aitemp;

            // Each DettaglioFarmaco member selects one field or derived value of the drug. Cases
            // that read a sub-object (ATC, Principio_Attivo, NotaSsn, Prescrivibile, RegimeSsn,
            // TestoMonografia) check it for null first and then leave the result empty.
            switch (tipo_dettaglio)
            {
                case DettaglioFarmaco.ll:
                    if(farmaco.ATC != null)
                        aitemp = farmaco.ATC.Descrizione;
                    break;

                case DettaglioFarmaco.aad: //tipo prodotto
                    aitemp = farmaco.TipoProdotto;
                    break;

                case DettaglioFarmaco.pdl: //contenitore
                    aitemp = farmaco.Contenitore;
                    break;

                case DettaglioFarmaco.pl: //forma farmaceutica
                    aitemp = farmaco.FormaFarmaceutica;
                    break;

                case DettaglioFarmaco.ppp: //Ditta
                    aitemp = farmaco.Ditta;
                    break;

                case DettaglioFarmaco.prod: //Temperatura
                    aitemp = farmaco.Temperatura;
                    break;

                case DettaglioFarmaco.lst: //EuroFarmacoGenerico
                    aitemp = farmaco.EuroFarmacoGenerico;
                    break;
                // Price minus the generic reference amount, with either one treated as "0" when
                // empty (the drug object is changed accordingly). Parsing and F2 formatting follow
                // the current culture: in an Italian culture "12,50" and "8,20" give "4,30". Text
                // that does not parse throws FormatException, which this method does not catch.
                case DettaglioFarmaco.lt: //Importo quota utente
                    if (string.IsNullOrEmpty(farmaco.Prezzo))
                        farmaco.Prezzo = "0";
                    if (string.IsNullOrEmpty(farmaco.EuroFarmacoGenerico))
                        farmaco.EuroFarmacoGenerico = "0";

                    aitemp =
                       (Convert.ToDouble(farmaco.Prezzo) -
                       Convert.ToDouble(farmaco.EuroFarmacoGenerico)).ToString("F2");
                        
                    break;
                case DettaglioFarmaco.lv: //CODICE FORMA FARM
                    aitemp = farmaco.CodiceFormaFarmaceutica;
                    break;

                case DettaglioFarmaco.lw: //codice princ att base
                    if (farmaco.Principio_Attivo != null)
                        aitemp = farmaco.Principio_Attivo.CodicePrincipioAttivo;
                    break;

                case DettaglioFarmaco.hh: //codice atc base
                    if (farmaco.ATC != null)
                        aitemp = farmaco.ATC.CodiceAtc;
                    break;

                case DettaglioFarmaco.lk:
                    if (farmaco.Principio_Attivo != null)
                    {
                        string pa = farmaco.Principio_Attivo.CodicePrincipioAttivo;
                    }
                    break;

                case DettaglioFarmaco.laa: //classe
                    aitemp = farmaco.Classe;
                    break;

                case DettaglioFarmaco.llu: //nome
                    aitemp = farmaco.Nome;
                    break;

                // Produces the base-32 form of a minsan number. For the active-principle code
                // "279900" the fixed number 279900 is encoded in place of the drug's own minsan. A
                // minsan that is not a valid Int32 leaves the result empty, whether or not the
                // active principle is present.
                case DettaglioFarmaco.lu: // BASE32 IN BASE AL MINSAN
                    if (farmaco.Principio_Attivo != null)
                    {
                        if (farmaco.Principio_Attivo.CodicePrincipioAttivo == "279900")
                            aitemp = Utility.GenericUtils.MinsanToBase32(279900);
                        else
                        {
                            if (Int32.TryParse(farmaco.CodiceMinsan, out int i))
                            {
                                aitemp = Utility.GenericUtils.MinsanToBase32(i);
                            }
                        }
                    }
                    else
                    {
                        if (Int32.TryParse(farmaco.CodiceMinsan, out int i))
                        {
                            aitemp = Utility.GenericUtils.MinsanToBase32(i);
                        }
                    }
                    break;

                case DettaglioFarmaco.lap: //Codice ricetta
                    aitemp = farmaco.CodiceTipoRicetta;
                    break;

                case DettaglioFarmaco.laq: //codice nota SSN
                    if (farmaco.NotaSsn != null)
                        aitemp = farmaco.NotaSsn.Id;
                    break;

                case DettaglioFarmaco.lav: //COMMERCIO
                    // Only the first character of Commercio is returned; the IsNullOrEmpty guard
                    // already makes the length check true whenever it is reached.
                    if (!string.IsNullOrEmpty(farmaco.Commercio))
                        if (farmaco.Commercio.Length > 0)
                            aitemp = farmaco.Commercio.Substring(0, 1);
                    break;
                // Like the lt case, an empty price is stored back on the object as "0", so callers
                // always get a number string such as "0" rather than "".
                case DettaglioFarmaco.lal: //Importo
                    if (string.IsNullOrEmpty(farmaco.Prezzo))
                        farmaco.Prezzo = "0";
                    aitemp = farmaco.Prezzo;

                    break;
                // No value is produced for this member; the result stays empty.
                case DettaglioFarmaco.mai: // countarray n. controlli restrizioni
                    //non più supportata
                    break;
                case DettaglioFarmaco.laay: //
                    if (farmaco.NotaSsn != null)
                    {
                        aitemp = farmaco.NotaSsn.Legge;
                    }
                    break;
                case DettaglioFarmaco.lau: //Caratteristiche della assistibilita 
                    if (farmaco.Prescrivibile != null)
                    {
                        aitemp = farmaco.Prescrivibile.Id;
                    }
                    break;
                // First turns NotaSsn.OnRegistroUsl into "1" or "0" by comparing its lowercased
                // text with "true", then passes that flag with the userid to
                // getDescrizioneEstesaRegistroUsl, whose return is the final value. When NotaSsn
                // is null the helper receives "". The instance GetTerapiePaziente treats a final
                // "1" as being on the register.
                case DettaglioFarmaco.fff: // farmaco su reg usl
                    if (farmaco.NotaSsn != null)
                    {
                        aitemp = farmaco.NotaSsn.OnRegistroUsl.ToString().ToLower() == "true" ? "1" : "0";
                    }

                    aitemp = MillepatPortingFunctionUtils.getDescrizioneEstesaRegistroUsl(farmaco, userid,
                        aitemp, _backEnd);

                    break;

                case DettaglioFarmaco.gr: //restituisce l'id del regime sss
                    if (farmaco.RegimeSsn != null)
                        aitemp = farmaco.RegimeSsn.Id;
                    break;

                // xcl returns an empty string; gi below does the same.
                case DettaglioFarmaco.xcl: // classe CUD per codice ricetta
                    break;
                case DettaglioFarmaco.hjb: // recupera tipo ricettario x codice prodotto
                    aitemp = farmaco.TipoRicetta;
                    break;
                case DettaglioFarmaco.laj: //Restrizione prescrivibilita
                    if (farmaco.Prescrivibile != null)
                        aitemp = farmaco.Prescrivibile.Dettaglio;
                    break;
                // The regime description is extended with the DPC text only when a userid is
                // supplied; without it, or without a RegimeSsn, only the plain description (or "")
                // comes back.
                case DettaglioFarmaco.lcc: //Descrizione regime SSN
                    if (farmaco.RegimeSsn != null)
                    {
                        aitemp = farmaco.RegimeSsn.Descrizione;
                        if(!String.IsNullOrEmpty(userid))
                        {
                            //DPC
                            aitemp += MillepatPortingFunctionUtils.getDescrizioneEstesaDpc(minsan
                                , userid, _backEnd);
                        }
                    }
                    break;
                case DettaglioFarmaco.fk: // notaferr - testo monografia
                    if (farmaco.TestoMonografia != null)
                        aitemp = farmaco.TestoMonografia.Id;
                    break;
                case DettaglioFarmaco.ffg: // codice composizione (0) o ingrediente
                    aitemp = farmaco.Composizione;
                    break;
                case DettaglioFarmaco.gf: // codice particolarita
                    aitemp = farmaco.CodiceParticolarita;
                    break;
                case DettaglioFarmaco.gg: //Descrizione particolarita
                    aitemp = farmaco.Particolarita;
                    break;
                case DettaglioFarmaco.gh: //legge restrizione prescrivibilita
                    if (farmaco.Prescrivibile != null)
                        aitemp = farmaco.Prescrivibile.Id;
                    break;
                case DettaglioFarmaco.gi:
                    break;
                case DettaglioFarmaco.gj: //codice restrizione prescrivibilita
                    if (farmaco.NotaSsn != null)
                        aitemp = farmaco.NotaSsn.DettaglioConferma;
                    break;
                case DettaglioFarmaco.gk: // dscrizione particolarita trasfusionali
                    aitemp = farmaco.DettaglioParticolarita;
                    break;
                case DettaglioFarmaco.maj: // acronimo forma farmaceutica ridotto
                    aitemp = farmaco.CodiceFormaFarmaceuticaRidotta;
                    break;
                case DettaglioFarmaco.alt: // lt                    
                    aitemp = farmaco.Descrizione_Alternativa;
                    break;
                // When the active-principle description contains "/", the result is "ASSOCIAZIONI
                // CON " plus the lowercased text before the first slash, so "AMLODIPINA/VALSARTAN"
                // gives "ASSOCIAZIONI CON amlodipina". Otherwise the description comes back with
                // one leading space, so "METFORMINA" gives " METFORMINA".
                case DettaglioFarmaco.herr: // competition class
                    if (farmaco.Principio_Attivo != null)
                    {
                        string pa = farmaco.Principio_Attivo.Descrizione;
                        if (!String.IsNullOrEmpty(pa))
                        {
                            if (pa.Contains("/"))
                                aitemp = "ASSOCIAZIONI CON " + pa.Substring(0, pa.IndexOf("/")).ToLower();
                            else
                            {
                                aitemp = " " + pa;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Every case that finds nothing leaves aitemp as the empty string, so the method
            // returns "" rather than null; only a price that fails to parse makes it throw.
            return aitemp;
        }

        /// <summary>
        /// Restituisce il transcode utilizzato dalla millewin
        /// </summary>
        /// <param name="mwPath">path dei file millewin</param>
        /// <returns>il transcode</returns>
        public static DataTable GetTranscode(string mwPath)
        {
            DataTable dt = null;

            try
            {
                // An empty or null folder falls back to the application's base directory, which is
                // what GetCodiceRegionaleCategoriaRischio relies on by passing "".
                if(string.IsNullOrEmpty(mwPath))
                {
                    mwPath = AppDomain.CurrentDomain.BaseDirectory;
                }

                string transcodePath = System.IO.Path.Combine(mwPath, "TRANSCOD.dbf");

                if(System.IO.File.Exists(transcodePath))
                {
                    // The whole DBF table is read into memory on each call; the second argument
                    // false is passed as given. A missing file and any exception both produce
                    // null, so callers must check for null before using the table.
                    dt = ParseDBF.ReadDBF(transcodePath, false);
                }
                else
                {
                    logger.Error("Transcode.dbf non trovato");
                    dt = null;
                }
            }
            catch(Exception ex)
            {
                logger.Error(ex);
            }

            return dt;
        }

        /// <summary>
        /// Restituisce il codice regionale della categoria di rischio
        /// </summary>
        /// <param name="v">il vaccino</param>
        /// <param name="transcode">il transcode opportuno</param>
        /// <returns>il codice della categoria di rischio</returns>
        public static string GetCodiceRegionaleCategoriaRischio(Beans.Vaccino v, string codiceRegione)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetCodiceRegionaleCategoriaRischio(Vaccino v, string codiceRegione)");

            string codiceRegionaleCategoriaRischio = "";

            try
            {
                // The transcode file is re-read on every call, and GetListaVaccinazioni calls this
                // once per vaccine, so a patient with ten vaccines causes ten file reads.
                DataTable transcode = MillepatPorting.GetTranscode("");
                // Without the table, a region code or the vaccine's own risk-category code, the
                // method returns "" without looking anything up. A null vaccine throws inside the
                // try and also ends as "".
                if((transcode != null) &&
                    !string.IsNullOrEmpty(codiceRegione) &&
                    !string.IsNullOrEmpty(v.CodiceCatRischio))
                {
                    // The table holds several code families told apart by TIPO_COD; the regional
                    // risk mapping uses RIS_VAC followed by the region code, so region code xx
                    // selects rows of type RIS_VACxx.
                    string decoder = "RIS_VAC" + codiceRegione;
                    string vaccinoCodiceCatRischio = v.CodiceCatRischio;
                    DataRow[] rows;

                    // The filter matches on both family and internal code; when several rows
                    // match, CODICE_ES of the first returned row is used, and with no match the
                    // result stays "".
                    rows = transcode.Select("TIPO_COD = '" + decoder + "' AND CODICE_MW = '" + vaccinoCodiceCatRischio + "'");

                    if((rows != null) && (rows.Length > 0))
                    {
                        codiceRegionaleCategoriaRischio = rows[0]["CODICE_ES"].ToString();
                    }

                    // The table is emptied before the method returns, so nothing from one lookup
                    // is carried into the next.
                    transcode.Clear();
                    transcode = null;
                }
            }
            catch(Exception ex)
            {
                logger.Error(ex);
            }

            return codiceRegionaleCategoriaRischio;
        }

        /// <summary>
        /// Recupera le accertamenti di un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="SoloOdierni">soloodierni</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista delle accertamenti</returns>
        public static List<Beans.Accertamento> GetAccertamentiPaziente(IIdMw codicePaziente, bool SoloOdierni, bool escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? filtro_data, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetAccertamentiPaziente(string codicePaziente, bool SoloOdierni, bool escludi_acc_figli, string codice_accertamento, DBConnectionParams _backEnd)");

            try
            {
                IAccertamentoPrescrAdapter<Accertamento> accAdapter = new AccertamentoPrescrAdapter(_backEnd);
                DateTime? giorni;
                List<string> lista_codici_accertamenti = null;
                bool soloDaStampare = false;

                giorni = null;
                // SoloOdierni sets the lower bound to exactly 24 hours before now with the time of
                // day kept, unlike the static GetTerapiePaziente, which rounds to midnight.
                if(SoloOdierni)
                {
                    giorni = DateTime.Now.AddDays(-1);
                }

                // A single requested code becomes a one-item filter list; an empty code leaves the
                // list null, so no code filter is applied.
                if (!string.IsNullOrEmpty(codice_accertamento))
                {
                    lista_codici_accertamenti = new List<string>();
                    lista_codici_accertamenti.Add(codice_accertamento);
                }

                // Any non-empty text in stampabili switches the print-only filter on; its actual
                // content is never read.
                if (!string.IsNullOrEmpty(stampabili))
                    soloDaStampare = true;

                List<Accertamento> accertamenti = accAdapter.GetAccertamenti(codicePaziente.IdStr, giorni, filtro_data, lista_codici_accertamenti, escludi_acc_figli, soloDaStampare, false);

                List<Accertamento> ap = new List<Accertamento>();

                if (accertamenti != null)
                {
                    foreach (var a in accertamenti)
                    {
                        // Request and execution dates are fetched per item from the adapter. Dates
                        // after 1900 are cut to midnight, so a request at 15:42 on a day becomes
                        // 00:00 of that day; dates in 1900 or earlier keep their stored value.
                        a.DataRichiesta = accAdapter.GetDataRichiesta(a);
                        if (a.DataRichiesta != null)
                        {
                            if(((DateTime)a.DataRichiesta).Year > 1900)
                            {
                                a.DataRichiesta = new DateTime(((DateTime)a.DataRichiesta).Year, ((DateTime)a.DataRichiesta).Month, ((DateTime)a.DataRichiesta).Day);
                            }
                        }
                        a.DataEsecuzione = accAdapter.GetDataEsecuzione(a);
                        if (a.DataEsecuzione != null)
                        {
                            if(((DateTime)a.DataEsecuzione).Year > 1900)
                            {
                                a.DataEsecuzione = new DateTime(((DateTime)a.DataEsecuzione).Year, ((DateTime)a.DataEsecuzione).Month, ((DateTime)a.DataEsecuzione).Day);
                            }
                        }
                        // The expense-origin value is replaced with what the adapter maps it to,
                        // turned into text and lowercased, so callers compare it in lowercase.
                        a.OrigineSpesa = accAdapter.GetOrigineSpesaIndotto(a.OrigineSpesa).ToString();
                        if (!string.IsNullOrEmpty(a.OrigineSpesa))
                            a.OrigineSpesa = a.OrigineSpesa.ToLower();
                        // Quantity is forced to 1 for every item whatever the adapter returned.
                        a.Quantita = 1;
                        ap.Add(a);
                    }
                }

                return ap;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                // Any failure, including a null patient id, is logged and turned into null instead
                // of an empty list.
                return null;
            }
        }

        /// <summary>
        /// Recupera la lista di allergie di un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="soloEvidenze">estrazione con soli record aventi evidenza</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista di allergie</returns>
        public static List<Allergia> GetListaAllergie(IIdMw codicePaziente, bool soloEvidenze, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaAllergie(string codicePaziente, bool soloEvidenze, DBConnectionParams _backEnd)");

            try
            {
                IAllergiaAdapter<Allergia> allergiaAdapter = new AllergiaAdapter(_backEnd);
                IIntolleranzaAdapter<Intolleranza> intolleranzaAdapter = new IntolleranzeAdapter(_backEnd);

                // Allergies are read with the last flag true and intolerances with it false. Each
                // intolerance is copied into a new Allergia built from its CodiceTipo and appended
                // after the allergies, so the list holds allergies first and converted
                // intolerances after them; fields not copied keep the Allergia defaults.
                List<Allergia> allergie = allergiaAdapter.GetAllergieByPatient(codicePaziente.IdStr, null, soloEvidenze, true);
                List<Intolleranza> intolleranze = intolleranzaAdapter.GetIntolleranzeByPatient(codicePaziente.IdStr, null, soloEvidenze, false);
                foreach(var intolleranza in intolleranze)
                {
                    Allergia allergia = new Allergia(intolleranza.CodiceTipo);
                    allergia.Id = intolleranza.Id;
                    allergia.DataInizio = intolleranza.DataInizio;
                    allergia.DataAggiornamento = intolleranza.DataAggiornamento;
                    allergia.IdPazienteMw = intolleranza.IdPazienteMw;
                    allergia.IdMedico = intolleranza.IdMedico;
                    allergia.Codice = intolleranza.Codice;
                    allergia.Descrizione = intolleranza.Descrizione;
                    allergia.CodiceAtc = intolleranza.CodiceAtc;
                    allergia.CodicePa = intolleranza.CodicePa;
                    allergia.Reazione = intolleranza.Reazione;
                    allergia.Rilevante = intolleranza.Rilevante;
                    allergie.Add(allergia);
                }

                return allergie;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera l'elenco delle rilevazioni di altezza di un paziente
        /// </summary>
        /// <param name="codicePaziente">il codice del paziente</param>
        /// <returns></returns>
        public static List<Altezza> GetListaRilevazioniAltezza(IIdMw codicePaziente, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaRilevazioniAltezza(string codicePaziente, DBConnectionParams _backEnd)");

            try
            {
                MisureAdapter mAdapter = new MisureAdapter(_backEnd);

                string idPaziente = codicePaziente.IdStr;
                // Heights come back with their execution dates cut to midnight when the year is
                // after 1900; earlier dates are left as stored.
                List<Altezza> misure = mAdapter.GetAltezzeByPatient(idPaziente, null, true);
                foreach (Altezza misura in misure)
                {
                    if (misura.DataEsecuzione != null)
                    {
                        if (((DateTime)misura.DataEsecuzione).Year > 1900)
                        {
                            misura.DataEsecuzione = new DateTime(((DateTime)misura.DataEsecuzione).Year, ((DateTime)misura.DataEsecuzione).Month, ((DateTime)misura.DataEsecuzione).Day);
                        }
                    }
                }
                return misure;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera la lista di esenzioni di un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista di esenzioni</returns>
        public static List<Beans.Esenzione> GetListaEsenzioni(IIdMw codicePaziente, string regione, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaEsenzioni(string codicePaziente, string regione, DBConnectionParams _backEnd)");

            try
            {
                IEsenzioniPrescrAdapter<Esenzione> mAdapter = new EsenzioniPrescrAdapter(_backEnd);

                // A regional exemption code is added only when a region is given. Otherwise
                // CodiceExterno keeps whatever the adapter set, and the internal Codice is left
                // unchanged either way.
                List<Esenzione> esenzioni = mAdapter.GetEsenzioniByPatient(codicePaziente.IdStr, null, true, false);
                foreach(var e in esenzioni)
                {
                    if (!string.IsNullOrEmpty(regione))
                    {
                        e.CodiceEsterno = DAO.Millewin.Millewin.codice_esenzione_millewin_to_regionale(e.Codice, regione, null);
                    }
                }

                return esenzioni;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera l'elenco delle rilevazioni di BMI di un paziente
        /// </summary>
        /// <param name="codicePaziente">il codice del paziente</param>
        /// <returns></returns>
        public static List<BMI> GetListaBMI(IIdMw codicePaziente, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaBMI(string codicePaziente, DBConnectionParams _backEnd)");

            try
            {
                MisureAdapter mAdapter = new MisureAdapter(_backEnd);

                string idPaziente = codicePaziente.IdStr;
                // Same shaping as the height list: BMI execution dates after 1900 lose their time
                // of day, and any exception turns into a null result.
                List<BMI> misure = mAdapter.GetBmiByPatient(idPaziente, null, true);
                foreach (BMI misura in misure)
                {
                    if (misura.DataEsecuzione != null)
                    {
                        if (((DateTime)misura.DataEsecuzione).Year > 1900)
                        {
                            misura.DataEsecuzione = new DateTime(((DateTime)misura.DataEsecuzione).Year, ((DateTime)misura.DataEsecuzione).Month, ((DateTime)misura.DataEsecuzione).Day);
                        }
                    }
                }

                return misure;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera l'elenco delle rilevazioni di glicemie di un paziente
        /// </summary>
        /// <param name="codicePaziente">il codice del paziente</param>
        /// <returns></returns>
        public static List<Glicemia> GetListaRilevamentiGlicemia(IIdMw codicePaziente, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaRilevamentiGlicemia(string codicePaziente, DBConnectionParams _backEnd)");

            try
            {
                MisureAdapter mAdapter = new MisureAdapter(_backEnd);

                string idPaziente = codicePaziente.IdStr;
                // Glucose readings follow the same rule: time of day is dropped only for dates
                // after 1900.
                List<Glicemia> misure = mAdapter.GetGlicemieByPatient(idPaziente, null, true);
                foreach (Glicemia misura in misure)
                {
                    if (misura.DataEsecuzione != null)
                    {
                        if (((DateTime)misura.DataEsecuzione).Year > 1900)
                        {
                            misura.DataEsecuzione = new DateTime(((DateTime)misura.DataEsecuzione).Year,
                                ((DateTime)misura.DataEsecuzione).Month, ((DateTime)misura.DataEsecuzione).Day);
                        }
                    }
                }

                return misure;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera la lista di pazienti che soddisfano i criteri impostati
        /// </summary>
        /// <param name="cognome">il cognome, verra ricercato come startswith cognome%</param>
        /// <param name="nome">il nome, se != null verra ricercato come startswith nome%</param>
        /// <param name="includiRevocati">includi i revocati</param>
        /// <param name="maxRows">massimo numero di record restituiti, 0 = nessun limite</param>
        /// <param name="_backEnd">la stringa di connessione a BasePat</param>
        /// <returns>la lista dei pazienti</returns>
        public static List<Paziente> GetListaPazienti(string cognome, string nome, bool includiRevocati, bool includiDeceduti, int maxRows, string titolare, bool leggiContatti, DBConnectionParams _backEnd)
        {
            IPatientAdapter<IPaziente> adapter = new PazienteAdapter(_backEnd);
            List<Paziente> pazienti = new List<Paziente>();
            // A maxRows of 0, documented as no limit, is sent to the adapter as -1; other values,
            // negatives included, pass through unchanged.
            if(maxRows == 0)
                maxRows = -1;

            // The include flags are inverted into the adapter's exclude flags, so includiRevocati
            // = false asks the search to exclude revoked patients. Each result is cast to
            // Paziente, and any other IPaziente type throws, since this method has no catch.
            var p = adapter.SearchPatient(nome, cognome, maxRows, !includiRevocati, !includiDeceduti, titolare);
            foreach(var k in p)
            {
                pazienti.Add((Paziente)k);
            }

            return pazienti;
        }

        /// <summary>
        /// Recupera la lista di nosologici che iniziano con la stringa di filtro
        /// </summary>
        /// <param name="filtro">stringa di filtro</param>
        /// <returns>la lista dei nosologici</returns>
        public static List<Nosologico> GetNosologici(string filtro, DBConnectionParams backend)
        {
            IProblemaAdapter<ProblemaBase> adapter = new ProblemaBaseAdapter(backend);
            // The problem-name search results are reduced to code and description, with the ICD9
            // code becoming Codice; the two boolean arguments are passed as given.
            List<ProblemaBase> problemiBase = adapter.GetProblemByName(filtro, false, true);
            List<Nosologico> nosologici = new List<Nosologico>();
            foreach(var p in problemiBase)
            {
                Nosologico n = new Nosologico() { Codice = p.Icd9, Descrizione = p.Descrizione };
                nosologici.Add(n);
            }

            return nosologici;
        }

        /// <summary>
        /// Recupera il nominativo di un paziente
        /// </summary>
        /// <param name="IdUtente">id dell'utente</param>
        /// <param name="codiceFiscale">codice fiscale</param>
        /// <param name="_backEnd">stringa di connessione</param>
        /// <returns>il nominativo</returns>
        public static string GetNominativoPazienteByCodiceFiscale(IIdMw idUtente, string codiceFiscale, DBConnectionParams backEnd)
        {
            IPatientAdapter<IPaziente> patAdapter = new PazienteAdapter(backEnd);
            // The patient is looked up within the scope of the given user id. No match, or no
            // surname, gives an empty string.
            IPaziente paziente = patAdapter.GetPatientFromCF(idUtente.IdStr, codiceFiscale);
            string nominativo = string.Empty;
            if(paziente != null)
            {
                if(!string.IsNullOrEmpty(paziente.Cognome))
                {
                    nominativo += paziente.Cognome;
                }

                // The first name is appended only after a surname, separated by "|", giving
                // "COGNOME|NOME"; a patient with only a first name yields "".
                if(!string.IsNullOrEmpty(nominativo) && !string.IsNullOrEmpty(paziente.Nome))
                {
                    nominativo += "|" + paziente.Nome;
                }
            }

            return nominativo;
        }

        /// <summary>
        /// Recupera l'idesa di un paziente fromm il codice fiscale
        /// </summary>
        /// <param name="IdUtente">id dell'utente</param>
        /// <param name="codiceFiscale">codice fiscale</param>
        /// <param name="_backEnd">stringa di connessione</param>
        /// <returns>l'idesa</returns>
        public static string GetIdPazienteByCodiceFiscale(IIdMw idUtente, string codiceFiscale, DBConnectionParams backEnd)
        {
            IPatientAdapter<IPaziente> patAdapter = new PazienteAdapter(backEnd);
            IPaziente paziente = patAdapter.GetPatientFromCF(idUtente.IdStr, codiceFiscale);
            string idEsa = string.Empty;
            if(paziente != null)
            {
                // Returns the IdEsa form of the patient id, or "" when no patient has that fiscal
                // code for this user.
                idEsa = paziente.IdMw.IdEsa;
            }

            return idEsa;
        }


        /// <summary>
        /// Recupera il paziente dato il suo id milleiat
        /// </summary>
        /// <param name="idPaziente">idpaziente</param>
        /// <param name="_backEnd">connessione</param>
        /// <returns>il paziente</returns>
        public static Paziente GetPaziente(IIdMw idPaziente, DBConnectionParams _backEnd)
        {
            IPatientAdapter<IPaziente> patAdapter = new PazienteAdapter(_backEnd);
            // The cast of a null result is null, so an unknown id gives null rather than an
            // exception here.
            return (Paziente)patAdapter.GetPatientFromId(idPaziente.IdStr);
        }

        /// <summary>
        /// Recupera la lista di nosologici di un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista di nosologici</returns>
        public static List<Nosologico> GetProblemiPaziente(IIdMw codicePaziente, DBConnectionParams _backEnd)
        {
            try
            {
                IProblemaPrescrAdapter<Problema> aa = new ProblemaPrescrAdapter(_backEnd);

                // Problems are read with the filter flags shown and reduced to ICD9 code and
                // description; a failure gives null.
                List<Problema> problemiAperti = aa.GetProblemiByPatient(false, codicePaziente.IdStr, null, false, true, false, true);
                List<Nosologico> lista = new List<Nosologico>();
                foreach (var p in problemiAperti)
                {
                    Nosologico aux = new Nosologico();
                    aux.Codice = p.Icd9;
                    aux.Descrizione = p.Descrizione;
                    lista.Add(aux);
                }

                return lista;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera il professionista
        /// </summary>
        /// <param name="_backEnd"></param>
        /// <returns></returns>
        public static User GetProfessionista(Beans.IdMwUser id, DBConnectionParams backEnd)
        {
            try
            {
                IUserAdapter<IUser> userAdapter = new UserAdapter(backEnd);
                // A user id that matches nothing leaves u null, so the next statement throws, and
                // the catch logs and rethrows it.
                User u = (User)userAdapter.GetUserFromId(id.IdStr);
                // Credentials are blanked so the returned bean carries no username or password
                // back to callers such as Connetti.
                u.Username = string.Empty;
                u.Password = string.Empty;
                if (!string.IsNullOrEmpty(u.Nome))
                {
                    // The name is lowered and then title-cased in the current culture, so "DE
                    // LUCA" becomes "De Luca".
                    u.Nome = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(u.Nome.ToLower());
                }

                List<IUser> al = userAdapter.GetTitolariACuiSonoAssociato(id.IdStr);
                List<string> associati = new List<string>();
                foreach (var ass in al)
                {
                    // Only TUTOR entries other than the user itself contribute their fiscal codes;
                    // other user types in the list are ignored.
                    if (ass.IdMw.IdStr != id.IdStr && ass.Tipo == TipoUtente.TUTOR)
                    {
                        associati.Add(ass.CodiceFiscale);
                    }
                }

                u.TitolariAssociati = associati;

                // Only SSN_TITOLARE and SSN_SOSTITUTO contracts get the health-structure code from
                // the user's options; every other contract gets "".
                if (u.Contratto.Equals(TipoContratto.SSN_TITOLARE) || u.Contratto.Equals(TipoContratto.SSN_SOSTITUTO))
                {
                    var strutturaSanitaria = get_opzione(TipoOpzione.opzioni, id.IdStr, "cod_struttura_sanitaria", backEnd);
                    u.CodiceStrutturaSanitaria = strutturaSanitaria;
                }
                else
                {
                    u.CodiceStrutturaSanitaria = string.Empty;
                }

                Timbro timbro = new Timbro();

                // Each stamp line is a separate get_opzione call and so a separate database query;
                // a missing line comes back as "".
                timbro.Riga1 = get_opzione(TipoOpzione.opzioni, id.IdStr, "timbro_riga1", backEnd);
                timbro.Riga2 = get_opzione(TipoOpzione.opzioni, id.IdStr, "timbro_riga2", backEnd);
                timbro.Riga3 = get_opzione(TipoOpzione.opzioni, id.IdStr, "timbro_riga3", backEnd);
                timbro.Riga4 = get_opzione(TipoOpzione.opzioni, id.IdStr, "timbro_riga4", backEnd);
                timbro.Riga5 = get_opzione(TipoOpzione.opzioni, id.IdStr, "timbro_riga5", backEnd);
                timbro.Riga6 = get_opzione(TipoOpzione.opzioni, id.IdStr, "timbro_riga6", backEnd);

                u.TimbroRicetta = timbro;

                // Defaults to true for every user type; only ADMIN users can turn it off, by
                // having the no_credenziali option set to exactly "1".
                u.IsSostitutoCensitoAsl = true;

                if (u.Tipo == TipoUtente.ADMIN)
                {
                    u.IsSostitutoCensitoAsl = !(get_opzione(TipoOpzione.opzioni, id.IdStr, "no_credenziali", backEnd) == "1");
                }

                return u;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                // Unlike the list getters, this method rethrows after logging, so Connetti and
                // other callers see the original exception.
                throw;
            }
        } 
    
        /// <summary>
        /// Recupera la lista di problemi di un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="SoloAperti">recupera solo i problemi aperti</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista di problemi</returns>
        public static List<Problema> GetListaProblemi(IIdMw codicePaziente, bool soloEvidenze, bool soloAttivi, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaProblemiAperti(string codicePaziente, DBConnectionParams _backEnd)");

            try
            {
                IProblemaPrescrAdapter<Problema> aaa = new ProblemaPrescrAdapter(_backEnd);

                // The problem's internal id is copied into Id for every item, overwriting whatever
                // the adapter placed there.
                List<Problema> problemiAperti = aaa.GetProblemiByPatient(false, codicePaziente.IdStr, null, soloEvidenze, soloAttivi, true, true);
                foreach(var p in problemiAperti)
                {
                    p.Id = p.IdProblemaMw;
                }

                return problemiAperti;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera l'elenco delle rilevazioni di pressioni di un paziente
        /// </summary>
        /// <param name="codicePaziente">il codice del paziente</param>
        /// <returns></returns>
        public static List<MisurePressione> GetListaRilevamentiPressione(IIdMw codicePaziente, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaRilevamentiPressione(string codicePaziente, DBConnectionParams _backEnd)");

            try
            {
                IPressioneAdapter<MisurePressione> mAdapter = new PressioneAdapter(_backEnd);

                string idPaziente = codicePaziente.IdStr;
                // Blood-pressure readings are shaped like the other measurement lists: dates after
                // 1900 are cut to midnight.
                List<MisurePressione> misure = mAdapter.GetPressioneByPatient(idPaziente, null, true);
                foreach(MisurePressione misura in misure)
                {
                    if(misura.DataEsecuzione != null)
                    {
                        if(((DateTime)misura.DataEsecuzione).Year > 1900)
                        {
                            misura.DataEsecuzione = new DateTime(((DateTime)misura.DataEsecuzione).Year,
                                ((DateTime)misura.DataEsecuzione).Month, ((DateTime)misura.DataEsecuzione).Day);
                        }
                    }
                }

                return misure;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera l'elenco delle misure del peso di un paziente
        /// </summary>
        /// <param name="codicePaziente">il codice del paziente</param>
        /// <returns></returns>
        public static List<Peso> GetListaRilevazioniPeso(IIdMw codicePaziente, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaRilevazioniPeso(string codicePaziente, DBConnectionParams _backEnd)");

            try
            {
                MisureAdapter mAdapter = new MisureAdapter(_backEnd);

                string idPaziente = codicePaziente.IdStr;
                // Weight readings get the same time-of-day removal for dates after 1900; failure
                // gives null.
                List<Peso> misure = mAdapter.GetMisurePesoByPatient(idPaziente, null, true);
                foreach (Peso misura in misure)
                {
                    if (misura.DataEsecuzione != null)
                    {
                        if (((DateTime)misura.DataEsecuzione).Year > 1900)
                        {
                            misura.DataEsecuzione = new DateTime(((DateTime)misura.DataEsecuzione).Year, ((DateTime)misura.DataEsecuzione).Month, ((DateTime)misura.DataEsecuzione).Day);
                        }
                    }
                }
                return misure;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera le terapie di un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="SoloContinuativi">recupera solo le terapie continuative</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista delle terapie</returns>
        public List<Terapia> GetTerapiePaziente(string codicePaziente, bool SoloContinuativi, DBConnectionParams _backEnd, IIdMw user)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaRilevamentiPressione(string codicePaziente, DBConnectionParams _backEnd)");

            try
            {
                ITerapiaAdapter<Terapia> terapiaAdapter = new TerapiaAdapter(_backEnd);
                List<Terapia> terapie = new List<Terapia>();

                // This instance overload takes the patient id as a plain string. Each therapy
                // triggers a full drug lookup through get_dettaglio_farmaco, so the cost grows
                // with the number of therapies.
                List<Terapia> aa = terapiaAdapter.GetTerapieByPatient(codicePaziente, null, null, SoloContinuativi, true);
                foreach (var terapia in aa)
                {
                    // RegistroAsl is true only when the register detail for the therapy's minsan,
                    // evaluated for this user, is exactly "1"; a null user throws here and the
                    // method returns null.
                    terapia.RegistroAsl = (get_dettaglio_farmaco(DettaglioFarmaco.fff, terapia.CodiceMinsan, user.IdStr, _backEnd) == "1") ? true : false;
                    if (!string.IsNullOrEmpty(terapia.Prezzo))
                    {
                        // Decimal commas become dots, so "12,50" is returned as "12.50", whatever
                        // the culture.
                        terapia.Prezzo = terapia.Prezzo.Replace(",", ".");
                    }
                    if (terapia.DataPrecrizione != null)
                    {
                        // The prescription date loses its time of day with no year check, unlike
                        // the measurement lists.
                        terapia.DataPrecrizione = new DateTime(((DateTime)terapia.DataPrecrizione).Year, ((DateTime)terapia.DataPrecrizione).Month, ((DateTime)terapia.DataPrecrizione).Day);
                    }

                    terapie.Add(terapia);
                }
                return terapie;
            }
            catch (Exception ex)
            {
                // The instance itself is logged as the message, with the exception attached.
                logger.Error(this, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera le terapie di un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="SoloContinuativi">recupera solo le terapie continuative</param>
        /// <param name="SoloOdierni">solo odierne</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista delle terapie</returns>
        public static List<Terapia> GetTerapiePaziente(IIdMw codicePaziente, bool SoloContinuativi, bool SoloOdierni, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetTerapiePaziente(string codicePaziente, bool SoloContinuativi, bool SoloOdierni, DBConnectionParams _backEnd)");

            try
            {
                ITerapiaAdapter<Terapia> terapiaAdapter = new TerapiaAdapter(_backEnd);

                DateTime? date;
                date = null;

                if(SoloOdierni)
                {
                    // With SoloOdierni the lower bound is yesterday at midnight: a call at 10:00
                    // on a given day asks for therapies from 00:00 of the previous day.
                    date = DateTime.Now.AddDays(-1);
                    date = new DateTime(((DateTime)date).Year, ((DateTime)date).Month, ((DateTime)date).Day);
                }

                // No loop or reshaping here: the adapter's list, or null on failure, is returned
                // as it is.
                return terapiaAdapter.GetTerapieByPatient(codicePaziente.IdStr, date, null, SoloContinuativi, true);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera la lista di PPIP di esecutori associati all'utente admin
        /// </summary>
        /// <param name="DataDa">data da</param>
        /// <param name="DataA">data a</param>
        /// <param name="extract_opt">filtroo da non applicare visto che l'utente è amministratore</param>
        /// <param name="domiciliari">true se si vogliono estrarre le prestazioni domiciliari, false in caso contrario</param>
        /// <returns></returns>
        public static List<PPIP> GetListaPPIP(DateTime DataDa, DateTime DataA, IIdMw UserIdMw, int extract_opt, bool domiciliari, DBConnectionParams _backEnd)
        {
            List<PPIP> lista = new List<PPIP>();
            // The home-care mode asks the overload below only for the nine listed service codes,
            // with type "P"; the other mode asks for everything and drops those same codes, so the
            // two modes return disjoint sets of codes.
            if(domiciliari)
            {
                List<string> filtro = new List<string>();
                filtro.Add("0000024");
                filtro.Add("0000197");
                filtro.Add("0000198");
                filtro.Add("0000199");
                filtro.Add("0000201");
                filtro.Add("0000195");
                filtro.Add("0000196");
                filtro.Add("0000023");
                filtro.Add("0000200");

                // The window is widened by one minute before the start and one day after the end,
                // so an end date of a day at 00:00 still includes services dated during that day.
                // That overload returns null on failure, and this method has no try, so a null
                // surfaces here as an exception.
                List<PPIP> zz = MillepatPorting.GetListaPPIPbyEsecutore(DataDa.AddMinutes(-1), DataA.AddDays(1), UserIdMw, extract_opt, filtro, "P", _backEnd);
                if(lista == null)
                {
                    lista = new List<PPIP>();
                }
                foreach(PPIP p in zz)
                {
                    // Each result is copied into a new PPIP: the record Id is hex-encoded into
                    // IdPrestazioneOvisita, which DisattivaPPIP decodes again, and the original
                    // service code moves to Codice.
                    PPIP v = new PPIP();
                    v.IdPaziente = p.IdPaziente;
                    v.IdPrestazioneOvisita = p.Id.StringToHex();
                    v.DataEffettuazione = p.DataEffettuazione;
                    v.Nota = p.Nota;
                    v.Tipologia = Tipologia.PPIP;
                    // Codes map to categories: 0000195 to PNLS, 0000196 to PNRR, 0000023 and
                    // 0000200 to PAI, and everything else to PPIP.
                    switch(p.IdPrestazioneOvisita)
                    {
                        case "0000024":
                        case "0000197":
                        case "0000198":
                        case "0000199":
                        case "0000201":
                            v.Tipologia = Tipologia.PPIP;
                            break;
                        case "0000195":
                            v.Tipologia = Tipologia.PNLS;
                            break;
                        case "0000196":
                            v.Tipologia = Tipologia.PNRR;
                            break;
                        case "0000023":
                        case "0000200":
                            v.Tipologia = Tipologia.PAI;
                            break;
                        default:
                            v.Tipologia = Tipologia.PPIP;
                            break;
                    }
                    v.Stato = p.Stato;
                    v.NomePrestazione = p.Descrizione;
                    v.Codice = p.IdPrestazioneOvisita;
                    lista.Add(v);
                }
            }
            else
            {
                // This branch sends no code filter and no type, so the executor and extract_opt
                // filters of the overload are the only ones applied.
                foreach(PPIP p in MillepatPorting.GetListaPPIPbyEsecutore(DataDa.AddMinutes(-1), DataA.AddDays(1), UserIdMw, extract_opt, null, null, _backEnd))
                {
                    if(lista == null)
                    {
                        lista = new List<PPIP>();
                    }

                    // The nine home-care codes are skipped here, so the category switch below can
                    // only reach its default and every item in this mode is PPIP.
                    switch(p.IdPrestazioneOvisita)
                    {
                        case "0000024":
                        case "0000197":
                        case "0000198":
                        case "0000199":
                        case "0000201":
                        case "0000195":
                        case "0000196":
                        case "0000023":
                        case "0000200":
                            continue;
                    }
                    PPIP v = new PPIP();
                    v.IdPaziente = p.IdPaziente;
                    v.IdPrestazioneOvisita = p.Id.StringToHex();
                    v.DataEffettuazione = p.DataEffettuazione;
                    v.Nota = p.Nota;
                    v.Tipologia = Tipologia.PPIP;
                    switch(p.IdPrestazioneOvisita)
                    {
                        case "0000024":
                        case "0000197":
                        case "0000198":
                        case "0000199":
                        case "0000201":
                            v.Tipologia = Tipologia.PPIP;
                            break;
                        case "0000195":
                            v.Tipologia = Tipologia.PNLS;
                            break;
                        case "0000196":
                            v.Tipologia = Tipologia.PNRR;
                            break;
                        case "0000023":
                        case "0000200":
                            v.Tipologia = Tipologia.PAI;
                            break;
                        default:
                            v.Tipologia = Tipologia.PPIP;
                            break;
                    }
                    v.Stato = p.Stato;
                    v.NomePrestazione = p.Descrizione;
                    v.Codice = p.IdPrestazioneOvisita;
                    lista.Add(v);
                }
            }
            return lista;
        }

        /// <summary>
        /// Controlla se è esisteuna ppip attiva per la chiave dietetica correnete.
        /// Se esiste la chiude.
        /// </summary>
        /// <param name="idPaziente">idpaziente/param>
        /// <param name="IdIprestazione">id pprestazione paziente</param>
        public static void DisattivaPPIP(IIdMw idPaziente, string IdIprestazione, string commento, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.DisattivaPPIP");

            try
            {
                IPpipPrescrAdapter<PPIP> pPrescrizioneAdapter = new PpipPrescrAdapter(_backEnd);

                // The id arrives hex-encoded, as produced by the list methods, and is decoded back
                // to the stored id before the lookup.
                string id = IdIprestazione.HexToString();
                PPIP ppip = pPrescrizioneAdapter.GetPpipByID(idPaziente, id);
                // The comment text becomes the service's Stato, which is what the extract_opt
                // filters test for emptiness and for "OK" or "KO", so after this call the service
                // counts as having a state.
                ppip.Stato = commento;
                List<PPIP> appip = new List<PPIP>();
                appip.Add(ppip);
                // The single updated record is written back through Insert with the second
                // argument false. Any failure, including an unknown id that leaves ppip null, is
                // only logged, so the caller gets no signal either way.
                pPrescrizioneAdapter.Insert(appip, false);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Recupera la lista di PPIP di esecutori associati all'utente admin
        /// </summary>
        /// <param name="DataDa">data da</param>
        /// <param name="DataA">data a</param>
        /// <param name="extract_opt">filtroo da non applicare visto che l'utente è amministratore</param>
        /// <param name="filtro">codici delle prestazioni da estrarre</param>
        /// <returns></returns>
        public static List<Visita> GetListaPPIPAdiADpAttive(DateTime DataDa, DateTime DataA, IIdMw UserIdMw, int extract_opt, DBConnectionParams _backEnd, List<string> filtro)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaPPIPAdiADpAttive");

            List<Visita> vi = new List<Visita>();

            try
            {
                // Same widened window and type "P" as the home-care branch of GetListaPPIP, but
                // the code filter comes from the caller and the results become Visita objects.
                List<PPIP> zz = MillepatPorting.GetListaPPIPbyEsecutore(DataDa.AddMinutes(-1), DataA.AddDays(1), UserIdMw, extract_opt, filtro, "P", _backEnd);
                foreach (PPIP p in zz)
                {
                    Visita v = new Visita();
                    v.IdPaziente = p.IdPaziente;
                    v.IdPrestazioneOvisita = p.Id.StringToHex();
                    v.DataEffettuazione = p.DataEffettuazione;

                    v.Tipologia = Tipologia.PPIP;
                    switch (p.IdPrestazioneOvisita)
                    {
                        case "0000024":
                        case "0000197":
                        case "0000198":
                        case "0000199":
                        case "0000201":
                            v.Tipologia = Tipologia.PPIP;
                            break;
                        case "0000195":
                            v.Tipologia = Tipologia.PNLS;
                            break;
                        case "0000196":
                            v.Tipologia = Tipologia.PNRR;
                            break;
                        case "0000023":
                        case "0000200":
                            v.Tipologia = Tipologia.PAI;
                            break;
                        default:
                            v.Tipologia = Tipologia.PPIP;
                            break;
                    }

                    // The service state is carried in the visit's Nota field, since Visita gets no
                    // Stato here. On failure the method returns the items collected so far,
                    // possibly an empty list, rather than null.
                    v.Nota = p.Stato;
                    v.NomePrestazione = p.Descrizione;
                    vi.Add(v);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return vi;
        }

        /// <summary>
        /// Recupera la lista di vaccinazioni per un paziente
        /// </summary>
        /// <param name="codicePaziente">codice paziente</param>
        /// <param name="Eseguite">trasferire le vaccinazioni eseguite o quelle da eseguire</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista delle vaccinazioni</returns>
        public static List<Vaccino> GetListaVaccinazioni(IIdMw codicePaziente, bool Eseguite, DBConnectionParams _backEnd, string codiceRegione)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaVaccinazioni(String codicePaziente, bool Eseguite, DBConnectionParams _backEnd, string codiceRegione)");

            try
            {
                IVaccinoAdapter<Vaccino> vacAdapter = new VaccinoAdapter(_backEnd);
                // The initial Tutti is always overwritten: executed vaccines ask for
                // Eseguiti_Vuoti and the rest for Rimanenti.
                TipoEstrazioneVaccino tipo = TipoEstrazioneVaccino.Tutti;
                if (Eseguite)
                {
                    tipo = TipoEstrazioneVaccino.Eseguiti_Vuoti;
                }
                else
                {
                    tipo = TipoEstrazioneVaccino.Rimanenti;
                }

                List<Vaccino> a = vacAdapter.GetVaccinoByPatient(codicePaziente.IdStr, null, tipo);
                foreach (Vaccino b in a)
                {
                    // The vaccine code is replaced with the ATC code the adapter derives for that
                    // vaccine.
                    b.CodiceVaccino = vacAdapter.GetAtc(b);

                    // The internal risk-category code is overwritten by its regional translation,
                    // or by "" when no region or no mapping exists, so the internal code is no
                    // longer on the returned objects.
                    b.CodiceCatRischio = GetCodiceRegionaleCategoriaRischio(b, codiceRegione);
                }

                return a;

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera la lista di PPIP di esecutori associati all'utente admin
        /// </summary>
        /// <param name="DataDa">data da</param>
        /// <param name="DataA">data a</param>
        /// <param name="extract_opt">filtroo da non applicare visto che l'utente è amministratore</param>
        /// <param name="tipoPPIP">tipo di PPIP</param>
        /// <returns></returns>
        public static List<PPIP> GetListaPPIPbyEsecutore(DateTime DataDa, DateTime DataA, IIdMw UserIdMw, int extract_opt, string tipoPPIP, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaPPIPbyEsecutore(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw, int extract_opt, bool domiciliari)");

            try
            {
                // Delegates to the seven-argument overload with no code filter and keeps only
                // items whose Esecutore equals the user's id. A null from that overload makes the
                // foreach throw, which is caught and returned as null.
                List<PPIP> tt = MillepatPorting.GetListaPPIPbyEsecutore(DataDa, DataA, UserIdMw, extract_opt, null, tipoPPIP, _backEnd);
                List<PPIP> p = new List<PPIP>();
                foreach(PPIP pp in tt)
                {
                    if(pp.Esecutore == UserIdMw.IdStr)
                        p.Add(pp);
                }

                return p;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera la lista di PPIP di esecutori associati all'utente admin
        /// </summary>
        /// <param name="DataDa">data da</param>
        /// <param name="DataA">data a</param>
        /// <param name="extract_opt">filtroo da non applicare visto che l'utente è amministratore</param>
        /// <param name="filtro">codici delle prestazioni da estrarre</param>
        /// <param name="tipoPPIP">tipo di PPIP</param>
        /// <returns></returns>
        public static List<PPIP> GetListaPPIPbyTitolare(DateTime DataDa, DateTime DataA, IIdMw UserIdMw, int extract_opt, List<string> filtro, string tipoPPIP, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaPPIPbyTitolare(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw, int extract_opt, bool domiciliari)");

            try
            {
                IPpipPrescrAdapter<PPIP> ppipPrescrAdapter = new PpipPrescrAdapter(_backEnd);
                List<PPIP> pl = new List<PPIP>();
                // The user id is passed as the second GetPpip argument, so the query is scoped to
                // that user before the executor check below, which the executor overload does not
                // do.
                foreach(PPIP pi in ppipPrescrAdapter.GetPpip(null, UserIdMw.IdStr, null, new DateTime?(DataDa), new DateTime?(DataA), filtro, tipoPPIP))
                {
                    // extract_opt selects by state: 0 keeps services without a Stato, 1 those with
                    // one, 2 those whose Stato lacks "KO", 3 those whose Stato lacks "OK". Any
                    // other value applies no state filter. For example, Stato "OK 12" is kept with
                    // 1 or 2 and skipped with 0 or 3.
                    if(extract_opt == 0)
                    {
                        if(!string.IsNullOrEmpty(pi.Stato))
                            continue;
                    }
                    else if(extract_opt == 1)
                    {
                        if(string.IsNullOrEmpty(pi.Stato))
                            continue;
                    }
                    else if(extract_opt == 2)
                    {
                        if(string.IsNullOrEmpty(pi.Stato))
                            continue;
                        if(pi.Stato.Contains("KO"))
                            continue;
                    }
                    else if(extract_opt == 3)
                    {
                        if(string.IsNullOrEmpty(pi.Stato))
                            continue;
                        if(pi.Stato.Contains("OK"))
                            continue;
                    }

                    // Only services executed by this same user survive, so a service scoped to the
                    // user but executed by someone else is dropped.
                    if(pi.Esecutore == UserIdMw.IdStr)
                        pl.Add(pi);
                }

                return pl;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera la lista di PPIP di esecutori associati all'utente admin
        /// </summary>
        /// <param name="DataDa">data da</param>
        /// <param name="DataA">data a</param>
        /// <param name="extract_opt">filtroo da non applicare visto che l'utente è amministratore</param>
        /// <param name="filtro">codici delle prestazioni da estrarre</param>
        /// <param name="tipoPPIP">tipo di PPIP</param>
        /// <returns></returns>
        public static List<PPIP> GetListaPPIPbyEsecutore(DateTime DataDa, DateTime DataA, IIdMw UserIdMw, int extract_opt, List<string> filtro, string tipoPPIP, DBConnectionParams _backEnd)
        {
            if(logger.IsDebugEnabled)
                logger.Debug("DAO.MillepatPorting.GetListaPPIPbyEsecutore(DateTime DataDa, DateTime DataA, IdMwUser UserIdMw, int extract_opt, bool domiciliari)");

            try
            {
                IPpipPrescrAdapter<PPIP> ppipPrescrAdapter = new PpipPrescrAdapter(_backEnd);
                List<PPIP> pl = new List<PPIP>();
                // Unlike the titolare variant, no user is passed to GetPpip, so every service in
                // the window is fetched and narrowed only by state and executor below.
                foreach(PPIP pi in ppipPrescrAdapter.GetPpip(null, null, null, new DateTime?(DataDa), new DateTime?(DataA), filtro, tipoPPIP))
                {
                    if(extract_opt == 0)
                    {
                        if(!string.IsNullOrEmpty(pi.Stato))
                            continue;
                    }
                    else if(extract_opt == 1)
                    {
                        if(string.IsNullOrEmpty(pi.Stato))
                            continue;
                    }
                    else if(extract_opt == 2)
                    {
                        if(string.IsNullOrEmpty(pi.Stato))
                            continue;

                        if(pi.Stato.Contains("KO"))
                            continue;
                    }
                    else if(extract_opt == 3)
                    {
                        // Same rule as option 3 in the titolare variant, written as one condition:
                        // skip services without a Stato or whose Stato contains "OK".
                        if(string.IsNullOrEmpty(pi.Stato) || pi.Stato.Contains("OK"))
                            continue;
                    }

                    // The executor match is an exact, case-sensitive string comparison with the
                    // user's IdStr.
                    if(pi.Esecutore == UserIdMw.IdStr)                    
                        pl.Add(pi);                    
                }

                return pl;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        public static List<SOVP> GetSOVP(IIdMw codicePaziente, string codiceProblema, DBConnectionParams _backEnd)
        {
            try
            {
                IDescrizioniAdapter<SOVP> aa = new DescrizioniAdpater(_backEnd);

                // Descriptions for the patient, optionally limited to one problem code, passed
                // through unchanged; failure gives null.
                return aa.GetDescrizioniByPatient(codicePaziente.IdStr, null, codiceProblema);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Recupera l'elenco dei comuni filtrati secondo il parametro passato
        /// </summary>
        /// <param name="nome">nome parziale del comune</param>
        /// <returns>la lista dei comuni</returns>
        public static List<Comune> GetComuni(string nome, DBConnectionParams backEnd)
        {
            // The adapter search runs with false as its second argument and is then narrowed here,
            // so the list's order is the adapter's.
            List<ICity> lista = ((IComuniAdapter<ICity>)new ComuniAdapter(backEnd)).GetComuniFromDescrizione(nome, false);
            List<Comune> comuni = new List<Comune>();
            foreach(ICity c in lista)
            {
                // il nome in maiuscolo inizia come chiave di ricerca in maiuscolo
                string nomeComune = c.Nome.ToUpperInvariant();
                string nomeFiltro = nome.ToUpperInvariant();

                // The prefix match is case-insensitive through invariant upper-casing, so "rom"
                // keeps "ROMA". ISTAT codes starting with "." are dropped. The as-cast adds null
                // for any ICity that is not a Comune, and a null search name throws, since there
                // is no catch.
                if(nomeComune.StartsWith(nomeFiltro) && !c.CodiceIstat.StartsWith("."))
                {
                    comuni.Add(c as Comune);
                }
            }

            return comuni;
        }

        /// <summary>
        /// Recupera la lista di utenti HD
        /// </summary>
        /// <returns>la lista degli utenti</returns>
        public static List<User> GetListaUtenti(DBConnectionParams backEnd)
        {
            IUserAdapter<IUser> userAdapter = new UserAdapter(backEnd);

            // Five separate queries, one per user type, whose results are concatenated in this
            // order; a user returned by more than one query appears more than once.
            List<IUser> professionisti = userAdapter.GetList(TipoUtente.PROFESSIONAL);
            List<IUser> assistenti = userAdapter.GetList(TipoUtente.ASSISTANT);
            List<IUser> admin = userAdapter.GetList(TipoUtente.ADMIN);
            List<IUser> tutor = userAdapter.GetList(TipoUtente.TUTOR);
            List<IUser> sostituti = userAdapter.GetList(TipoUtente.SUBSTITUTE);
            List<User> users = new List<User>();

            if (professionisti != null)
                foreach (IUser p in professionisti)
                {
                    users.Add((User)p);
                }

            if (assistenti != null)
                foreach (IUser p in assistenti)
                {
                    users.Add((User)p);
                }

            if (admin != null)
                foreach (IUser p in admin)
                {
                    users.Add((User)p);
                }

            if (tutor != null)
                foreach (IUser p in tutor)
                {
                    users.Add((User)p);
                }

            if (sostituti != null)
                foreach (IUser p in sostituti)
                {
                    // Substitutes are reclassified as ASSISTANT on the returned objects, so
                    // callers never see SUBSTITUTE in this list.
                    p.Tipo = TipoUtente.ASSISTANT;
                    users.Add((User)p);
                }

            return users;
        }

        /// <summary>
        /// Recupera la lista di visite del professionista nel periodo indicato
        /// </summary>
        /// <param name="userIdMw">id della tabella users</param>
        /// <param name="_backEnd">dati di connessione</param>
        /// <returns>la lista di visite</returns>
        public static List<Visita> GetListaVisite(IdMwUser userIdMw, DateTime dataDa, DateTime dataA, DBConnectionParams backEnd)
        {
            IVisitaAdapter<Visita> visAdapter = new VisitaAdapter(backEnd);
            
            List<Visita> listaVisite = null;

            // The user's id goes in the first argument with a date window. A null result throws at
            // the next statement because nothing here catches it.
            listaVisite = visAdapter.GetVisiteByPatient(userIdMw.IdStr, null, null, dataDa, dataA);
            // Visits of type "av" are removed before the mapping, so they never reach callers.
            listaVisite.RemoveAll(x => x.IdPrestazioneOvisita == "av");

            foreach (var l in listaVisite)
            {
                string tipo = l.IdPrestazioneOvisita;
                // Type codes map to categories: "ad" to ADO, "dd" to DOMI, and "td", "ai" or an
                // empty type to VISI; any other code keeps the Tipologia the adapter gave it.
                if ("ad".Equals(tipo))
                {
                    l.Tipologia = Tipologia.ADO;
                }

                if ("dd".Equals(tipo))
                {
                    l.Tipologia = Tipologia.DOMI;
                }

                if ("td".Equals(tipo))
                {
                    l.Tipologia = Tipologia.VISI;
                }

                if ("ai".Equals(tipo))
                {
                    l.Tipologia = Tipologia.VISI;
                }

                if (string.IsNullOrEmpty(tipo))
                {
                    l.Tipologia = Tipologia.VISI;
                }
            }

            return listaVisite;
        }

        public static string GetIdTitolareFromIdPaziente(IIdMw id, DBConnectionParams backEnd)
        {
            // An unknown patient, or one without a titolare, throws a NullReferenceException,
            // since nothing here checks the lookup.
            return GetPaziente(id, backEnd).IDTitolare.IdEsa;
        }

        public static WebProxy GetProxy(DBConnectionParams backEnd)
        {
            WebProxy proxy = null;

            // A proxy is built only when the option text is exactly "no"; any other value,
            // including "" when the option is missing, returns null. Each of these mil reads
            // repeats the registry and database lookup that maps the machine to a user, and
            // lowercases the key.
            if (get_opzione(TipoOpzione.mil, string.Empty, "OPZIONI\\proxydisabled", backEnd) == "no")
            {
                string proxyUrl = get_opzione(TipoOpzione.mil, string.Empty, "OPZIONI\\proxyserver", backEnd);
                string proxyPassword = get_opzione(TipoOpzione.mil, string.Empty, "OPZIONI\\proxypassword", backEnd);
                string proxyUsername = get_opzione(TipoOpzione.mil, string.Empty, "OPZIONI\\proxyusername", backEnd);
                // The second WebProxy argument true makes local addresses bypass the proxy.
                proxy = new WebProxy(proxyUrl, true);
                // Explicit credentials are set only when both username and password are present;
                // otherwise the proxy uses the default credentials of the process.
                if (!string.IsNullOrEmpty(proxyUsername) && !string.IsNullOrEmpty(proxyPassword))
                {
                    proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
            }

            return proxy;
        }
    }
}
