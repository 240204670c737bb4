/*
 * Validates the data for a civil-invalidity medical certificate and writes it as an XML file whose
 * root is InvCiv2010. CreaCertificato and VerificaDati both run CheckData first, which rejects
 * missing mandatory fields, and then CheckIntegrita, which pattern-checks the values and looks up
 * the birthplace through the IMillewin service passed to the constructor. Only CreaCertificato
 * goes on to InternalCreaCertificato, which builds the patient, doctor, certificate,
 * specialization, ICD9, request-type and origin sections and saves the file. Every failed check
 * throws a single Exception whose message lists each problem on its own line.
 */
using System;
using System.Collections.Generic;
using Elvetia.Millewin.Contract;
using System.Xml;
using System.Text.RegularExpressions;
using Beans;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;

namespace LACN
{
    public class InvaliditaCertificateManager : IDisposable
    {
        /// <summary>
        /// Birthplace lookup service, used only by CheckIntegrita; Dispose leaves it untouched, so
        /// its lifetime stays with whoever passed it in.
        /// </summary>
        private IMillewin millewin;

        public InvaliditaCertificateManager(IMillewin value)
        {
            millewin = value;
        }

        /// <summary>
        /// Builds a new list on every call, so a caller that adds or removes items does not change
        /// what later calls return. Each entry pairs a four-digit code string with a label.
        /// InternalCreaCertificato writes only the Codice of the entry held in
        /// Data.MedicoSpecializzazione.
        /// </summary>
        public List<Specializzazione> getSpecializzazioni()
        {
            return new List<Specializzazione>()
            {
                new Specializzazione("0000","Nessuna specializzazione"),
                new Specializzazione("0101","Andrologia"),
                new Specializzazione("0202","Allergologia"),
                new Specializzazione("0303","Angiologia"),
                new Specializzazione("0404","Cardiologia"),
                new Specializzazione("0505","Chirurgia"),
                new Specializzazione("0606","Dermatologia"),
                new Specializzazione("0707","Diabetologia"),
                new Specializzazione("0808","Ecodoppler vasi"),
                new Specializzazione("0909","Ecografia internistica"),
                new Specializzazione("1010","Ematologia"),
                new Specializzazione("1111","Endocrinologia"),
                new Specializzazione("1212","Gastroenterologia"),
                new Specializzazione("1313","Geriatria"),
                new Specializzazione("1414","Ginecologia"),
                new Specializzazione("1515","Malattie infettive"),
                new Specializzazione("1616","Medicina dello Sport"),
                new Specializzazione("1717","Medicina Interna"),
                new Specializzazione("1818","Medicina Legale"),
                new Specializzazione("1919","Medicina del Lavoro"),
                new Specializzazione("2020","Nefrologia"),
                new Specializzazione("2121","Neurologia"),
                new Specializzazione("2222","Oculistica"),
                new Specializzazione("2323","Oncologia"),
                new Specializzazione("2424","Ortopedia"),
                new Specializzazione("2525","Otorinolaringoiatria"),
                new Specializzazione("2626","Pneumologia"),
                new Specializzazione("2727","Psichiatria"),
                new Specializzazione("2828","Radiologia"),
                new Specializzazione("2929","Reumatologia"),
                new Specializzazione("3030","Urologia"),
                new Specializzazione("3131","Anestesia e Rianimazione"),
                new Specializzazione("3232","Odontostomatologia"),
                new Specializzazione("3333","Pediatria"),
                new Specializzazione("9090","Operatore sociale"),
                new Specializzazione("9898","Mancanza di specializzazione"),
                new Specializzazione("9999","Altra specializzazione")
            };

        }

        /// <summary>
        /// The class holds nothing of its own to release, and the IMillewin instance is not
        /// disposed here.
        /// </summary>
        public void Dispose()
        {
            
        }

        /// <summary>
        /// The order of checks matters: CheckData must come first because CheckIntegrita calls
        /// Regex.IsMatch on fields such as the names and Diagnosi without null guards, and IsMatch
        /// throws ArgumentNullException on null. The code returned by CheckIntegrita is written as
        /// ComuneNascita. If either check throws, no file is written.
        /// </summary>
        public void CreaCertificato(InvaliditaCertificateData Data, string Filename)
        {
            //Controllo la preslenza di tutti i campi obbligatori
            CheckData(Data);
            //Check formale dei dati inseriti
            string catastale = CheckIntegrita(Data);
            //Creo il certificato
            this.InternalCreaCertificato(Data, catastale, Filename);
        }

        /// <summary>
        /// Runs the same checks as CreaCertificato without writing anything. The looked-up
        /// birthplace code is discarded, so success only means that no Exception was thrown. The
        /// IMillewin lookup is still called.
        /// </summary>
        public void VerificaDati(InvaliditaCertificateData Data)
        {
            //Controllo la preslenza di tutti i campi obbligatori
            CheckData(Data);
            //Check formale dei dati inseriti
            CheckIntegrita(Data);
        }

        /// <summary>
        /// Assumes both checks have passed: it reads .Value on PazienteSesso, PazienteDatanascita
        /// and DataAcquisizione and reads Codice on MedicoSpecializzazione, all of which CheckData
        /// requires to be set. The document is saved only at the very end, so an exception partway
        /// through leaves no file.
        /// </summary>
        private void InternalCreaCertificato(InvaliditaCertificateData Data, string catastale, string Filename)
        {
            XmlDocument doc = new XmlDocument();

            // The root starts empty, and every section below is appended to it in the order
            // written.
            doc.LoadXml("<InvCiv2010 />");

            //Anagrfica Paziente
            XmlElement rptAnagrafica = doc.CreateElement("Anagrafica");
            //cognome
            XmlElement xtpAnagraficaCognome = doc.CreateElement("Cognome");
            xtpAnagraficaCognome.InnerText = Data.PazienteCognome;
            rptAnagrafica.AppendChild(xtpAnagraficaCognome);
            //Nome
            XmlElement xtpAnagraficaNome = doc.CreateElement("Nome");
            xtpAnagraficaNome.InnerText = Data.PazienteNome;
            rptAnagrafica.AppendChild(xtpAnagraficaNome);
            //Codice Fiscale
            XmlElement xtpAnagraficaCodicefiscale = doc.CreateElement("CodiceFiscale");
            xtpAnagraficaCodicefiscale.InnerText = Data.PazienteCodicefiscale;
            rptAnagrafica.AppendChild(xtpAnagraficaCodicefiscale);
            //Sesso
            XmlElement xtpAnagraficaSesso = doc.CreateElement("Sesso");
            // Any value other than Sesso.M is written as F.
            if (Data.PazienteSesso.Value == Sesso.M)
                xtpAnagraficaSesso.InnerText = "M";
            else
                xtpAnagraficaSesso.InnerText = "F";
            rptAnagrafica.AppendChild(xtpAnagraficaSesso);
            //Data Nascita
            XmlElement xtpAnagraficaDatanascita = doc.CreateElement("DataNascita");
            // Dates here use yyyy-MM-dd, unlike the yyyyMMdd form used by XmlManager106.
            xtpAnagraficaDatanascita.InnerText = Data.PazienteDatanascita.Value.ToString("yyyy-MM-dd");
            rptAnagrafica.AppendChild(xtpAnagraficaDatanascita);
            //Comune Nascita
            XmlElement xtpAnagraficaLuogonascita = doc.CreateElement("ComuneNascita");
            // Writes the code that CheckIntegrita obtained from the lookup and validated, not the
            // birthplace text that was entered.
            xtpAnagraficaLuogonascita.InnerText = catastale;
            rptAnagrafica.AppendChild(xtpAnagraficaLuogonascita);
            //Tessera Sanitaria
            XmlElement xtpAnagraficaTesserasanitaria = doc.CreateElement("NumeroTesseraSanitaria");
            // When the card number is empty, the element is still appended, with no text.
            if (!String.IsNullOrEmpty(Data.PazienteTesserasanitaria))
                xtpAnagraficaTesserasanitaria.InnerText = Data.PazienteTesserasanitaria;
            rptAnagrafica.AppendChild(xtpAnagraficaTesserasanitaria);
            doc.DocumentElement.AppendChild(rptAnagrafica);
            
            //Anagrafica Medico
            XmlElement rptAnagraficamedico = doc.CreateElement("AnagraficaMedico");
            XmlElement xtpAnagraficamedicoCognome = doc.CreateElement("Cognome");
            xtpAnagraficamedicoCognome.InnerText = Data.MedicoCognome;
            rptAnagraficamedico.AppendChild(xtpAnagraficamedicoCognome);
            //Nome
            XmlElement xtpAnagraficamedicoNome = doc.CreateElement("Nome");
            xtpAnagraficamedicoNome.InnerText = Data.MedicoNome;
            rptAnagraficamedico.AppendChild(xtpAnagraficamedicoNome);
            //Codice Fiscale
            XmlElement xtpanagraficamedicoCodicefiscale = doc.CreateElement("CodiceFiscale");
            xtpanagraficamedicoCodicefiscale.InnerText = Data.MedicoCodicefiscale;
            rptAnagraficamedico.AppendChild(xtpanagraficamedicoCodicefiscale);
            //Numero Albo
            XmlElement xtpanagraficamedicoIscrizionealbonumero = doc.CreateElement("NumeroIscrizioneAlbo");
            xtpanagraficamedicoIscrizionealbonumero.InnerText = Data.MedicoIscrizionealbonumero;
            rptAnagraficamedico.AppendChild(xtpanagraficamedicoIscrizionealbonumero);
            //Provincia Albo
            XmlElement xtpanagraficamedicoIscrizionealboprovincia = doc.CreateElement("ProvinciaAlbo");
            xtpanagraficamedicoIscrizionealboprovincia.InnerText = Data.MedicoIscrizionealboprovincia;
            rptAnagraficamedico.AppendChild(xtpanagraficamedicoIscrizionealboprovincia);
            
            doc.DocumentElement.AppendChild(rptAnagraficamedico);

            //Certificato Medico
            XmlElement rptCertificatomedico = doc.CreateElement("CertificatoMedico");

            XmlElement xtpcertificatomedicoAslappartenenza = doc.CreateElement("CodiceAsl");
            // Joins the doctor's region code and the patient's ASL. CheckIntegrita only accepts
            // the pair when the joined string contains six consecutive digits, for example 080
            // plus 101 giving 080101.
            xtpcertificatomedicoAslappartenenza.InnerText = Data.MedicoCodiceRegione + Data.PazienteAslappartenenza;
            rptCertificatomedico.AppendChild(xtpcertificatomedicoAslappartenenza);

            XmlElement xtpcertificatomedicoAnamnesi = doc.CreateElement("Anamnesi");
            // Anamnesi, Obiettivita, Diagnosi and Terapia pass through TrattaDato, which also
            // turns null into an empty string. Altro below is written exactly as given.
            xtpcertificatomedicoAnamnesi.InnerText = TrattaDato(Data.Anamnesi);
            rptCertificatomedico.AppendChild(xtpcertificatomedicoAnamnesi);

            XmlElement xtpcertificatomedicoObiettivita = doc.CreateElement("Obiettivita");
            xtpcertificatomedicoObiettivita.InnerText = TrattaDato(Data.Obiettivita);
            rptCertificatomedico.AppendChild(xtpcertificatomedicoObiettivita);

            XmlElement xtpcertificatomedicoDiagnosi = doc.CreateElement("Diagnosi");
            xtpcertificatomedicoDiagnosi.InnerText = TrattaDato(Data.Diagnosi);
            rptCertificatomedico.AppendChild(xtpcertificatomedicoDiagnosi);

            XmlElement xtpcertificatomedicoTerapia = doc.CreateElement("Terapia");
            xtpcertificatomedicoTerapia.InnerText = TrattaDato(Data.Terapia);
            rptCertificatomedico.AppendChild(xtpcertificatomedicoTerapia);

            XmlElement xtpcertificatomedicoAltro = doc.CreateElement("Altro");
            xtpcertificatomedicoAltro.InnerText = Data.Altro;
            rptCertificatomedico.AppendChild(xtpcertificatomedicoAltro);

            XmlElement xtpcertificatomedicoIsIntrasportabilita = doc.CreateElement("IsIntrasportabilita");
            // Boolean flags are written as lowercase true or false text.
            xtpcertificatomedicoIsIntrasportabilita.InnerText = Data.IsIntrasportabilita ? "true" : "false";
            rptCertificatomedico.AppendChild(xtpcertificatomedicoIsIntrasportabilita);

            XmlElement xtpcertificatomedicoIsGiustificativo = doc.CreateElement("IsGiustificativo");
            xtpcertificatomedicoIsGiustificativo.InnerText = Data.IsGiustificativo ? "true" : "false";
            rptCertificatomedico.AppendChild(xtpcertificatomedicoIsGiustificativo);

            XmlElement xtpcertificatomedicoIsControindicazioni = doc.CreateElement("IsControindicazioni");
            xtpcertificatomedicoIsControindicazioni.InnerText = Data.Intrasportabilita ? "true" : "false";
            rptCertificatomedico.AppendChild(xtpcertificatomedicoIsControindicazioni);

            XmlElement xtpcertificatomedicoIsNonDeambulante = doc.CreateElement("IsNonDeambulante");
            // NonDeambulante and Assistenza are strings. Only the exact value 1 gives true;
            // anything else, including null, gives false.
            xtpcertificatomedicoIsNonDeambulante.InnerText = Data.NonDeambulante == "1" ? "true" : "false";
            rptCertificatomedico.AppendChild(xtpcertificatomedicoIsNonDeambulante);

            XmlElement xtpcertificatomedicoIsAssistenza = doc.CreateElement("IsAssistenza");
            xtpcertificatomedicoIsAssistenza.InnerText = Data.Assistenza == "1" ? "true" : "false";
            rptCertificatomedico.AppendChild(xtpcertificatomedicoIsAssistenza);

            XmlElement xtpcertificatomedicoIsNeoplastica = doc.CreateElement("IsNeoplastica");
            xtpcertificatomedicoIsNeoplastica.InnerText = Data.Neoplastica ? "true" : "false";
            rptCertificatomedico.AppendChild(xtpcertificatomedicoIsNeoplastica);

            XmlElement xtpcertificatomedicoIsGravita = doc.CreateElement("IsGravita");
            xtpcertificatomedicoIsGravita.InnerText = Data.Gravita ? "true" : "false";
            rptCertificatomedico.AppendChild(xtpcertificatomedicoIsGravita);

            XmlElement xtpcertificatomedicoDataacquisizione = doc.CreateElement("DataAcquisizione");
            xtpcertificatomedicoDataacquisizione.InnerText = Data.DataAcquisizione.Value.ToString("yyyy-MM-dd");
            rptCertificatomedico.AppendChild(xtpcertificatomedicoDataacquisizione);

            XmlElement xtpcertificatomedicoLuogo = doc.CreateElement("Luogo");
            xtpcertificatomedicoLuogo.InnerText = Data.Luogo;
            rptCertificatomedico.AppendChild(xtpcertificatomedicoLuogo);

            doc.DocumentElement.AppendChild(rptCertificatomedico);

            XmlElement rptSpecializzazioni = doc.CreateElement("Specializzazione");
            XmlElement xtrSpecializzazionicodice = doc.CreateElement("Codice");
            // Only the code of the chosen specialization is written, not its label.
            xtrSpecializzazionicodice.InnerText = Data.MedicoSpecializzazione.Codice;
            rptSpecializzazioni.AppendChild(xtrSpecializzazionicodice);

            doc.DocumentElement.AppendChild(rptSpecializzazioni);

            XmlElement rptICD9 = doc.CreateElement("ICD9");
            // Writes one Item per entry in Data.CodiciICD9. An empty list yields an empty ICD9
            // element.
            foreach(var codice in Data.CodiciICD9)
            {
                XmlElement itmICD9 = doc.CreateElement("Item");
                XmlElement xtrICD9codice = doc.CreateElement("Codice");
                // Dots are dropped, so 250.01 is written as 25001. CheckIntegrita validated the
                // code with its dots still in place.
                xtrICD9codice.InnerText = codice.Replace(".", "");
                itmICD9.AppendChild(xtrICD9codice);
                rptICD9.AppendChild(itmICD9);
            }
            doc.DocumentElement.AppendChild(rptICD9);

            XmlElement rptTipoDomanda = doc.CreateElement("TipoDomanda");
            foreach(var t in Data.TipiDomanda)
            {
                XmlElement itmTipoDomanda = doc.CreateElement("Item");

                XmlElement itmTipoDomandaSigla = doc.CreateElement("Sigla");

                // A TipoDomanda value not listed in the switch leaves Sigla empty, but the Item is
                // still appended.
                switch(t)
                {
                    case TipoDomanda.Civile:
                        itmTipoDomandaSigla.InnerText = "044.6";
                        break;
                    case TipoDomanda.Collocamento:
                        itmTipoDomandaSigla.InnerText = "044.4";
                        break;
                    case TipoDomanda.Lavoro:
                        itmTipoDomandaSigla.InnerText = "044.5";
                        break;
                    case TipoDomanda.Accompagnamento:
                        itmTipoDomandaSigla.InnerText = "104";
                        break;
                    case TipoDomanda.Impotenza:
                        itmTipoDomandaSigla.InnerText = "068";
                        break;
                }

                itmTipoDomanda.AppendChild(itmTipoDomandaSigla);
                rptTipoDomanda.AppendChild(itmTipoDomanda);
            }
            doc.DocumentElement.AppendChild(rptTipoDomanda);

            XmlElement rptProveninza = doc.CreateElement("Provenienza");
            XmlElement xtrCodcieOperatore = doc.CreateElement("CodiceOperatore");
            // CodiceOperatore is always the constant 2, whatever the input data.
            xtrCodcieOperatore.InnerText = "2";
            rptProveninza.AppendChild(xtrCodcieOperatore);
            doc.DocumentElement.AppendChild(rptProveninza);
            // XmlDocument.Save creates the file at Filename, or overwrites it if it already
            // exists.
            doc.Save(Filename);
        }

        /// <summary>
        /// Rewrites free text in one pass of sequential replacements. à, ò, è, é and ì become the
        /// plain vowel followed by an apostrophe; each listed symbol becomes a space; a newline
        /// becomes a semicolon and a space. The result is then trimmed, and null is treated as
        /// empty. For example, Dolore (acuto) followed by a newline and febbre becomes Dolore, two
        /// spaces, acuto, space, semicolon, space, febbre.
        /// </summary>
        private string TrattaDato(string Dato)
        {
            return (Dato ?? "").Replace("à", "a'").
                Replace("ò", "o'").
                Replace("è", "e'").
                Replace("é", "e'").
                Replace("ì", "i'").
                Replace("?", " ").
                Replace("^", " ").
                Replace("\"", " ").
                Replace("£", " ").
                Replace("$", " ").
                Replace("&", " ").
                Replace("(", " ").
                Replace(")", " ").
                Replace("=", " ").
                Replace("€", " ").
                Replace("@", " ").
                Replace("#", " ").
                Replace("ç", " ").
                Replace("°", " ").
                Replace("§", " ").
                Replace("\n", "; ").
                Replace("*", " ").
                Replace("[", " ").
                Replace("]", " ").
                Trim();
        }

        /// <summary>
        /// Collects every missing mandatory field before failing, so one Exception reports all of
        /// them, one per line, instead of stopping at the first. Strings count as missing when null
        /// or empty, nullable values when they have no value, and the specialization when it is
        /// null.
        /// </summary>
        private void CheckData(InvaliditaCertificateData Data)
        {
            string messaggio = "";
            bool iserror = false;
            if (String.IsNullOrEmpty(Data.PazienteCognome))
            {
                iserror = true;
                messaggio += "Cognome Paziente Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.PazienteNome))
            {
                iserror = true;
                messaggio += "Nome Paziente Vuoto!\n";
            }
            if (!Data.PazienteSesso.HasValue)
            {
                iserror = true;
                messaggio += "Sesso Paziente Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.PazienteCodicefiscale))
            {
                iserror = true;
                messaggio += "Codice Fiscale Paziente Vuoto!\n";
            }
            if (!Data.PazienteDatanascita.HasValue)
            {
                iserror = true;
                messaggio += "Data Nascita Paziente Vuoto!\n"; 
            }
            if (String.IsNullOrEmpty(Data.PazienteLuogonascita))
            {
                iserror = true;
                messaggio += "Luogo Nascita Paziente Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.PazienteTesserasanitaria))
            {
                iserror = true;
                messaggio += "Tessera Sanitaria Paziente Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.MedicoCognome))
            {
                iserror = true;
                messaggio += "Cognome Medico Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.MedicoNome))
            {
                iserror = true;
                messaggio += "Nome Medico Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.MedicoIscrizionealbonumero))
            {
                iserror = true;
                messaggio += "Numero Iscrizione all'albo Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.MedicoIscrizionealboprovincia))
            {
                iserror = true;
                messaggio += "Provincia Iscrizione all'albo Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.PazienteAslappartenenza))
            {
                iserror = true;
                messaggio += "ASL Appartenenza Paziente Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.Diagnosi))
            {
                iserror = true;
                messaggio += "Diagnosi certificato Vuoto!\n";
            }
            if (!Data.DataAcquisizione.HasValue)
            {
                iserror = true;
                messaggio += "Data Acquisizione Vuoto!\n";
            }
            if (String.IsNullOrEmpty(Data.Luogo))
            {
                iserror = true;
                messaggio += "Luogo certificato Vuoto!\n";
            }
            if (Data.MedicoSpecializzazione == null)
            {
                iserror = true;
                messaggio += "Specializzazione Medico Vuoto!\n";
            }
            if (iserror)
            {
                throw new Exception(messaggio);
            }
        }

        /// <summary>
        /// Pattern-checks values that CheckData has already made non-empty, and returns the
        /// birthplace code. Like CheckData, it gathers every failure and throws once. The patterns
        /// have no ^ or $ anchors, so Regex.IsMatch succeeds when any part of the value fits. A
        /// surname only needs one letter, space or apostrophe somewhere, and a fiscal code only
        /// needs sixteen consecutive letters or digits somewhere.
        /// </summary>
        private string CheckIntegrita(InvaliditaCertificateData Data)
        {
            bool iserror = false;
            string messaggio = "";

            //PAZIENTE

            Regex Regexp = new Regex("([a-zA-Z '']{1,50})");
            // The same name pattern is reused below for the doctor's surname and name.
            if (!Regexp.IsMatch(Data.PazienteCognome))
            {
                iserror = true;
                messaggio += "Cognome Paziente NON valido\n";
            }
            
            if (!Regexp.IsMatch(Data.PazienteNome))
            {
                iserror = true;
                messaggio += "Nome Paziente NON valido\n";
            }

            Regex regexCF = new Regex("([a-zA-Z0-9]{16})");
            if (!regexCF.IsMatch(Data.PazienteCodicefiscale))
            {
                iserror = true;
                messaggio += "Codice Fiscale Paziente NON valido\n";
            }
            

            // The birthplace text is passed to IMillewin. The result must contain a letter
            // followed by three digits, such as A123, or the birthplace is reported as invalid.
            string nascitacatastale = millewin.DecodificaCatastaleDaComune(Data.PazienteLuogonascita);
            Regex regexCatastale = new Regex("([A-Za-z]{1}[0-9]{3})");
            // Stays null when the pattern fails, but the method then throws, so any returned value
            // has matched the pattern.
            string catastale = null;
            if (!regexCatastale.IsMatch(nascitacatastale))
            {
                iserror = true;
                messaggio += "Luogo Nascita Paziente NON valido\n";
            }
            else
            {
                catastale = nascitacatastale;
            }

            // The health card number is pattern-checked only when it is present.
            if (!String.IsNullOrEmpty(Data.PazienteTesserasanitaria))
            {
                Regex regexTS = new Regex("([a-zA-Z0-9 ]{1,20})");
                if (!regexTS.IsMatch(Data.PazienteTesserasanitaria))
                {
                    iserror = true;
                    messaggio += "Tessera Sanitaria Paziente NON valido\n";
                }
            }
            //MEDICO COMPILATORE

            if (!Regexp.IsMatch(Data.MedicoCognome))
            {
                iserror = true;
                messaggio += "Cognome Medico NON valido\n";
            }

            if (!Regexp.IsMatch(Data.MedicoNome))
            {
                iserror = true;
                messaggio += "Nome Medico NON valido\n";
            }

            Regex regexNA = new Regex("([a-zA-Z0-9 -/,.]{3,50})");
            if (!regexNA.IsMatch(Data.MedicoIscrizionealbonumero))
            {
                iserror = true;
                messaggio += "Numero Iscrizione Medico NON valido\n";
            }

            Regex regexPA = new Regex("([a-zA-Z]{2})");
            if (!regexPA.IsMatch(Data.MedicoIscrizionealboprovincia))
            {
                iserror = true;
                messaggio += "Provincia Iscrizione Medico NON valido\n";
            }

            Regex regexASL = new Regex("([0-9]{6})");
            // Validates the region code and ASL joined, the same way InternalCreaCertificato
            // writes them as CodiceAsl. A null region code is concatenated as an empty string.
            if (!regexASL.IsMatch(Data.MedicoCodiceRegione + Data.PazienteAslappartenenza))
            {
                iserror = true;
                messaggio += "Asl Appartenenza Lavoratore NON valido\n";
            }

            // Shared by all the free-text fields, which are checked raw, before TrattaDato runs.
            // Optional texts are checked only when non-empty, while Diagnosi, which is mandatory
            // in CheckData, is always checked.
            Regex regex1000 = new Regex("([a-zA-Z0-9 /''.%,;:\\-]{1,1000})");
            
            if (!String.IsNullOrEmpty(Data.Anamnesi) && !regex1000.IsMatch(Data.Anamnesi))
            {
                iserror = true;
                messaggio += "Anamnesi NON valido\n";
            }
            if (!String.IsNullOrEmpty(Data.Obiettivita) && !regex1000.IsMatch(Data.Obiettivita))
            {
                iserror = true;
                messaggio += "Obiettività NON valido\n";
            }
            if (!regex1000.IsMatch(Data.Diagnosi))
            {
                iserror = true;
                messaggio += "Diagnosi NON valido\n";
            }
            if (!String.IsNullOrEmpty(Data.Altro) && !regex1000.IsMatch(Data.Altro))
            {
                iserror = true;
                messaggio += "Altro NON valido\n";
            }
            if (!String.IsNullOrEmpty(Data.Terapia) && !regex1000.IsMatch(Data.Terapia))
            {
                iserror = true;
                messaggio += "Terapia NON valido\n";
            }

            Regex regexLU = new Regex("([a-zA-Z ''.]{1,50})");
            if (!regex1000.IsMatch(Data.Luogo))
            {
                iserror = true;
                messaggio += "Luogo NON valido\n";
            } 
            Regex regexCI = new Regex("([a-zA-Z0-9]{1,5})");
            // Each ICD9 code is checked as entered, dots included. Because the pattern is
            // unanchored, a code passes if it contains at least one letter or digit.
            foreach (string codice in Data.CodiciICD9)
            {
                if (!regexCI.IsMatch(codice))
                {
                    iserror = true;
                    messaggio += "Codice ICD9 [" + codice + "] NON valido\n";
                }
            }
            
            if (iserror)
            {
                throw new Exception(messaggio);
            }

            // Reached only when no check failed; CreaCertificato passes this value on to
            // InternalCreaCertificato.
            return catastale;
        }
    }
}
