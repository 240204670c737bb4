/*
 * Static helpers for a desktop client that syncs a medical practice with a remote health record
 * service. They read configuration values with fixed defaults, build web proxies, and map a local
 * patient record into the PatientDto4 payload. They also create and rename the practice
 * organization, authenticate a user, and detect unchanged patient data. ManageOrganization stores
 * a new organization locally with the alias marker "|to_be_updated", and ManageOrganizationName
 * later looks for that marker to finish naming it. isThisPatientDataToBeSend and
 * StoreSendedPatientData share a key of user id, patient id and a type letter, so a send should be
 * followed by a store for the next check to see the data as unchanged.
 */
using DAO_BASE;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Claims;
using System.Windows.Forms;
using Beans;
using Utility;
using MilleBridge;
using DAO.Millewin;
using DAO;
using System.Collections;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Microsoft.Win32;
using MilleBridge.DBModel;
using Elvetia.Millewin.Contract;
using Newtonsoft.Json;
using MyHealthBook.Web.Api.Dto;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;

namespace HealthBook.Utility
{
    public static class GenericUtility
    {
        #region Frequenza controllo segretaria
        /// <summary>
        /// Returns the check interval in seconds from the regional property. An empty, "0" or
        /// non-numeric value gives the default 600, and "120" gives 120. The value "3000" is
        /// handled separately: it is cleared at nation level and the default 600 is returned
        /// instead.
        /// </summary>
        public static int GetIntervalloCheckPerSegretaria()
        {
            string sGiorni = "";
            sGiorni = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_intervallo_check_segretaria_secondi", null) as string;
            if (!String.IsNullOrEmpty(sGiorni) && !sGiorni.Equals("0") && global::Utility.GenericUtils.IsNumeric(sGiorni))
            {
                if (sGiorni.Equals("3000"))
                {
                    // The clear is written through setResourceForNation while the read above uses
                    // getResourceForRegion, so the two calls may target different scopes.
                    ManagerProxy.getInstance().PropertiesManager.setResourceForNation("mw_gate", "pridadex_intervallo_check_segretaria_secondi", string.Empty);
                    return 600;
                }
                else
                {
                    return Convert.ToInt32(sGiorni);
                }
            }
            return 600;
        }
        #endregion

        /// <summary>
        /// Builds a proxy only when the proxydisabled option equals exactly "no"; a missing or any
        /// other value returns null, so callers must accept a null proxy. The second argument of
        /// the WebProxy constructor bypasses the proxy for local addresses.
        /// </summary>
        public static WebProxy GetProxy(Elvetia.Millewin.Contract.IMillewin millewin)
        {
            WebProxy proxy = null;
            if (millewin.GetOpzione(TipoOpzione.LaboratorioImpegnativa, "OPZIONI\\proxydisabled") == "no")
            {
                string proxyServer = millewin.GetOpzione(TipoOpzione.LaboratorioImpegnativa, "OPZIONI\\proxyserver");
                string proxyPwd = millewin.GetOpzione(TipoOpzione.LaboratorioImpegnativa, "OPZIONI\\proxypassword");
                string proxyUsername = millewin.GetOpzione(TipoOpzione.LaboratorioImpegnativa, "OPZIONI\\proxyusername");

                proxy = new WebProxy(proxyServer, true);

                // Explicit credentials are used only when both username and password are set; if
                // either one is empty, the default credentials of the running Windows account are
                // sent instead.
                if (!String.IsNullOrEmpty(proxyUsername) && !String.IsNullOrEmpty(proxyPwd))
                {
                    proxy.Credentials = new NetworkCredential(proxyUsername, proxyPwd);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
            }
            return proxy;
        }

        /// <summary>
        /// Returns the configured file name for the doctor terms PDF, falling back to a fixed local
        /// name when the property is missing or empty.
        /// </summary>
        public static string GetPDFCondizioniMedico()
        {
            string pdfCondizioni = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_PDFCondizioni", null) as string;
            if (string.IsNullOrEmpty(pdfCondizioni))
            {
                pdfCondizioni = "condizioni_medico.pdf";
            }
            return pdfCondizioni;
        }

        /// <summary>
        /// Same fallback pattern as GetPDFCondizioniMedico, for the patient consent PDF.
        /// </summary>
        public static string GetPDFConsensoPaziente()
        {
            string pdfConsenso = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_PDFConsensoPaziente", null) as string;
            if (string.IsNullOrEmpty(pdfConsenso))
            {
                pdfConsenso = "consenso_paziente.pdf";
            }
            return pdfConsenso;
        }
        /// <summary>
        /// Finds the grid column bound to the given data property. When no column matches, it
        /// returns 0, which is indistinguishable from a real match on the first column.
        /// </summary>
        public static int GetColIndex(string dataPropertyName, DataGridViewColumnCollection columns)
        {
            int res = 0;
            foreach (DataGridViewColumn col in columns)
            {
                if (col.DataPropertyName == dataPropertyName)
                {
                    res = col.Index;
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// Reproduces a strict cast: null input returns null, a value of the right type is returned
        /// as T, and a non-null value of another type throws InvalidCastException instead of
        /// silently yielding null as "as" would.
        /// </summary>
        public static T DirectCast<T>(object o) where T : class
        {
            var t = o as T;

            if (t == null && o != null)
                throw new InvalidCastException();

            return t;
        }
        /// <summary>
        /// Case-insensitive substring match on every running process name, so "note" matches
        /// "notepad". An empty name matches any process, because Contains("") is always true.
        /// </summary>
        public static bool IsProcessRunning(string name)
        {
            foreach (System.Diagnostics.Process clsProcess in System.Diagnostics.Process.GetProcesses())
            {
                if (clsProcess.ProcessName.ToLower().Contains(name.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Turns the hex input back into a string and passes it as the second argument to clsRC4,
        /// then returns the result of EnDeCrypt.
        /// </summary>
        public static string Decrypt(string encryptedString)
        {
            string hexKey = encryptedString.HexToString();
            var rc4 = new clsRC4("", hexKey);
            return rc4.EnDeCrypt();
        }

        // Questo metodo si utilizza per settare il valore di un oggetto in un altro tramite solo il nome delle proprietà.
        public static Object setObjValue(Object obJSource, Object objDestination)
        {
            // Copies every readable source property onto the destination property with the same
            // name; the match is on name only. SetValue throws if the types are incompatible or
            // the destination property has no setter. The same destination object is returned.
            List<PropertyInfo> listaSource = new List<PropertyInfo>(obJSource.GetType().GetProperties());
            IList<PropertyInfo> props = new List<PropertyInfo>(objDestination.GetType().GetProperties());

            foreach (PropertyInfo prop in listaSource)
            {
                foreach(PropertyInfo prop2 in props)
                {
                    if (prop.Name.Equals(prop2.Name))
                    {
                        prop2.SetValue(objDestination, prop.GetValue(obJSource, null), null);
                    }
                }

            }
            return objDestination;
        }

        /// <summary>
        /// Extension check that is true when any permission has exactly this name; the comparison
        /// is ordinal and case-sensitive.
        /// </summary>
        public static bool PermessoConcesso(this List<Permesso> permessi, string nomePermesso)
        {
            return permessi.Find((p) => p.Nome == nomePermesso) != null;
        }

        /// <summary>
        /// Maps the local patient into the payload sent to the remote service, one list per
        /// clinical section; entries that cannot be parsed or lack key data are skipped rather than
        /// failing the whole patient. Any sex other than Maschio is sent as "F".
        /// </summary>
        public static MyHealthBook.Web.Api.Dto.PatientDto4 convertPatientToPridaDex(PazientePerRegistrazione paziente)
        {
            MyHealthBook.Web.Api.Dto.PatientDto4 patientDto4 = new MyHealthBook.Web.Api.Dto.PatientDto4();
            Beans.PazienteMW pazienteMW = paziente.Paziente;
            patientDto4.Cognome = pazienteMW.Cognome;
            patientDto4.Nome = pazienteMW.Nome;
            patientDto4.CodiceFiscale = pazienteMW.CodiceFiscale;
            if(pazienteMW.DataNascita != null)
            {
                patientDto4.Datanascita = Convert.ToDateTime(pazienteMW.DataNascita);
            }
            patientDto4.Sesso = pazienteMW.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.Maschio ? "M" : "F";
            patientDto4.AslAssistenza = pazienteMW.Assistenza.Codice;
            patientDto4.AslResidenza = pazienteMW.Appartenenza.Codice;
            patientDto4.Indirizzi = new List<MyHealthBook.Web.Api.Dto.Indirizzo>();
            // An address is added only when its town name is set. The residence uses its own Cap
            // and Provincia with marker "R", while the domicile takes Cap and Provincia from its
            // Comune with marker "D".
            if (!string.IsNullOrEmpty(pazienteMW.Residenza.Comune?.Nome))
            {
                patientDto4.Indirizzi.Add(new MyHealthBook.Web.Api.Dto.Indirizzo(pazienteMW.Residenza.Via, pazienteMW.Residenza.Numero,
                pazienteMW.Residenza.Comune.Nome, pazienteMW.Residenza.Cap, pazienteMW.Residenza.Provincia, "R", pazienteMW.Residenza.Comune.CodiceIstat));
            }
            if (!string.IsNullOrEmpty(pazienteMW.Domicilio.Comune?.Nome))
            {
                patientDto4.Indirizzi.Add(new MyHealthBook.Web.Api.Dto.Indirizzo(pazienteMW.Domicilio.Via, pazienteMW.Domicilio.Numero,
                pazienteMW.Domicilio.Comune.Nome, pazienteMW.Domicilio.Comune.Cap, pazienteMW.Domicilio.Comune.Provincia, "D", pazienteMW.Domicilio.Comune.CodiceIstat));
            }
            patientDto4.Telefono = pazienteMW.Telefono;
            patientDto4.Cellulare = pazienteMW.Cellulare;
            patientDto4.EMail = pazienteMW.Email;
            patientDto4.GruppoSanguigno = pazienteMW.GruppoSanguigno.Truncate(10);
            patientDto4.Urgenze = string.Empty;
            patientDto4.Permessi = paziente.Permessi;
            patientDto4.Allergie = new List<MyHealthBook.Web.Api.Dto.Allergia>();
            // A missing detection date becomes DateTime.MinValue. The allergy type is encoded as 0
            // for drug allergies and 1 for every other type.
            foreach (Beans.Allergia allergia in pazienteMW.Allergie)
            {
                DateTime dataRilievo = new DateTime();
                if (allergia.DataRilievo != null)
                {
                    dataRilievo = (DateTime)allergia.DataRilievo;
                }
                patientDto4.Allergie.Add(new MyHealthBook.Web.Api.Dto.Allergia(allergia.Id,
                    dataRilievo,
                    (allergia.Tipo == TipoAllergia.Farmaco ? 0 : 1),
                    allergia.Nome,
                    allergia.Reazione));
            }

            patientDto4.Problemi = new List<MyHealthBook.Web.Api.Dto.Problema>();
            // The start date is cut to the day, the state is always sent as 3, and certainty is 1
            // only for "S" and 2 for any other value, including null. Ids are hex-encoded through
            // StrToHexStr, like the ids in the sections below.
            foreach (Beans.Problema problema in pazienteMW.Problemi)
            {
                DateTime dataInizio = new DateTime();
                if (problema.DataInizio != null)
                {
                    dataInizio = (DateTime)problema.DataInizio;
                }
                int statoProblema = 3;//Attivo
                patientDto4.Problemi.Add(new MyHealthBook.Web.Api.Dto.Problema(problema.Id.StrToHexStr(), new DateTime(dataInizio.Year, dataInizio.Month, dataInizio.Day), problema.Icd9, problema.Descrizione, statoProblema, (problema.Certezza == "S"? 1 : 2)));
            }
            patientDto4.Esenzioni = new List<MyHealthBook.Web.Api.Dto.TipoEsenzione>();
            // Exemptions with neither an external nor an internal code are dropped; when both are
            // present, the external code wins.
            foreach (Esenzione esenzione in pazienteMW.Esenzioni)
            {
                if (string.IsNullOrEmpty(esenzione.CodiceEsterno) && string.IsNullOrEmpty(esenzione.Codice))
                {
                    continue;
                }
                patientDto4.Esenzioni.Add(new MyHealthBook.Web.Api.Dto.TipoEsenzione(
                    esenzione.Nome,
                    (string.IsNullOrEmpty(esenzione.CodiceEsterno) ? esenzione.Codice : esenzione.CodiceEsterno),
                    esenzione.Id.StrToHexStr(),
                    esenzione.DataScadenza
                    ));
            }
            patientDto4.Vaccinazioni = new List<MyHealthBook.Web.Api.Dto.Vaccinazione>();
            // Vaccines with no execution date and no expiry date are skipped. The rest are sent
            // only when they are not marked as booked-but-not-done and have a name, using the
            // execution date and falling back to the expiry date.
            foreach (Vaccino vaccino in pazienteMW.Vaccini)
            {
                DateTime dataEsecuzione = new DateTime();
                if (vaccino.DataEsecuzione == null && vaccino.DataScadenza == null)
                {
                    continue;
                }
                if (vaccino.Luogo != LuogoEsecuzioneVaccino.NonEsequitoGiàPrenotato && !string.IsNullOrEmpty(vaccino.Nome))
                {
                    dataEsecuzione = ((vaccino.DataEsecuzione != null ? vaccino.DataEsecuzione : vaccino.DataScadenza) ?? new DateTime());
                    patientDto4.Vaccinazioni.Add(new MyHealthBook.Web.Api.Dto.Vaccinazione(vaccino.Id.StrToHexStr(), dataEsecuzione, vaccino.Nome, vaccino.CodiceCatRischio, vaccino.Note, vaccino.DataScadenza));
                }
            }
            patientDto4.TerapieCroniche = new List<MyHealthBook.Web.Api.Dto.TerapiaCronica>();
            // Only therapies with a CodiceMinsan are sent; a null or empty ATC code is sent as an
            // empty string.
            foreach (Terapia terapia in pazienteMW.Terapie)
            {
                if (string.IsNullOrEmpty(terapia.CodiceMinsan))
                {
                    continue;
                }
                patientDto4.TerapieCroniche.Add(new MyHealthBook.Web.Api.Dto.TerapiaCronica(string.IsNullOrEmpty(terapia.CodiceAtc) ? string.Empty : terapia.CodiceAtc,
                    terapia.Quantita, terapia.CodiceMinsan, terapia.Nome, terapia.Posologia, terapia.Id.StrToHexStr(), string.Empty));
            }
            patientDto4.Misure = new MyHealthBook.Web.Api.Dto.MisuraDto();
            patientDto4.Misure.BMIS = new List<MyHealthBook.Web.Api.Dto.BMI>();
            // A BMI entry is sent only when a height and a weight recorded at the same
            // DataEsecuzione exist, and all three values parse. Find takes the first height and
            // weight with that timestamp.
            foreach (Beans.BMI indiceBMI in pazienteMW.RilevazioniBMI)
            {
                Beans.Altezza altezza = pazienteMW.RilevazioniAltezza.Find((Beans.Altezza item) => item.DataEsecuzione == indiceBMI.DataEsecuzione);
                Beans.Peso peso = pazienteMW.RilevazioniPeso.Find((Beans.Peso item) => item.DataEsecuzione == indiceBMI.DataEsecuzione);
                float numericBMI;
                float numericAltezza;
                float numericPeso;
                // The decimal separator is forced to "." so stored values such as "24.5" are read
                // with a dot rather than the Italian comma.
                NumberFormatInfo nfi = new CultureInfo("it-IT", true).NumberFormat;
                nfi.NumberDecimalSeparator = ".";
                if (altezza != null && peso != null &&
                    float.TryParse(indiceBMI.Valore, System.Globalization.NumberStyles.Number, nfi, out numericBMI) &&
                    float.TryParse(altezza.Valore, System.Globalization.NumberStyles.Number, nfi, out numericAltezza) &&
                    float.TryParse(peso.Valore, System.Globalization.NumberStyles.Number, nfi, out numericPeso))
                {
                    MyHealthBook.Web.Api.Dto.BMI bmiSingolo = new MyHealthBook.Web.Api.Dto.BMI();
                    DateTime dataEsecuzione = new DateTime();
                    if (indiceBMI.DataEsecuzione != null)
                    {
                        dataEsecuzione = (DateTime)indiceBMI.DataEsecuzione;
                    }
                    bmiSingolo.InitializeMeasure(dataEsecuzione, indiceBMI.Id.StrToHexStr(), string.Empty, string.Empty);
                    bmiSingolo.IndiceBMI = numericBMI;
                    bmiSingolo.Altezza = numericAltezza;
                    bmiSingolo.Peso = numericPeso;
                    patientDto4.Misure.BMIS.Add(bmiSingolo);
                }
            }
            patientDto4.Misure.FCS = new List<MyHealthBook.Web.Api.Dto.FC>();
            // Heart rate and blood pressure both come from the same Pressioni records, in two
            // passes. These parses use the current thread culture, unlike the BMI parse above.
            foreach (MisurePressione pressione in pazienteMW.Pressioni)
            {
                float numericFrequenza;
                if (!String.IsNullOrEmpty(pressione.FrequenzaCardiaca) && float.TryParse(pressione.FrequenzaCardiaca, out numericFrequenza))
                {
                    MyHealthBook.Web.Api.Dto.FC frequenzaCardiaca = new MyHealthBook.Web.Api.Dto.FC();
                    DateTime dataEsecuzione = new DateTime();
                    if (pressione.DataEsecuzione != null)
                    {
                        dataEsecuzione = (DateTime)pressione.DataEsecuzione;
                    }
                    frequenzaCardiaca.InitializeMeasure(dataEsecuzione, pressione.Id.StrToHexStr(), pressione.Nota, string.Empty);
                    // The arrhythmia flag is always sent as false, since the source record carries
                    // none.
                    frequenzaCardiaca.Aritmico = false;
                    frequenzaCardiaca.Frequenza = numericFrequenza;
                    patientDto4.Misure.FCS.Add(frequenzaCardiaca);
                }
            }
            patientDto4.Misure.PAS = new List<MyHealthBook.Web.Api.Dto.PA>();
            // Blood pressure needs both maximum and minimum to parse; if either one fails, the
            // reading is skipped entirely.
            foreach (MisurePressione pressione in pazienteMW.Pressioni)
            {
                float numericMin;
                float numericMax;
                if (!String.IsNullOrEmpty(pressione.Massima) && !String.IsNullOrEmpty(pressione.Minima) &&
                    float.TryParse(pressione.Massima, out numericMax) && float.TryParse(pressione.Minima, out numericMin))
                {
                    MyHealthBook.Web.Api.Dto.PA pressioneArteriosa = new MyHealthBook.Web.Api.Dto.PA();
                    DateTime dataEsecuzione = new DateTime();
                    if (pressione.DataEsecuzione != null)
                    {
                        dataEsecuzione = (DateTime)pressione.DataEsecuzione;
                    }
                    pressioneArteriosa.InitializeMeasure(dataEsecuzione, pressione.Id.StrToHexStr(), pressione.Nota, string.Empty);
                    pressioneArteriosa.Massima = numericMax;
                    pressioneArteriosa.Minima = numericMin;
                    patientDto4.Misure.PAS.Add(pressioneArteriosa);
                }
            }
            patientDto4.Misure.Glicemie = new List<MyHealthBook.Web.Api.Dto.Glicemia>();
            foreach (Beans.Glicemia glicemia in pazienteMW.RilevazioniGlicemia)
            {
                float numericGlucosio;
                if (!String.IsNullOrEmpty(glicemia.Valore) && float.TryParse(glicemia.Valore, out numericGlucosio))
                {
                    MyHealthBook.Web.Api.Dto.Glicemia glicemiaFromDto = new MyHealthBook.Web.Api.Dto.Glicemia();
                    DateTime dataEsecuzione = new DateTime();
                    if (glicemia.DataEsecuzione != null)
                    {
                        dataEsecuzione = (DateTime)glicemia.DataEsecuzione;
                    }
                    glicemiaFromDto.InitializeMeasure(dataEsecuzione, glicemia.Id.StrToHexStr(), string.Empty, string.Empty);
                    glicemiaFromDto.Glucosio = numericGlucosio;
                    patientDto4.Misure.Glicemie.Add(glicemiaFromDto);
                }
            }
            patientDto4.Misure.INRS = new List<MyHealthBook.Web.Api.Dto.INR>();
            // Every test result with a short value that parses becomes an INR entry, whatever the
            // test is. Dots are turned into commas first, so "2.3" is parsed as "2,3" under the
            // current culture.
            foreach (Accertamento accertamento in pazienteMW.Accertamenti)
            {
                float numericValore;
                if (!String.IsNullOrEmpty(accertamento.ValoreBreve) && 
                    float.TryParse(accertamento.ValoreBreve.Replace(".", ","), out numericValore))
                {
                    MyHealthBook.Web.Api.Dto.INR inr = new MyHealthBook.Web.Api.Dto.INR();
                    DateTime dataEsecuzione = new DateTime();
                    // The measurement date here is the registration date of the test; a null date
                    // becomes DateTime.MinValue.
                    if (accertamento.DataRegistrazione != null)
                    {
                        dataEsecuzione = (DateTime)accertamento.DataRegistrazione;
                    }
                    inr.InitializeMeasure(dataEsecuzione, accertamento.Id.StrToHexStr(), string.IsNullOrEmpty(accertamento.Risultato)?string.Empty: accertamento.Risultato, string.Empty);
                    inr.Valore = numericValore;
                    patientDto4.Misure.INRS.Add(inr);
                }
            }
            // Temperature, respiratory rate and oxygen saturation have no local source, so they
            // are sent as empty lists rather than null.
            patientDto4.Misure.Temperature = new List<MyHealthBook.Web.Api.Dto.Temperatura>();
            patientDto4.Misure.FRS = new List<MyHealthBook.Web.Api.Dto.FR>();
            patientDto4.Misure.SPO2S = new List<MyHealthBook.Web.Api.Dto.SPO2>();
            return patientDto4;
        }

        /// <summary>
        /// Asks the user to confirm or edit the email address, prefilled with the given one.
        /// Cancelling the dialog sends nothing. The address is read before the form is disposed at
        /// the end of the using block.
        /// </summary>
        public static void SendPwdProvvisoria(MMGAuthentication mmgAuth, string emailPerPwdProvvisoria)
        {
            string emailAddress;
            using (HealthBook.Forms.frmImpostaMail frmMail = new HealthBook.Forms.frmImpostaMail(emailPerPwdProvvisoria, true))
            {
                if (frmMail.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                emailAddress = frmMail.email_address;
            }
            MMGCrud mmgCrud = new MMGCrud();
            UserPwdForgotDto userPwdForgotDto = new UserPwdForgotDto();
            userPwdForgotDto.Codicefiscale = mmgAuth.MMGUser.CodiceFiscale;
            userPwdForgotDto.Email = emailAddress;
            mmgCrud.UsernamePasswordForgot(mmgAuth, userPwdForgotDto);
        }

        /// <summary>
        /// Makes sure an organization id exists first, creating one remotely if needed, and then
        /// loads the doctor. If the doctor's organization list is non-null and lacks that id, the
        /// whole list is replaced by that single id and saved. A null list is left untouched.
        /// </summary>
        public static MyHealthBook.Web.Api.Dto.DoctorDto2 GetDoctorAndManageOrganization(Beans.User utente, DBConnectionParams connectionParams, MMGAuthentication mmgAuth)
        {
            MyHealthBook.Web.Api.Dto.DoctorDto2 doctorDto = null;
            MMGCrud mmgCrud = new MMGCrud();
            string idOrganization = ManageOrganization(utente, connectionParams, mmgAuth);
            doctorDto = mmgCrud.getDoctorDto2(mmgAuth);
            if (doctorDto.OrganizationId != null && !doctorDto.OrganizationId.Contains(idOrganization))
            {
                doctorDto.OrganizationId = new List<string>();
                doctorDto.OrganizationId.Add(idOrganization);
                mmgCrud.setDatiMedico(mmgAuth, doctorDto);
            }
            return doctorDto;
        }

        /// <summary>
        /// Returns the value of the first user option row named email_healtbook, or an empty string
        /// when none exists. SetAzureUsername writes that same option key.
        /// </summary>
        public static string GetAzureUsername(DBConnectionParams connectionParams, IdMwUser userid)
        {
            using (MilleDbStorage milleDbStorage = new MilleDbStorage(connectionParams))
            {
                List<user_opzioni> optionValueListMW = milleDbStorage.GetGenericUserOpzioni(userid.IdStr, " opzione = 'email_healtbook' ");
                foreach (user_opzioni appConfigs in optionValueListMW)
                {
                    return appConfigs.valore;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes the value under the same option key that GetAzureUsername reads.
        /// </summary>
        public static void SetAzureUsername(DBConnectionParams connectionParams, IdMwUser userid, string value)
        {
            using (MilleDbStorage milleDbStorage = new MilleDbStorage(connectionParams))
            {
                milleDbStorage.SetUserOpzioni_WithRes(userid.IdStr, value, "email_healtbook");
            }
        }

        /// <summary>
        /// Reads the organization id from the local database. When none is stored, it creates one
        /// remotely with a description of the form "Organizzazione &lt;surname&gt; del
        /// &lt;dd/MM/yyyy HH:mm:ss&gt;". The new id is then saved with the alias "|to_be_updated"
        /// so that ManageOrganizationName will complete its name later.
        /// </summary>
        public static string ManageOrganization(Beans.User utente, DBConnectionParams connectionParams, MMGAuthentication mmgAuth)
        {
            string idOrganization;
            using (MilleDbStorage milleDbStorage = new MilleDbStorage(connectionParams))
            {
                idOrganization = milleDbStorage.getOrganization();
                if (string.IsNullOrEmpty(idOrganization))
                {
                    string description = "Organizzazione " + utente.Cognome + " del " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                    MMGCrud mmgCrud = new MMGCrud();
                    idOrganization = mmgCrud.setOrganization(mmgAuth, description).Id;
                    milleDbStorage.setOrganization(idOrganization, "|to_be_updated");
                }
            }
            return idOrganization;
        }

        /// <summary>
        /// Returns true when there is nothing to do or the name was set, and false only when the
        /// user closes the naming form without confirming. The database connection comes from the
        /// local DSN rather than from a parameter.
        /// </summary>
        public static bool ManageOrganizationName(string jwtToken)
        {
            bool ret;
            DBConnectionParams connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            using (MilleDbStorage milleDbStorage = new MilleDbStorage(connectionParams))
            {
                string organizationAlias = milleDbStorage.getOrganizationAlias();
                if (!string.IsNullOrEmpty(organizationAlias) && organizationAlias.Equals("|to_be_updated"))
                {
                    // The proxy built here is reused by the naming form shown below, so both calls
                    // go through the same proxy settings.
                    WebProxy proxy = GetProxy(connectionParams);
                    MMGCalendarInfo mMGCalendarInfo = new MMGCalendarInfo(GetCalendarUrl(), GetTimeout(), proxy);
                    string idOrganization = milleDbStorage.getOrganization();
                    Organization organization = mMGCalendarInfo.GetOrganizationAlias(idOrganization, jwtToken);

                    //Se alias presente (stringa diversa da null e da ""), allora l'organizzazione è stata aggiornata
                    if (!string.IsNullOrEmpty(organization?.display))
                    {
                        // Saving the remote id with an empty alias clears the "|to_be_updated"
                        // marker, so the next call takes the else branch and returns true.
                        milleDbStorage.updateOrganization(organization.id, string.Empty);
                        ret = true;
                    }
                    else
                    {
                        //Mostra la maschera per la scelta dell'alias,
                        //se in questa maschera si cliccherà su "Chiudi", allora la chiamata a ManageOrganizationName riceverà false;
                        //se in questa maschera si cliccherà su "Ok", allora la chiamata a ManageOrganizationName riceverà true;
                        ret = new HealthBook.Forms.frmSetOrganizationName(organization, jwtToken, connectionParams, proxy) { TopMost = true }.ShowDialog() == DialogResult.OK;
                    }
                }
                else
                {
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Calendar service address from the regional property, with a fixed default when the
        /// property is unset.
        /// </summary>
        public static string GetCalendarUrl()
        {
            string urlCalendario = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_calendar_urltest", null) as string;
            if (string.IsNullOrEmpty(urlCalendario))
            {
                urlCalendario = "https://calendar.example";
            }
            return urlCalendario;
        }

        /// <summary>
        /// Field-by-field copy into DoctorDto2; properties not listed, such as OrganizationId, keep
        /// their default values.
        /// </summary>
        public static DoctorDto2 DocToDto2(MyHealthBook.Web.Api.Dto.DoctorDto d)
        {
            DoctorDto2 doctorDto = new DoctorDto2()
            {
                CodiceFiscale = d.CodiceFiscale,
                Nome = d.Nome,
                Cognome = d.Cognome,
                Cap = d.Cap,
                Provincia = d.Provincia,
                Asl = d.Asl,
                Specializzazione = d.Specializzazione,
                Cellulare = d.Cellulare,
                EMAIL = d.EMAIL,
                Username = d.Username,
                Password = d.Password,
                studio = d.studio,
                Permessi = d.Permessi,
            };

            return doctorDto;
        }

        /// <summary>
        /// Parses the token without validating it and returns the value of the first "person"
        /// claim, or null if there is none. A malformed token makes the constructor throw.
        /// </summary>
        public static string GetDoctorIdFromToken(string jwtToken)
        {
            JwtSecurityToken token = new JwtSecurityToken(jwtToken);
            IEnumerable<Claim> claims = token.Claims;
            return claims?.FirstOrDefault((Claim e) => e.Type.Equals("person"))?.Value;
        }

        /// <summary>
        /// Returns a ready authentication object, or null at any failed step. The steps run in
        /// order: the account exists for the tax code, a token is obtained, and no mandatory
        /// consent is overdue. Passing the same userExistence dictionary across calls avoids
        /// repeated remote existence checks.
        /// </summary>
        public static MMGAuthentication GetAuthentication(Beans.User utente, string url, int timeout, WebProxy proxy, Dictionary<string, bool> userExistence = null)
        {
            //ottiene il token SSOAzure solo se esiste un account per quel cliente
            MMGAuthentication mmgAuth = null;
            using (SSOAccountManager ssoAccountManager = new SSOAccountManager(utente.IdMw.IdStr))
            {
                mmgAuth = new MMGAuthentication(url, utente, timeout, proxy);

                //esiste un account per il codice fiscale dell'utente?
                if (!ExistAccountForCF(userExistence, utente.CodiceFiscale, proxy))
                {
                    return null;
                }

                //login su SSO
                //Nel caso la login su ssoAzure sia andata a buon fine non vengono effettuate altre login
                //utilizzo metodo di cache; se non ci sono token validi restituisce stringa vuota
                string azureToken = string.Empty;
                // If the nation property SSO_attiva is "yes", the session SSO token is used;
                // otherwise a cached token is fetched silently. Any exception leaves the token
                // empty, which leads to the null return below.
                try
                {
                    azureToken = "yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SSO_attiva")) ? MW_SessionParams.GetSSOToken(true) : ssoAccountManager.GetAccessTokenSilent();
                }
                catch (Exception)
                {
                }
                if (string.IsNullOrEmpty(azureToken))
                {
                    return null;
                }

                //check preconsenso
                try
                {
                    //set del token azure o mw jwt (dopo le verifiche dei consensi)
                    List<ConsensoRegistratoDto> consensiNotPermissed = mmgAuth.GetConsensiForUser(mmgAuth, utente.CodiceFiscale).Where((ConsensoRegistratoDto x) => x.Detail.Exists((ConsensoRegistratoDetailDto d) => !d.DataRegistrazione.HasValue && d.MandatoryDate <= DateTime.Now)).ToList();
                    // A consent blocks login when any of its details has no registration date and
                    // its mandatory date is already past.
                    if (consensiNotPermissed.Count > 0)
                    {
                        return null;
                    }
                    // Dual-role users exchange the SSO token for a separate JWT; all other users
                    // use the SSO token directly.
                    if (utente.Tipo == TipoUtente.UtenteDoppioRuolo)
                        mmgAuth.GetJwtToken_ByAzureToken(mmgAuth, azureToken, string.Empty);
                    else
                        mmgAuth.AzureJwtToken = azureToken;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return mmgAuth;
        }

        /// <summary>
        /// Caches the remote existence result per tax code in the given dictionary, and ContainsKey
        /// prevents duplicate adds. A null dictionary is replaced by a local one, so nothing is
        /// cached across calls in that case.
        /// </summary>
        public static bool ExistAccountForCF(Dictionary<string, bool> userExistence, string cfUser, WebProxy proxy)
        {
            if (userExistence == null)
            {
                userExistence = new Dictionary<string, bool>();
            }
            if (!userExistence.ContainsKey(cfUser))
            {
                using (SSOAccountManager ssoAccountManager = new SSOAccountManager())
                {
                    bool ret = ssoAccountManager.ExistAccountForCF(cfUser, proxy);
                    userExistence.Add(cfUser, ret);
                }
            }
            return userExistence[cfUser];
        }

        /// <summary>
        /// Returns false only when the value stored for this user, patient and type equals the MD5
        /// of the current JSON payload. Any exception is logged and treated as changed, so the data
        /// is sent; this includes a null stored value, where Equals throws.
        /// </summary>
        public static bool isThisPatientDataToBeSend(PatientDto4 pazienteDto, DBConnectionParams connectionParams, string userId, string patientId, bool aggiornaValori, ILog Logger)
        {
            try
            {
                using (PridaDexDao pridaDexDao = new PridaDexDao(connectionParams))
                {
                    // "F" and "L" keep separate records for updates with and without
                    // aggiornaValori, so each mode is compared only with its own last send.
                    string type = aggiornaValori ? "F" : "L";
                    string storedHash = pridaDexDao.GetPatientMD5Data(userId, patientId, type);
                    string actualHash = global::Utility.GenericUtils.GetMD5HashFromString(JsonConvert.SerializeObject(pazienteDto));
                    if (storedHash.Equals(actualHash))
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return true;
        }

        /// <summary>
        /// Stores the serialized payload under the same user, patient and type key that
        /// isThisPatientDataToBeSend compares against. It should be called after a successful send.
        /// </summary>
        public static void StoreSendedPatientData(PatientDto4 pazienteDto, DBConnectionParams connectionParams, string userId, string patientId, bool aggiornaValori)
        {
            string type = aggiornaValori ? "F" : "L";
            using (PridaDexDao pridaDexDao = new PridaDexDao(connectionParams))
            {
                pridaDexDao.StoreData(userId, patientId, JsonConvert.SerializeObject(pazienteDto), type);
            }
        }

        /// <summary>
        /// Looks only at the first is_pridadex_attivo option row. Convert.ToBoolean accepts "True"
        /// or "false" in any case and throws FormatException for other text, while a missing row
        /// yields false.
        /// </summary>
        public static bool IsPridaDexAttivo(string idstr, DBConnectionParams connectionParams)
        {
            bool ret = false;
            using (MilleDbStorage mdbs = new MilleDbStorage(connectionParams))
            {
                List<user_opzioni> opzioni = mdbs.GetGenericUserOpzioni(idstr, " opzione = 'is_pridadex_attivo' ");
                if (opzioni.Count > 0 && Convert.ToBoolean(opzioni[0].valore))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Overload that takes the proxy from the database connection settings instead of client
        /// options.
        /// </summary>
        public static WebProxy GetProxy(DBConnectionParams connectionParams)
        {
            return MillepatPorting.GetProxy(connectionParams);
        }

        /// <summary>
        /// The property holds seconds and is returned in milliseconds, so "30" gives 30000. An
        /// empty, "0" or non-numeric value gives the default of 15000 ms.
        /// </summary>
        public static int GetTimeout()
        {
            string timeoutMillisecondsStr = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_timeout_secondi", null) as string;
            if (!string.IsNullOrEmpty(timeoutMillisecondsStr) && !timeoutMillisecondsStr.Equals("0") && global::Utility.GenericUtils.IsNumeric(timeoutMillisecondsStr))
            {
                return Convert.ToInt32(timeoutMillisecondsStr) * 1000;
            }
            return 15000;
        }

    }
}
