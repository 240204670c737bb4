/*
 * Validates a prescription described by a Publ_Impegnativa XML document against a remote
 * prescription service reached through Sist.Servizi, then registers the signed CDA document in the
 * background. CheckAndSetPrescription and CheckAndSetPrescriptionNSSN create and initialise the
 * shared Sist object when it is missing and parse the XML. They build the patient with
 * GeneraAssistitoSistDaPublImp or its NSSN twin, map prescription rows into service lines and call
 * the check service. When a code comes back, Task.Run hands the data to SendCdaAsync. SendCdaAsync
 * either delegates to PrescriptionProcessInvoker or creates, signs and registers the CDA itself,
 * and sends failures to HandleSendCdaError, which may queue a retry record under a static lock.
 * GetIupFromSist, the annulment methods and the XML builders reuse the same Sist object.
 */
using CVPServiceDemat = PridaLix.ServiceConnector.CVPServiceDemat;
using Beans.Commons;
using DAO.Millewin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data;
using System.Diagnostics;
using System.Net;
using PridaLix.ServiceConnector.CVPServiceDemat;
using PridaLix.ServiceConnector.CVPServiceDematNSSN;
using Elvetia.NORVATEC.Contract;
using log4net;
using System.Security;
using System.Linq;
using MilleBridge.Queue;
using PridaLix.ServiceConnector;
using System.Net.NetworkInformation;
using System.ServiceModel.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Eu.Teltaza.MilleCommons.Utility;
using Beans;
using System.Globalization;
using Eu.Teltaza.MilleCommons.Beans;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace PridaLix
{
    /// <summary>
    /// Implements the prescription contracts on one Main instance held in Sist. Every public entry
    /// point that talks to the service first creates and initialises that instance if it is
    /// missing, so callers can use a fresh object without setting Sist themselves.
    /// </summary>
    public class SistNorvatec : INorvatecSist, IDisposable, iNorvatecQC
    {
        /// <summary>
        /// The Sist property is shared by the synchronous checks and by the background CDA sends
        /// that read Sist.Servizi after the public method has returned. Replacing it while a send
        /// is running changes which instance that send uses.
        /// </summary>
        public Main Sist { get; set; }
        private static readonly ILog logger = LogManager.GetLogger(typeof(SistNorvatec));
        /// <summary>
        /// The lock object is static, so inserts into the retry queue are serialised across every
        /// instance and every background task, not just within one object.
        /// </summary>
        private static readonly object queueLock = new object();

        /// <summary>
        /// Builds a new, uninitialised Main for this single query instead of using Sist, so the
        /// answer does not depend on whether Sist has been set up.
        /// </summary>
        bool INorvatecSist.SmartCardAssente()
        {
            Main s = new Main();
            return s.SmartCardAssente();
        }

        /// <summary>
        /// Dispose has an empty body: disposing the object leaves Sist as it is, and any background
        /// send already started keeps running.
        /// </summary>
        void IDisposable.Dispose()
        {
        }

        /// <summary>
        /// Checks a standard prescription and reports the outcome only through the out parameters.
        /// The flow is: lazy init, offline shortcut, XML field mapping, then either FUORI_LEA, a
        /// locally generated IUP for collaborators, or a service check followed by a background CDA
        /// send.
        /// </summary>
        public void CheckAndSetPrescription(out Boolean isDemat,
            out string codAutenticazione,
            out string codIup,
            out string anomalie,
            out string nomeMedico,
            out string cognomeMedico,
            out string regionalInformation,
            out string comunicationForMemo,
            string publImpegnativa,
            string idMedicoPrescrittore,
            string codiceFiscaleOperatore,
            string codiceRegionaleOperatore,
            string codiceAsl,
            bool offline,
            bool iupDaCollaboratore,
            string xmlParams)
        {
            string cert;
            string nre;
            string nome;
            string cognome;

            // Every out value gets a default first because the method has several early returns.
            // Those paths, such as offline, leave isDemat false and everything except codIup
            // empty.
            isDemat = false;
            codAutenticazione = string.Empty;
            codIup = string.Empty;
            anomalie = string.Empty;
            nomeMedico = string.Empty;
            cognomeMedico = string.Empty;
            regionalInformation = string.Empty;
            comunicationForMemo = string.Empty;

            // Initialisation is skipped for collaborators because their path ends either in a
            // local IUP or in FUORI_LEA, and neither uses Sist. The Boolean passed here is false
            // and two nulls are passed, whatever those parameters mean inside Main.
            if (Sist == null && !iupDaCollaboratore)
            {
                Sist = new Main();
                Sist.InizializzaPridaLix(codiceFiscaleOperatore, codiceRegionaleOperatore, codiceAsl, false, null, null, true);
            }

            // Offline mode returns a locally generated IUP from the operator's regional code
            // before the XML is even parsed, so a malformed document is not detected in this mode.
            if (offline && !iupDaCollaboratore)
            {
                codIup = IUP.GeneraIUP(codiceRegionaleOperatore);
                return;
            }

            string num_prescrizioni = string.Empty;
            string descrPrescr = string.Empty;
            string tipo_visita = "A";
            string anchematiche = string.Empty;

            string codice_regionale_mmg = string.Empty;
            string testoQuesito = string.Empty;
            string motivo = string.Empty;
            enTipologiaPrescrizione tipologiaPrescrizione = enTipologiaPrescrizione.Farmaceutica;
            Boolean condizioneMinsan = false;
            Boolean condizioneCiclica = false;
            string nesCodificata = string.Empty;
            string motivoPrescr = string.Empty;
            string urgenza = string.Empty;
            string modoFarmacoStampato = string.Empty;

            // There is no try block around the parse or the navigation. If Publ_Impegnativa,
            // Elenco_impegnative or IMPEGNATIVA is missing, Element returns null and the next
            // Element call throws NullReferenceException to the caller.
            XDocument xmldoc = XDocument.Parse(publImpegnativa);
            XElement pazienteMittente = xmldoc.Element("Publ_Impegnativa").Element("Elenco_pazienti").Element("PAZIENTE");
            XElement impegnativa = xmldoc.Element("Publ_Impegnativa")
                .Element("Elenco_impegnative")
                .Element("IMPEGNATIVA");

            string data_prescrizione = Utility.ValueNull(impegnativa.Element("data_prescrizione"));
            string ora_prescrizione = Utility.ValueNull(impegnativa.Element("ora_prescrizione"));

            // A concesso_ssn value of exactly "false" sets condizioneMinsan up front. That skips
            // the whole line-building block and ends in the FUORI_LEA result without calling the
            // service.
            if (Utility.ValueNull(impegnativa.Element("concesso_ssn")) == "false")
                condizioneMinsan = true;

            // tipo_impegnativa is read through .Value, so it must be present. Its value selects
            // the branch: "F", "A" with RIC, "A" without RIC, or "V". Any other value builds no
            // lines but still reaches the service call.
            string tipologiaImpegnativa = impegnativa.Element("tipo_impegnativa").Value;
            string tipoRicetta = Utility.ValueNull(impegnativa.Element("tipo_ricetta"));
            string ottoPerRegione = Utility.ValueNull(impegnativa.Element("otto_per_regione"));
            string sraS = string.Empty;
            // The two flags give sraS. If marca_sra_r is "true", the result is "H" whatever
            // marca_sra_s says. Otherwise it is "S" only when marca_sra_s is "true" and
            // marca_sra_r is literally "false". All other combinations give an empty string.
            if (Utility.ValueNull(impegnativa.Element("marca_sra_s")) == "true" && Utility.ValueNull(impegnativa.Element("marca_sra_r")) == "false")
                sraS = "S";
            else if (Utility.ValueNull(impegnativa.Element("marca_sra_r")) == "true")
                sraS = "H";

            // Maps the urgency codes "1", "4", "8" and "D" to the letters P, D, B and U. Any other
            // value, including an empty one, sends an empty urgency.
            switch (Utility.ValueNull(impegnativa.Element("urgenza")))
            {
                case "1":
                    urgenza = "P";
                    break;
                case "4":
                    urgenza = "D";
                    break;
                case "8":
                    urgenza = "B";
                    break;
                case "D":
                    urgenza = "U";
                    break;
                default:
                    urgenza = "";
                    break;
            }

            string marca_oscurata = string.Empty;
            // Obscuring is passed as "1" only for an exact "true". Every other value gives an
            // empty string.
            if (Utility.ValueNull(impegnativa.Element("oscurata")) == "true")
                marca_oscurata = "1";

            // Takes the type code of the first PRESCRIZIONE_ACCERTAMENTO, then of the first
            // PRESCRIZIONE_VARIA. When both lists exist the second one wins. An exception from a
            // missing child element is caught and the earlier value stays. num_prescrizioni later
            // separates RIC from other A prescriptions and drives GetBrancaSIST.
            try
            {
                if (xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_accertamenti") != null)
                {
                    num_prescrizioni = xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_accertamenti").Element("PRESCRIZIONE_ACCERTAMENTO").Element("codice_mw_tipo_prescrizione").Value;
                }
                if (xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_varie") != null)
                {
                    num_prescrizioni = xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_varie").Element("PRESCRIZIONE_VARIA").Element("codice_mw_tipo_prescrizione").Value;
                }
            }
            catch (Exception ex)
            {
            }

            string annotazioneImpegnativa = string.Empty;

            // The patient is built before any branch. GeneraAssistitoSistDaPublImp catches its own
            // errors, so a partly filled object can reach the service.
            PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione assistito = GeneraAssistitoSistDaPublImp(tipoRicetta, xmldoc);
            List<PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta> prestazionePrescritte = null;

            // The time is taken from ora_prescrizione, joined to data_prescrizione with
            // ParseExact, moved back one minute and written as day/month/year with time. For
            // example, 10:30:00 becomes 10:29:00, and 00:00:30 becomes 23:59:30 on the previous
            // day. A FormatException from either parse is not caught here.
            DateTime d = Convert.ToDateTime(ora_prescrizione);
            d = DateTime.ParseExact(data_prescrizione + " " + d.TimeOfDay.ToString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            d = d.AddMinutes(-1);
            string data = d.ToString(@"dd/MM/yyyy HH\:mm\:ss");
            // The prescriber code sent to the service is the operator's regional code from the
            // caller.
            string codiceMedicoPrescrittore = codiceRegionaleOperatore;

            // The GP code comes from the patient's MMG block when it has a value. Otherwise it
            // falls back to the header's MEDICO_TITOLARE, and any missing element on that path is
            // caught and leaves the code empty.
            if (!string.IsNullOrEmpty(Utility.ValueNull(pazienteMittente.Element("MMG"))))
            {
                codice_regionale_mmg = Utility.ValueNull(pazienteMittente.Element("MMG").Element("codice_regionale_mmg"));
            }
            else
			{
				try
				{
					codice_regionale_mmg = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_TITOLARE").Element("MMG").Element("codice_regionale_mmg"));
	            }
                catch (Exception ex)
				{
				}
			}

            // Visit type "dd", in any letter case, becomes "D". Every other value, including an
            // empty one, becomes "A".
            tipo_visita = Utility.ValueNull(impegnativa.Element("tipo_visita"));
            if (tipo_visita != string.Empty)
            {
                if (tipo_visita.ToLower() == "dd")
                    tipo_visita = "D";
                else
                    tipo_visita = "A";
            }
            else
                tipo_visita = "A";

            // The GP code is cleared when it equals the prescriber code, so it is sent only when
            // the two doctors differ.
            if (codice_regionale_mmg == codiceMedicoPrescrittore)
                codice_regionale_mmg = "";

            #region BENEFICIO_NON_RICONOSCIUTO
            // Line building runs only while condizioneMinsan is still false. The rows below can
            // set it to true as they go, which makes the final result FUORI_LEA even though the
            // remaining rows are still mapped.
            if (!condizioneMinsan)
            {
                #region FARMACEUTICA

                if (tipologiaImpegnativa == "F")
                {
                    #region PARAMETRI FARMACOLOGICA

                    // An empty exemption box is sent as "NES00".
                    nesCodificata = Utility.ValueNull(impegnativa.Element("riquadro_numero_esenzione"));

                    if (String.IsNullOrEmpty(nesCodificata))
                    {
                        nesCodificata = "NES00";
                    }

                    tipologiaPrescrizione = enTipologiaPrescrizione.Farmaceutica;
                    // Rows are collected from the whole document. Each row's io_id_prescrizione is
                    // matched to one PRESCRIZIONE_FARMACO. If two share the id, SingleOrDefault
                    // throws. If none matches, prescrizione is null and the next Element call
                    // throws NullReferenceException.
                    List<XElement> righeImpegnativa = xmldoc.Descendants("RIGA_IMPEGNATIVA").Select(r => r).ToList();
                    if (righeImpegnativa.Count > 0)
                    {
                        //Indicazione del tipo di nota cuf multiplo
                        prestazionePrescritte = new List<PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta>();
                        // The counter holds the row position so that nota_cuf_1 can apply to the
                        // first row and nota_cuf_2 to the second.
                        int c = 0;
                        foreach (XElement riga in righeImpegnativa)
                        {
                            PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta prestazionePrescritta = new PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta();
                            string idPrescrizione = riga.Attribute("io_id_prescrizione").Value;
                            XElement prescrizione = xmldoc.Descendants("PRESCRIZIONE_FARMACO")
                                .Where(r => r.Attribute("io_id_prescrizione").Value == idPrescrizione).SingleOrDefault();


                            // If codice_atc is empty, or its first character is a digit,
                            // condizioneMinsan is set and the whole prescription ends as
                            // FUORI_LEA. A code starting with a letter leaves the flag as it was.
                            if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("codice_atc"))))
                            {
                                int i;
                                if (Int32.TryParse(Utility.ValueNull(prescrizione.Element("codice_atc")).Substring(0, 1), out i))
                                    condizioneMinsan = true;
                            }
                            else
                                condizioneMinsan = true;

                            modoFarmacoStampato = Utility.ValueNull(prescrizione.Element("modo_farmaco_stampato"));
                            // The ministerial code is sent only when it is present and
                            // modo_farmaco_stampato contains "M". Otherwise codPrestazione is
                            // empty, and the equivalence-group rule below then fills
                            // codGruppoEquivalenza.
                            if (Utility.ValueNull(prescrizione.Element("codice_minsan")).Length > 0 && modoFarmacoStampato.Contains("M"))
                                prestazionePrescritta.codPrestazione = Utility.ValueNull(prescrizione.Element("codice_minsan"));
                            else
                                prestazionePrescritta.codPrestazione = "";


                            // The note starts from the impegnativa's motivo, which every row
                            // shares.
                            prestazionePrescritta.nota = Utility.ValueNull(impegnativa.Element("motivo"));

                            #region annotazioni terapia
                            // When the impegnativa has an annotazione_terapia, the row's own
                            // annotazione_terapia is added after any existing note, separated by "
                            // - ".
                            if (!string.IsNullOrEmpty(Utility.ValueNull(impegnativa.Element("annotazione_terapia"))))
                            {

                                prestazionePrescritta.nota = (prestazionePrescritta.nota.Length > 0 ? prestazionePrescritta.nota + " - " : "") + Utility.ValueNull(prescrizione.Element("annotazione_terapia"));
                            }
                            // Posologia is added only if the note does not already contain that
                            // text. For example, note "X - 1 cp" with posologia "1 cp" stays
                            // unchanged.
                            if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("posologia"))))
                            {
                                string posologia = Utility.ValueNull(prescrizione.Element("posologia"));
                                if (!prestazionePrescritta.nota.Contains(posologia))
                                {
                                    prestazionePrescritta.nota += " - " + posologia;
                                }
                            }
                            #endregion annotazioni terapia

                            #region numero del piano farmaceutica attuativo
                            // Only the first row with piano_da_inviare "true" and a non-empty
                            // piano_numero sets the plan annotation. Once it is set, the
                            // empty-check stops later rows from replacing it.
                            if (string.IsNullOrEmpty(annotazioneImpegnativa) && Utility.ValueNull(prescrizione.Element("piano_da_inviare")) == "true" && !string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("piano_numero"))))
                            {
                                annotazioneImpegnativa = Utility.ValueNull(prescrizione.Element("piano_numero"));
                            }
                            #endregion numero del piano farmaceutica attuativo

                            // Decoding comes first so that encoded angle brackets turn into real
                            // ones, and the Regex then turns every "<" or ">" into a space. In the
                            // other order, decoded brackets would survive.
                            prestazionePrescritta.nota = System.Web.HttpUtility.HtmlDecode(prestazionePrescritta.nota);
                            prestazionePrescritta.nota = Regex.Replace(prestazionePrescritta.nota, "[<>]", " ");

                            prestazionePrescritta.notaCUF = Utility.ValueNull(prescrizione.Element("nota_cuf_assegnata"));

                            // The PHT override applies only to the first row when nota_cuf_1 is
                            // PHT and only to the second row when nota_cuf_2 is PHT. It replaces
                            // the row's assigned note.
                            if (Utility.ValueNull(impegnativa.Element("nota_cuf_1")) == "PHT" && c == 0)
                            {
                                prestazionePrescritta.notaCUF = "PHT";
                            }

                            if (Utility.ValueNull(impegnativa.Element("nota_cuf_2")) == "PHT" && c == 1)
                            {
                                prestazionePrescritta.notaCUF = "PHT";
                            }

                            // A lone "." is cleared. Any other non-empty note is left-padded with
                            // zeros to three characters: "1" becomes "001", "PHT" stays as it is,
                            // and longer values are not cut.
                            if (prestazionePrescritta.notaCUF == ".")
                                prestazionePrescritta.notaCUF = "";
                            else if (prestazionePrescritta.notaCUF != "")
                                prestazionePrescritta.notaCUF = prestazionePrescritta.notaCUF.PadLeft(3, '0');

                            prestazionePrescritta.quantitaPrescritta = Utility.ValueNull(riga.Element("quantita"));
                            // The non-substitution reason defaults to "4". For names containing
                            // "®" it becomes the first character of the impegnativa's sintesi when
                            // sintesi is non-empty, and only those rows get codMotivoNonSost set.
                            string motivo_prescr = "4";


                            if (Utility.ValueNull(prescrizione.Element("nome_prescrizione")).Contains("®"))
                            {
                                if (Utility.ValueNull(impegnativa.Element("sintesi")).Length > 0)
                                {
                                    motivo_prescr = Utility.ValueNull(impegnativa.Element("sintesi"));
                                    motivo_prescr = motivo_prescr.Substring(0, 1);
                                }
                                prestazionePrescritta.codMotivoNonSost = motivo_prescr;
                            }


                            // The equivalence group is set under two conditions. The first is no
                            // ministerial code or a mode of exactly "A". The second, since &&
                            // binds tighter than ||, is (mode contains "M" and the name has no
                            // "®") or a reason other than "4". Both tests write the same value, so
                            // either one is enough.
                            if (string.IsNullOrEmpty(prestazionePrescritta.codPrestazione) || modoFarmacoStampato == "A")
                            {
                                prestazionePrescritta.codGruppoEquivalenza = Utility.ValueNull(prescrizione.Element("codice_equivalenza"));
                            }
                            if (modoFarmacoStampato.Contains("M") && !Utility.ValueNull(prescrizione.Element("nome_prescrizione")).Contains("®")
                                    || motivo_prescr != "4")
                            {
                                prestazionePrescritta.codGruppoEquivalenza = Utility.ValueNull(prescrizione.Element("codice_equivalenza"));
                            }

                            prestazionePrescritte.Add(prestazionePrescritta);
                            c++;
                        }
                    }
                    #endregion PARAMETRI FARMACOLOGICA
                }
                #endregion FARMACEUTICA

                #region SPECIALISTICA

                else if (tipologiaImpegnativa == "A" && num_prescrizioni == "RIC")
                {
                    // For a hospital admission (A with RIC), no lines are built and the call
                    // passes a null list. motivo and sintesi are decoded and their angle brackets
                    // replaced, and the exemption is forced to "NES00".
                    tipologiaPrescrizione = enTipologiaPrescrizione.Ricovero;
                    motivo = Utility.ValueNull(impegnativa.Element("motivo"));
                    motivo = System.Web.HttpUtility.HtmlDecode(motivo);
                    motivo = Regex.Replace(motivo, "[<>]", " ");

                    testoQuesito = Utility.ValueNull(impegnativa.Element("sintesi"));
                    testoQuesito = System.Web.HttpUtility.HtmlDecode(testoQuesito);
                    testoQuesito = Regex.Replace(testoQuesito, "[<>]", " ");

                    descrPrescr = Transcode.GetBrancaSIST(num_prescrizioni);
                    nesCodificata = "NES00";
                }

                else if (tipologiaImpegnativa == "A" && num_prescrizioni != "RIC" || tipologiaImpegnativa == "V")
                {
                    // This branch runs for "A" without RIC or for "V", since && binds tighter than
                    // ||. "V" rows are looked up among PRESCRIZIONE_VARIA elements, "A" rows among
                    // PRESCRIZIONE_ACCERTAMENTO.
                    string tipoPrescrizione = string.Empty;
                    if (tipologiaImpegnativa == "V")
                        tipoPrescrizione = "PRESCRIZIONE_VARIA";
                    else
                        tipoPrescrizione = "PRESCRIZIONE_ACCERTAMENTO";

                    #region PARAMETRI SPECIALISTICA

                    tipologiaPrescrizione = enTipologiaPrescrizione.Specialistica;

                    string sintesi = Utility.ValueNull(impegnativa.Element("sintesi"));
                    string motivoAccertamento = Utility.ValueNull(impegnativa.Element("motivo"));
                    // The single & evaluates both tests. Sintesi and motivo are joined as "sintesi
                    // - motivo" when both are present; otherwise whichever one is present is used,
                    // and the reason stays empty when both are empty.
                    if (!string.IsNullOrEmpty(sintesi) & !string.IsNullOrEmpty(motivoAccertamento))
                    {
                        motivoPrescr = sintesi + " - " + motivoAccertamento;
                    }
                    else if (!string.IsNullOrEmpty(sintesi))
                    {
                        motivoPrescr = sintesi;
                    }
                    else if (!string.IsNullOrEmpty(motivoAccertamento))
                    {
                        motivoPrescr = motivoAccertamento;
                    }

                    motivoPrescr = System.Web.HttpUtility.HtmlDecode(motivoPrescr);
                    motivoPrescr = Regex.Replace(motivoPrescr, "[<>]", " ");

                    descrPrescr = Transcode.GetBrancaSIST(num_prescrizioni);
                    nesCodificata = Utility.ValueNull(impegnativa.Element("riquadro_numero_esenzione"));

                    if (string.IsNullOrEmpty(nesCodificata))
                    {
                        nesCodificata = "NES00";
                    }

                    // An empty branch description from GetBrancaSIST sets condizioneMinsan. That
                    // skips the lines and makes the result FUORI_LEA.
                    if (descrPrescr == "")
                    {
                        condizioneMinsan = true;
                    }

                    if (!condizioneMinsan)
                    {
                        // RIGA_PRELIEVO rows are added after the RIGA_IMPEGNATIVA rows. Both kinds
                        // are matched to prescriptions by io_id_prescrizione in the same way.
                        List<XElement> righeImpegnativa = xmldoc.Descendants("RIGA_IMPEGNATIVA").Select(r => r).ToList();
                        List<XElement> righePrelievo = xmldoc.Descendants("RIGA_PRELIEVO").Select(r => r).ToList();
                        if (righePrelievo != null) righeImpegnativa.AddRange(righePrelievo);

                        if (righeImpegnativa.Count > 0)
                        {
                            prestazionePrescritte = new List<PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta>();
                            foreach (XElement riga in righeImpegnativa)
                            {
                                PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta prestazionePrescritta = new PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta();
                                string idPrescrizione = riga.Attribute("io_id_prescrizione").Value;
                                XElement prescrizione = xmldoc.Descendants(tipoPrescrizione)
                                    .Where(r => r.Attribute("io_id_prescrizione").Value == idPrescrizione).SingleOrDefault();

                                // The ICD9 code is looked up once. The first row whose
                                // prescription has io_id_problema, while opzione_icd9_su_acc is
                                // "1", fills anchematiche, and the empty-check skips the lookup
                                // for later rows.
                                string id_problema = Utility.ValueNull(prescrizione.Attribute("io_id_problema"));
                                if (!string.IsNullOrEmpty(id_problema) && Utility.ValueNull(impegnativa.Element("opzione_icd9_su_acc")) == "1" && anchematiche == string.Empty)
                                    anchematiche = GetCodiceIcd9DaProblema(xmldoc, id_problema);

                                // The catalogue code is read from the CODICE_PRESCRIZIONE child
                                // "codice", but only when the text of CODICE_PRESCRIZIONE is
                                // longer than four characters.
                                if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("CODICE_PRESCRIZIONE")))
                                        && Utility.ValueNull(prescrizione.Element("CODICE_PRESCRIZIONE")).Length > 4)
                                {
                                    prestazionePrescritta.codCatalogoPrescr = Utility.ValueNull(prescrizione.Element("CODICE_PRESCRIZIONE").Element("codice"));
                                }
                                prestazionePrescritta.codPrestazione = Utility.ValueNull(prescrizione.Element("codice_nomenclatore_tariffario"));

                                // A name starting with "D.S. " replaces the shared branch
                                // description with the two-argument lookup. Since descrPrescr
                                // covers the whole prescription, one matching row changes it for
                                // all rows.
                                if (Utility.ValueNull(prescrizione.Element("nome_prescrizione")).StartsWith("D.S. "))
                                    descrPrescr = Transcode.GetBrancaSIST(num_prescrizioni, true);

                                // condizioneCiclica is true when sedute is non-empty and not "0".
                                // Each row overwrites it, so the last row decides the value sent.
                                if (prestazionePrescritta.codPrestazione != null)
                                {
                                    condizioneCiclica = (!string.IsNullOrEmpty(Utility.ValueNull(riga.Element("sedute")))
                                        && Utility.ValueNull(riga.Element("sedute")) != "0");
                                }

                                // The note comes from annotazione_accertamento and is cut to its
                                // first 60 characters.
                                prestazionePrescritta.nota = Utility.ValueNull(prescrizione.Element("annotazione_accertamento"));
                                if (prestazionePrescritta.nota.Length > 60)
                                    prestazionePrescritta.nota = prestazionePrescritta.nota.Substring(0, 60);
                                prestazionePrescritta.notaCUF = "";

                                // The cycle type falls back to "N" if numero_cicli or max_cicli
                                // does not parse as an integer. Quantity rules: for "N", use the
                                // cycle count, or quantita when the count is 0. For "G" or "C"
                                // with a positive count, use the ceiling of quantita divided by
                                // max_cicli, so quantita 10 and max_cicli 3 gives 4. Every other
                                // case uses quantita.
                                string typeCiclical = Utility.ValueNull(prescrizione.Element("tipo_ciclo"));
                                int ciclical = 0;
                                if (!Int32.TryParse(Utility.ValueNull(prescrizione.Element("numero_cicli")), out ciclical))
                                    typeCiclical = "N";
                                int intervalDay = 0;
                                if (!Int32.TryParse(Utility.ValueNull(prescrizione.Element("max_cicli")), out intervalDay))
                                    typeCiclical = "N";

                                if (typeCiclical == "N")
                                {
                                    prestazionePrescritta.quantitaPrescritta = ciclical.ToString();
                                }
                                if (typeCiclical == "N" && Convert.ToInt16(ciclical) == 0)
                                {
                                    prestazionePrescritta.quantitaPrescritta = Utility.ValueNull(riga.Element("quantita"));
                                }
                                else if (typeCiclical == "G" || typeCiclical == "C")
                                {
                                    if (Convert.ToInt16(ciclical) > 0)
                                    {
                                        // The explicit double cast on the XElement throws when
                                        // quantita is missing or not numeric, and nothing in this
                                        // method catches it.
                                        int quantitaPrescritta = (int)Math.Ceiling((double)riga.Element("quantita") / (double)intervalDay);
                                        prestazionePrescritta.quantitaPrescritta = quantitaPrescritta.ToString();
                                    }
                                    else
                                    {
                                        prestazionePrescritta.quantitaPrescritta = Utility.ValueNull(riga.Element("quantita"));
                                    }
                                }
                                else
                                {
                                    prestazionePrescritta.quantitaPrescritta = Utility.ValueNull(riga.Element("quantita"));
                                }
                                prestazionePrescritta.codGruppoEquivalenza = "";                                
                                // The access type starts from pngla and is overridden by the
                                // impegnativa's sra_a values 2 and 3.
                                string tipoAccesso = Utility.ValueNull(prescrizione.Element("pngla"));
                                if (Utility.ValueNull(impegnativa.Element("sra_a")) == "2")
                                {
                                    tipoAccesso = "0"; // Differito
                                }
                                if (Utility.ValueNull(impegnativa.Element("sra_a")) == "3")
                                {
                                    tipoAccesso = "1"; // Immediato
                                }
                                prestazionePrescritta.tipoAccesso = tipoAccesso;
                                // numSedute is copied from the row's sedute as raw text.
                                prestazionePrescritta.numSedute = Utility.ValueNull(riga.Element("sedute"));
                                prestazionePrescritte.Add(prestazionePrescritta);
                            }
                        }

                    }
                    #endregion PARAMETRI SPECIALISTICA
                }
                #endregion SPECIALISTICA
            }
            #endregion BENEFICIO_NON_RICONOSCIUTO

            // The service is called only when no rule set condizioneMinsan. Otherwise the outputs
            // become isDemat false, an empty IUP and the anomaly FUORI_LEA.
            if (!condizioneMinsan)
            {
                // Collaborators get a locally generated IUP here without any service call, so
                // Sist, which was not initialised for them, is not used.
                if (iupDaCollaboratore)
                {
                    codIup = IUP.GeneraIUP(codiceRegionaleOperatore);
                    return;
                }

                // Arguments are positional and must match the service signature in order. The
                // three string.Empty values and the GP code sit between the lines and the branch
                // description.
                Sist.Servizi.New_ChkPrescrizioneDemat(out isDemat,
                    out codAutenticazione,
                    out codIup,
                    out anomalie,
                    out nomeMedico,
                    out cognomeMedico,
                    out regionalInformation,
                    out comunicationForMemo,
                    assistito,
                    tipologiaPrescrizione,
                    data,
                    codiceMedicoPrescrittore,
                    condizioneCiclica,
                    nesCodificata,
                    prestazionePrescritte,
                    string.Empty,
                    string.Empty,
                    codice_regionale_mmg,
                    string.Empty,
                    descrPrescr,
                    motivo,
                    testoQuesito,
                    tipoRicetta,
                    marca_oscurata,
                    urgenza,
                    tipo_visita,
                    anchematiche,
                    motivoPrescr,
                    sraS,
                    ottoPerRegione,
                    annotazioneImpegnativa);

                // The background send starts when either an IUP or an authentication code came
                // back. Anomalies alone do not start it.
                if (!string.IsNullOrEmpty(codIup) ||
                        !string.IsNullOrEmpty(codAutenticazione))
                {
                    // C# does not allow out parameters inside a lambda, so the returned values are
                    // copied to locals for the closure.
                    cert = codAutenticazione;
                    nre = codIup;
                    nome = nomeMedico;
                    cognome = cognomeMedico;

                    // The task is fire-and-forget: the method returns before the CDA is built.
                    // SendCdaAsync handles its own errors through HandleSendCdaError, so this
                    // catch only logs what escapes that.
                    Task.Run(() =>
                    {
                        try
                        {
                            SendCdaAsync(
                                cert,
                                nre,
                                nome,
                                cognome,
                                publImpegnativa,
                                codiceFiscaleOperatore,
                                codiceAsl,
                                codiceMedicoPrescrittore,
                                false,
                                string.Empty,
                                string.Empty,
                                xmlParams);
                        }

                        catch (Exception ex)
                        {
                            logger.Error("Errore in SendCdaAsync", ex);
                        }
                    });

                    // The message is logged as soon as the task is scheduled, before the send
                    // finishes or fails.
                    logger.Info("Invio CDA avviato in background");
                }
            }
            else
            {
                isDemat = false;
                codIup = "";
                anomalie = "FUORI_LEA";
            }
        }


        /// <summary>
        /// Checks a prescription through the NSSN service, which returns an NRBE, its PIN, a
        /// transaction protocol, a timestamp and a print stream. Unlike the standard path, there is
        /// no FUORI_LEA rule and the doctor's address and contact are sent. A send starts only when
        /// an NRBE is returned.
        /// </summary>
        public void CheckAndSetPrescriptionNSSN(out Boolean isDemat,
            out string codAutenticazione,
            out string codIup,
            out string anomalie,
            out string nomeMedico,
            out string cognomeMedico,
            out string regionalInformation,
            out string comunicationForMemo,
            out string nrbe,
            out string pinNrbe,
            out string dateTimeOfTransaction,
            out byte[] printStream,
            string publImpegnativa,
            string idMedicoPrescrittore,
            string codiceFiscaleOperatore,
            string codiceRegionaleOperatore,
            string codiceAsl,
            bool offline,
            bool iupDaCollaboratore,
            string xmlParams)

        {
            // These locals exist only so the lambda below can capture copies, because out
            // parameters cannot be used inside it.
            string localCodAutenticazione;
            string localNrbe;
            string localNomeMedico;
            string localCognomeMedico;
            byte[] localPrintStream;
            string localProtocolloTransazione;
            isDemat = false;
            codAutenticazione = string.Empty;
            codIup = string.Empty;
            anomalie = string.Empty;
            nomeMedico = string.Empty;
            cognomeMedico = string.Empty;
            regionalInformation = string.Empty;
            comunicationForMemo = string.Empty;
            printStream = null;
            nrbe = string.Empty;
            pinNrbe = string.Empty;
            dateTimeOfTransaction = string.Empty;

            if (Sist == null && !iupDaCollaboratore)
            {
                Sist = new Main();
                Sist.InizializzaPridaLix(codiceFiscaleOperatore, codiceRegionaleOperatore, codiceAsl, false, null, null, true);
            }

            if (offline && !iupDaCollaboratore)
            {
                codIup = IUP.GeneraIUP(codiceRegionaleOperatore);
                return;
            }

            string data;
            enTipologiaPrescrizione tipologiaPrescrizione = enTipologiaPrescrizione.Farmaceutica;
            string tipoErogazione = string.Empty;
            string pdfPrescrizione = string.Empty;
            // codiceFiscaleUtente stays null and pdfPrescrizione stays empty. Both are passed to
            // the service as they are.
            string idPrimoContattoMedico = null;
            string indirizzoMedicoPrescrittore = null;
            string contattoMedicoPrescrittore = null;
            string qualificaMedicoPrescrittore = null;
            string codiceFiscaleUtente = null;
            string protocollotransazione = string.Empty;

            XDocument xmldoc = XDocument.Parse(publImpegnativa);
            XElement impegnativa = xmldoc.Element("Publ_Impegnativa")
                .Element("Elenco_impegnative")
                .Element("IMPEGNATIVA");
            string dataPrescrizione = Utility.ValueNull(impegnativa.Element("data_prescrizione"));
            string oraPrescrizione = Utility.ValueNull(impegnativa.Element("ora_prescrizione"));

            // The doctor's address and phone are read from Intestazione/MEDICO_INTESTATARIO/MMG.
            // If any intermediate element is missing, the chained Element calls throw
            // NullReferenceException, which is not caught here.
            string campoIndirizzo = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("DOMICILIO").Element("INDIRIZZO").Element("via_piazza"));
            string campoNumCiv = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("DOMICILIO").Element("INDIRIZZO").Element("numero_civico"));
            string campoCap = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("DOMICILIO").Element("INDIRIZZO").Element("cap"));
            string campoComune = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("DOMICILIO").Element("INDIRIZZO").Element("comune"));
            string campoSiglaProv = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("DOMICILIO").Element("INDIRIZZO").Element("sigla_provincia"));
            string campoTel = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("PERSONA").Element("telefono"));
            string campoTelCell = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("PERSONA").Element("telefono_cellulare"));
            // The landline is preferred, and the mobile number is used only when the landline is
            // empty.
            string campoContatto = string.IsNullOrEmpty(campoTel) ? campoTelCell : campoTel;
            idPrimoContattoMedico = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("numero_iscrizione_albo"));
            // The address is sent as "street, number|postcode|town|province code", with pipes
            // between the parts.
            indirizzoMedicoPrescrittore = campoIndirizzo + ", " + campoNumCiv + "|" + campoCap + "|" + campoComune + "|" + campoSiglaProv;
            // Any "+39" inside the number is removed and "+39|" is put in front, so a number that
            // already has the prefix does not get it twice.
            contattoMedicoPrescrittore = "+39|" + campoContatto.Replace("+39", "");
            qualificaMedicoPrescrittore = Utility.ValueNull(xmldoc.Element("Publ_Impegnativa").Element("Intestazione").Element("MEDICO_INTESTATARIO").Element("MMG").Element("titoli_professionali"));

            string tipologiaImpegnativa = impegnativa.Element("tipo_impegnativa").Value;
            string tipoRicetta = Utility.ValueNull(impegnativa.Element("tipo_ricetta"));

            // Same logic as in CheckAndSetPrescription: the PRESCRIZIONE_VARIA type code overrides
            // the PRESCRIZIONE_ACCERTAMENTO one, and missing elements are caught.
            try
            {
                if (xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_accertamenti") != null)
                {
                    tipoErogazione = xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_accertamenti").Element("PRESCRIZIONE_ACCERTAMENTO").Element("codice_mw_tipo_prescrizione").Value;
                }
                if (xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_varie") != null)
                {
                    tipoErogazione = xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_varie").Element("PRESCRIZIONE_VARIA").Element("codice_mw_tipo_prescrizione").Value;
                }
            }
            catch (Exception ex)
            {
            }

            PridaLix.ServiceConnector.CVPServiceDematNSSN.assistitoPrescrizione assistito = GeneraAssistitoSistDaPublImpNSSN(tipoRicetta, xmldoc);
            PridaLix.ServiceConnector.CVPServiceDematNSSN.prestazioniPrescritteNSSN prestazionePrescritte = null;

            // Same time derivation as the standard check: date plus time of day, shifted back one
            // minute.
            DateTime d = Convert.ToDateTime(oraPrescrizione);
            d = DateTime.ParseExact(dataPrescrizione + " " + d.TimeOfDay.ToString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            d = d.AddMinutes(-1);
            data = d.ToString(@"dd/MM/yyyy HH\:mm\:ss");
            string codiceMedicoPrescrittore = codiceRegionaleOperatore;

            // Only "F" prescriptions get lines. For "A" with RIC only the type is set, and every
            // other type keeps Farmaceutica with a null line list.
            if (tipologiaImpegnativa == "F")
            {
                tipologiaPrescrizione = enTipologiaPrescrizione.Farmaceutica;
                List<XElement> righeImpegnativa = xmldoc.Descendants("RIGA_IMPEGNATIVA").Select(r => r).ToList();
                if (righeImpegnativa.Count > 0)
                {
                    prestazionePrescritte = new PridaLix.ServiceConnector.CVPServiceDematNSSN.prestazioniPrescritteNSSN();
                    foreach (XElement riga in righeImpegnativa)
                    {
                        string idPrescrizione = riga.Attribute("io_id_prescrizione").Value;
                        XElement prescrizione = xmldoc.Descendants("PRESCRIZIONE_FARMACO")
                            .Where(r => r.Attribute("io_id_prescrizione").Value == idPrescrizione).SingleOrDefault();
                        PridaLix.ServiceConnector.CVPServiceDematNSSN.prestazionePrescrittaNSSN prestazionePrescritta = new PridaLix.ServiceConnector.CVPServiceDematNSSN.prestazionePrescrittaNSSN();
                        // A name containing "·" leaves the product code and description unset,
                        // even when they exist in the XML.
                        if(!Utility.ValueNull(prescrizione.Element("nome_prescrizione")).Contains("·"))
						{
							if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("codice_minsan"))))
							{
	                            prestazionePrescritta.codProdPrest = Utility.ValueNull(prescrizione.Element("codice_minsan"));
							}
							if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("nome_prescrizione"))))
							{
								prestazionePrescritta.descrProdPrest = Utility.ValueNull(prescrizione.Element("nome_prescrizione"));
							}
						}

                        string motivo_prescr = "4";
                        // A "®" name marks the line as non-substitutable: nonSost becomes "1" and
                        // the reason is the first character of sintesi, or "4" when sintesi is
                        // empty.
                        if (Utility.ValueNull(prescrizione.Element("nome_prescrizione")).Contains("®"))
                        {
                            if (Utility.ValueNull(impegnativa.Element("sintesi")).Length > 0)
                            {
                                motivo_prescr = Utility.ValueNull(impegnativa.Element("sintesi"));
                                motivo_prescr = motivo_prescr.Substring(0, 1);
                            }
                            prestazionePrescritta.codMotivazNonSost = motivo_prescr;
                            prestazionePrescritta.nonSost = "1";
                        }
                        // The equivalence group and its description are sent only for lines that
                        // were not marked non-substitutable.
                        if (prestazionePrescritta.nonSost != "1")
                        {
                            prestazionePrescritta.codGruppoEquival = Utility.ValueNull(prescrizione.Element("codice_equivalenza"));
                            prestazionePrescritta.descrGruppoEquival = Utility.ValueNull(prescrizione.Element("nome_equivalenza"));
                        }
                        // tdl is sent as "1" only for an exact "true" and as "0" for anything
                        // else.
                        prestazionePrescritta.tdl = Utility.ValueNull(prescrizione.Element("tdl")).Equals("true") ? "1" : "0";
                        if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("annotazione_terapia"))))
                        {
                            prestazionePrescritta.descrTestoLiberoNote = Utility.ValueNull(prescrizione.Element("annotazione_terapia"));
                        }

                        if (!string.IsNullOrEmpty(Utility.ValueNull(riga.Element("quantita"))))
                        {
                            prestazionePrescritta.quantita = Utility.ValueNull(riga.Element("quantita"));
                        }
                        if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("posologia"))))
                        {
                            prestazionePrescritta.posologia = Utility.ValueNull(prescrizione.Element("posologia"));
                        }

                        // Treatment duration, way of use and pharmaceutical preparation are always
                        // sent empty.
                        prestazionePrescritta.durataTrattamento = string.Empty;
                        prestazionePrescritta.modalitaImpiego = string.Empty;
                        prestazionePrescritta.preparazFarmaceutica = string.Empty;
                        if (!string.IsNullOrEmpty(Utility.ValueNull(riga.Element("numero_ripetibilita"))))
                        {
                            prestazionePrescritta.numRipetibilita = Utility.ValueNull(riga.Element("numero_ripetibilita"));
                        }
                        if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("mesi_validita"))))
                        {
                            prestazionePrescritta.validitaFarm = Utility.ValueNull(prescrizione.Element("mesi_validita"));
                        }

                        prestazionePrescritta.prescrizione1 = "";
                        prestazionePrescritta.prescrizione2 = "";
                        prestazionePrescritte.Add(prestazionePrescritta);
                    }
                }
            }

            else if (tipologiaImpegnativa == "A" && tipoErogazione == "RIC")
            {
                tipologiaPrescrizione = enTipologiaPrescrizione.Ricovero;
            }

            // Collaborators get a local IUP here after the lines are built, with no NSSN call.
            // Sist was not initialised for them.
            if (iupDaCollaboratore)
            {
                codIup = IUP.GeneraIUP(codiceRegionaleOperatore);
                return;
            }

            // The NSSN call does not return an authentication code, so codAutenticazione stays
            // empty and the background send receives an empty value for it.
            Sist.Servizi.ChkPrescrizioneDematNSSN(
                out isDemat,
                out nrbe,
                out pinNrbe,
                out protocollotransazione,
                out anomalie,
                out nomeMedico,
                out cognomeMedico,
                out regionalInformation,
                out comunicationForMemo,
                out dateTimeOfTransaction,
                out printStream,
                assistito,
                tipologiaPrescrizione,
                data,
                codiceMedicoPrescrittore,
                prestazionePrescritte,
                string.Empty,
                string.Empty,
                pdfPrescrizione,
                idPrimoContattoMedico,
                indirizzoMedicoPrescrittore,
                contattoMedicoPrescrittore,
                qualificaMedicoPrescrittore,
                codiceFiscaleUtente);

            // A send starts only when an NRBE came back. The print stream, when present, is passed
            // to SendCdaAsync as Base64 text in the PDF parameter.
            if (!string.IsNullOrEmpty(nrbe))
            {
                localNrbe = nrbe;
                localProtocolloTransazione = protocollotransazione;
                localCodAutenticazione = codAutenticazione;
                localNomeMedico = nomeMedico;
                localCognomeMedico = cognomeMedico;
                localPrintStream = printStream;

                Task.Run(() =>
                {
                    try
                    {
                        SendCdaAsync(
                            localCodAutenticazione,
                            localNrbe,
                            localNomeMedico,
                            localCognomeMedico,
                            publImpegnativa,
                            codiceFiscaleOperatore,
                            codiceAsl,
                            codiceMedicoPrescrittore,
                            true,
                            localPrintStream == null
                                ? string.Empty
                                : Convert.ToBase64String(localPrintStream),
                            localProtocolloTransazione,
                            xmlParams);
                    }

                    catch (Exception ex)
                    {
                        logger.Error("Errore in SendCdaAsync NSSN", ex);
                    }
                });
            }
        }

        /// <summary>
        /// Runs on the calling thread even though the name suggests otherwise. It wraps
        /// Main.SignCda with thread-id debug lines, and the finally block writes the end line even
        /// when signing throws.
        /// </summary>
        private byte[] SignCdaAsync(string cda)
        {
            try
            {
                logger.Debug("Inizio firma CDA - Thread: " + System.Threading.Thread.CurrentThread.ManagedThreadId);
                return Main.SignCda(cda);
            }
            finally
            {
                logger.Debug("Fine firma CDA - Thread: " + System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
        }

        /// <summary>
        /// Decides whether a failed CDA send is queued for retry. Faults, listed codes, network and
        /// timeout types, cancellation, certificate and PIN errors are queued; everything else is
        /// only logged. Either way the exception is logged once more at the end.
        /// </summary>
        private void HandleSendCdaError(
            Exception ex,
            string xmlParams,
            byte[] cda2_signed,
            bool isNSSN,
            Dictionary<string, QueueParameter> parametri
        )
        {
            string err_GateAggr = string.Empty;

            // The listed codes are compared with the FaultException code name taken below. A
            // non-fault exception leaves err_GateAggr empty and never matches them.
            List<string> errCodes = new List<string>(
                "E000256,E000257,E000258,E000318,E000319,E000320,E000321,E000322,E100000,E000001".Split(','));

            if (ex is FaultException fex && fex.Code != null && !string.IsNullOrEmpty(fex.Code.Name))
                err_GateAggr = fex.Code.Name;

            // Most message checks lower-case the text first, but "SIGN_ERROR" and "WSS1710" must
            // match in their exact case. " pin " needs a space on each side, so a word that merely
            // contains "pin" does not match.
            bool shouldEnqueue =
                ex.Message.ToLower().Contains("azione annullata dall'utente") ||
                err_GateAggr.Equals("E000290") ||
                ex.Message.ToLower().Contains("x509certificate expired") ||
                ex.Message.Contains("SIGN_ERROR") ||
                ex is WebException ||
                ex is OperationCanceledException ||
                ex is TimeoutException ||
                ex.Message.ToLower().Contains("timeout") ||
                errCodes.Contains(err_GateAggr) ||
                ex is NullReferenceException ||
                ex.Message.ToLower().Contains("specificare un certificato") ||
                ex.Source == "System.Security" ||
                ex.Message.Contains("WSS1710") ||
                ex is System.Security.Cryptography.CryptographicException ||
                ex.Message.ToLower().Contains("impossibile accedere alla scheda. pin errato.") ||
                ex.Message.ToLower().Contains(" pin ");

            if (shouldEnqueue)
            {
                // cda2_signed is null when the failure happened before signing or on the
                // process-invoker path, so the queued record then has no blob and carries only
                // xmlParams.
                EnqueueForRetry(xmlParams, cda2_signed, isNSSN, parametri);
            }
            else
            {
                logger.Error("Invio CDA fallito per errore non recuperabile: ", ex);
            }

            logger.Error("SendCDA", ex);
        }

        /// <summary>
        /// Writes one retry record to the queue table, holding the static lock for the whole
        /// insert. The IDs come from the decoded parameters, and DataSend keeps the full xmlParams.
        /// An insert failure is logged and not rethrown, so the caller carries on.
        /// </summary>
        private void EnqueueForRetry(
            string xmlParams,
            byte[] cda2_signed,
            bool isNSSN,
            Dictionary<string, QueueParameter> parametri
        )
        {
            lock (queueLock)
            {
                try
                {
                    logger.Error($"Invio CDA tramite QC per errore - Thread: {Thread.CurrentThread.ManagedThreadId}");
                    string prescriptionId = parametri.GetParameter("IdImpegnativaMw");
                    string IdAssistitoMw = parametri.GetParameter("IdAssistitoMw");
                    IdMwUser userId = new IdMwUser(parametri.GetParameter("IdFirmatarioPrescrizioneMw"));
                    using (var queueRepo = new QueueConsumerDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                    {
                        // The record is fixed as type "X", status "N" and project "TELBELIA". Its
                        // subtype is "B" for NSSN and "I" otherwise. The patient ID is stored in
                        // CertificateName, and both timestamps are the insert time.
                        var queueEntry = new QueueEntry
                        {
                            RecordType = "X",
                            Status = "N",
                            Subtype = isNSSN ? "B" : "I",
                            UserIdMw = userId,
                            DataSend = xmlParams,
                            Blob = cda2_signed,
                            ProjectName = "TELBELIA",
                            CertificateName = IdAssistitoMw,
                            PrescriptionId = prescriptionId,
                            DateIns = DateTime.Now,
                            DateUpd = DateTime.Now
                        };

                        queueRepo.Create(queueEntry);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Errore durante accodamento per retry", ex);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread started by Task.Run, but its body is synchronous.
        /// DecodeParameters is outside the try, so a bad xmlParams escapes to the Task.Run catch of
        /// the calling method instead of going through HandleSendCdaError.
        /// </summary>
        private void SendCdaAsync(
            string codAutenticazione,
            string idRicetta, 
            string nomeMedico, 
            string cognomeMedico, 
            string publImpegnativa, 
            string codiceFiscaleOperatore, 
            string codiceAsl, 
            string codiceMedicoPrescrittore, 
            bool isNSSN, 
            string base64Pdf, 
            string protocollotransazione,
            string xmlParams)
        {
            byte[] cda2_signed = null;
            string cda = string.Empty;

            Dictionary<string, QueueParameter> parametri = xmlParams.DecodeParameters();

            bool useProcessInvoker = UseSistProcessInvoker();
            try
            {
                // Obscuring is true only for an exact "true". A missing Tutela counts as "false".
                // Convert.ToBoolean accepts only true or false in any case and throws
                // FormatException otherwise, and that error goes through the retry classification.
                bool isOscurata = parametri.GetParameter("Oscuramento") == "true" ? true : false;
                string isProtected = string.IsNullOrEmpty(parametri.GetParameter("Tutela")) ? "false" : parametri.GetParameter("Tutela");
                bool isDematPA = Convert.ToBoolean(isProtected);

                // The protection flag is sent to CDA creation as "V" when true and "N" otherwise.
                if (isProtected.ToLower() == "true")
                    isProtected = "V";
                else
                    isProtected = "N";

                if (useProcessInvoker)
                {
                    // With the registry switch on, the whole create, sign and register sequence is
                    // delegated to the process invoker, given the path of PridaLix.dll.config in
                    // the application folder. cda2_signed stays null on this path.
                    var processInvoker = new PrescriptionProcessInvoker(null);

                    processInvoker.InviaPrescrizione(
                        codAutenticazione,
                        idRicetta,
                        nomeMedico,
                        cognomeMedico,
                        publImpegnativa,
                        codiceFiscaleOperatore,
                        codiceAsl,
                        codiceMedicoPrescrittore,
                        isNSSN,
                        base64Pdf,
                        protocollotransazione,
                        xmlParams,
                        codiceMedicoPrescrittore,
                        Utility.AppPath() + "\\PridaLix.dll.config",
                        isOscurata,
                        isDematPA,
                        isProtected,
                        120,
                        true);
                }
                else
                {
                    // The CDA is built first and signed next. Only the signed bytes, as Base64, go
                    // to the registration call.
                    cda = Main.CreaCda(
                        publImpegnativa,
                        idRicetta,
                        codAutenticazione,
                        isProtected,
                        nomeMedico,
                        cognomeMedico,
                        codiceAsl,
                        codiceMedicoPrescrittore,
                        isNSSN,
                        base64Pdf,
                        protocollotransazione);

                    cda2_signed = SignCdaAsync(cda);

                    string esito;
                    // NSSN prescriptions are registered through SetRegistraPrescrizioneNSSN, the
                    // others through New_SetRegistraPrescrizione. Both calls use Sist.
                    if (isNSSN)
                    {
                        esito = Sist.Servizi.SetRegistraPrescrizioneNSSN(
                            cda2_signed.ToBase64(),
                            isOscurata,
                            isDematPA);
                    }
                    else
                    {
                        esito = Sist.Servizi.New_SetRegistraPrescrizione(
                            cda2_signed.ToBase64(),
                            isOscurata,
                            isDematPA);
                    }
                    // Any answer other than "OK" becomes an exception. It reaches
                    // HandleSendCdaError and is queued only if its text matches one of the retry
                    // rules.
                    if (esito != "OK")
                        throw new Exception("Prescrizione non accettata dal servizio SIST: " + esito);
                }

                logger.Info($"CDA inviato con successo. NSSN: {isNSSN}, ID: {idRicetta}");
            }
            catch (Exception ex)
            {
                HandleSendCdaError(ex, xmlParams, cda2_signed, isNSSN, parametri);
            }
        }

        /// <summary>
        /// Returns true only when the machine-wide registry value SIST_use_process_invoker is
        /// exactly "yes". A missing key or value makes a member call on null throw, which the catch
        /// turns into false.
        /// </summary>
        public static bool UseSistProcessInvoker()
        {
            RegistryKey hkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Dedalus\\mw_gate", false);

            try
            {
                try
                {
                    if (hkey.GetValue("SIST_use_process_invoker").ToString() == "yes")
                        return true;
                }
                catch (Exception ex)
                {
                }

                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Synchronous twin of SendCdaAsync. It never uses the process invoker, calls Main.SignCda
        /// directly and classifies errors inline. Its retry list also matches DNS-resolution
        /// messages but leaves out the OperationCanceledException and TimeoutException types. The
        /// queue insert is not locked, and an insert failure is dropped without a log.
        /// </summary>
        private void SendCda(
            string codAutenticazione,
            string idRicetta, 
            string nomeMedico, 
            string cognomeMedico, 
            string publImpegnativa, 
            string codiceFiscaleOperatore, 
            string codiceAsl, 
            string codiceMedicoPrescrittore, 
            bool isNSSN, 
            string base64Pdf, 
            string protocollotransazione,
            string xmlParams)
        {
            byte[] cda2_signed = null;
            string cda = string.Empty;

            Dictionary<string, QueueParameter> parametri = xmlParams.DecodeParameters();

            try
            {
                // Same parameter rules as SendCdaAsync: "true" turns obscuring on, a missing
                // Tutela is "false", and the flag maps to "V" or "N".
                bool isOscurata = parametri.GetParameter("Oscuramento") == "true" ? true : false;
                string isProtected = string.IsNullOrEmpty(parametri.GetParameter("Tutela")) ? "false" : parametri.GetParameter("Tutela");
                bool isDematPA = Convert.ToBoolean(isProtected);

                if (isProtected.ToLower() == "true")
                    isProtected = "V";
                else
                    isProtected = "N";

                cda = Main.CreaCda(
                        publImpegnativa,
                        idRicetta,
                        codAutenticazione,
                        isProtected,
                        nomeMedico,
                        cognomeMedico,
                        codiceAsl,
                        codiceMedicoPrescrittore,
                        isNSSN,
                        base64Pdf,
                        protocollotransazione);

                cda2_signed = Main.SignCda(cda);

                string esito;
                if (isNSSN)
                {
                    esito = Sist.Servizi.SetRegistraPrescrizioneNSSN(
                        cda2_signed.ToBase64(),
                        isOscurata,
                        isDematPA);
                }
                else
                {
                    esito = Sist.Servizi.New_SetRegistraPrescrizione(
                        cda2_signed.ToBase64(),
                        isOscurata,
                        isDematPA);
                }
                if (esito != "OK")
                    throw new Exception("Prescrizione non accettata dal servizio SIST: " + esito);
            }
            catch (Exception ex)
            {
                string err_GateAggr = string.Empty;

                List<string> errCodes = new List<string>(
                    "E000256,E000257,E000258,E000318,E000319,E000320,E000321,E000322,E100000,E000001".Split(','));

                if (ex is FaultException)
                {
                    FaultException fex = (FaultException)ex;
                    if (fex.Code != null && !string.IsNullOrEmpty(fex.Code.Name))
                        err_GateAggr = fex.Code.Name;
                }

                // A failure is queued when any of these tests holds. Message texts are lower-cased
                // except "SIGN_ERROR" and "WSS1710", which must match exactly.
                bool shouldEnqueue =
                    ex.Message.ToLower().Contains("azione annullata dall'utente") ||
                    err_GateAggr.Equals("E000290") ||
                    ex.Message.ToLower().Contains("x509certificate expired") ||
                    ex.Message.Contains("SIGN_ERROR") ||
                    ex is WebException ||
                    ex.Message.ToLower().Contains("impossibile risolvere il nome remoto") ||
                    ex.Message.ToLower().Contains("could not be resolved") ||
                    ex.Message.ToLower().Contains("timeout") ||
                    errCodes.Contains(err_GateAggr) ||
                    ex is NullReferenceException ||
                    ex.Message.ToLower().Contains("specificare un certificato") ||
                    ex.Source == "System.Security" ||
                    ex.Message.Contains("WSS1710") ||
                    ex is System.Security.Cryptography.CryptographicException ||
                    ex.Message.ToLower().Contains("impossibile accedere alla scheda. pin errato.") ||
                    ex.Message.ToLower().Contains(" pin ");

                if (shouldEnqueue)
                {
                    try
                    {
                        logger.Error("Invio CDA tramite QC per errore: ", ex);
                        
                        string prescriptionId = parametri.GetParameter("IdImpegnativaMw");
                        string IdAssistitoMw = parametri.GetParameter("IdAssistitoMw");
                        IdMwUser userId = new IdMwUser(parametri.GetParameter("IdFirmatarioPrescrizioneMw"));
                        using (var queueRepo = new QueueConsumerDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                        {
                            var queueEntry = new QueueEntry
                            {
                                RecordType = "X",
                                Status = "N",
                                Subtype = isNSSN ? "B" : "I",
                                UserIdMw = userId,
                                DataSend = xmlParams,
                                Blob = cda2_signed,
                                ProjectName = "TELBELIA",
                                CertificateName = IdAssistitoMw,
                                PrescriptionId = prescriptionId,
                                DateIns = DateTime.Now,
                                DateUpd = DateTime.Now
                            };

                            // The record has the same layout as in EnqueueForRetry, with subtype
                            // "B" for NSSN and "I" otherwise.
                            queueEntry = queueRepo.Create(queueEntry);
                        }
                    }
                    catch (Exception ex2)
                    {
                        
                    }
                }
                else
                {
                    logger.Error("Invio CDA fallito per errore: ", ex);
                }

                logger.Error("SendCDA", ex);
            }
        }

        /// <summary>
        /// Finds the PROBLEMA element with the given io_id_problema and returns its codice_icd9_cm
        /// with the dots removed, so "12.3" becomes "123". No match, or more than one, throws
        /// inside the try and gives an empty string.
        /// </summary>
        private static string GetCodiceIcd9DaProblema(XDocument xmldoc, string id_problema)
        {
            string icd9 = string.Empty;
            try
            {
                icd9 = Utility.ValueNull(xmldoc.Descendants("PROBLEMA")
                    .Where(r => r.Attribute("io_id_problema").Value == id_problema).SingleOrDefault()
                        .Element("codice_icd9_cm"));
                icd9 = icd9.Replace(".", "");
            }
            catch (Exception ex)
            {
            }

            return icd9;
        }

        /// <summary>
        /// Builds the service patient record from the PAZIENTE block using XPath. Every exception
        /// is logged and swallowed, so the caller receives whatever fields were set before the
        /// failure.
        /// </summary>
        private static PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione GeneraAssistitoSistDaPublImp(string tipo_ricetta, XDocument xmldoc)
        {
            string xpath = "Publ_Impegnativa/Elenco_pazienti/PAZIENTE/";
            PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione retVal = new PridaLix.ServiceConnector.CVPServiceDemat.assistitoPrescrizione();
            try
            {
                string regione_residenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/RESIDENZA/INDIRIZZO/codice_regione"));
                retVal.codSanitarioAssFAnag = null;
                retVal.codIdentificativoAssistito = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/codice_fiscale"));
                retVal.codNazionaleAslResidenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "ASL_DI_ASSISTENZA/ASL/codice_asl"));
                // The birth date is turned from year-month-day into day/month/year. A missing or
                // badly formatted date throws and stops filling the later fields.
                retVal.dataNascita = DateTime.ParseExact(Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/NASCITA/data_evento")), "yyyy-MM-dd", null).ToString("dd/MM/yyyy");

                // ASL codes that do not start with "160" get a prefix. For the six listed code and
                // province pairs, the prefix is "160". Otherwise, when the residence region is
                // empty the prefix is "160", when it is any other value the prefix is that value,
                // and when it is "160" the code stays unchanged. For example, "101" with an empty
                // region becomes "160101".
                if (!retVal.codNazionaleAslResidenza.StartsWith("160"))
                {
                    string provincia_asl_assistenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "ASL_DI_ASSISTENZA/ASL/provincia"));
                    if ((retVal.codNazionaleAslResidenza == "106" && provincia_asl_assistenza == "BR") ||
                        (retVal.codNazionaleAslResidenza == "112" && provincia_asl_assistenza == "TA") ||
                        (retVal.codNazionaleAslResidenza == "113" && provincia_asl_assistenza == "BT") ||
                        (retVal.codNazionaleAslResidenza == "114" && provincia_asl_assistenza == "BA") ||
                        (retVal.codNazionaleAslResidenza == "115" && provincia_asl_assistenza == "FG") ||
                        (retVal.codNazionaleAslResidenza == "116" && provincia_asl_assistenza == "LE")
                    )
                    {
                        retVal.codNazionaleAslResidenza = "160" + retVal.codNazionaleAslResidenza;
                    }
                    // Modifica su segnalazione ASL. Così antepone il 160 se non è già presente...
                    else if (string.IsNullOrEmpty(regione_residenza) || !regione_residenza.Equals("160"))
                        retVal.codNazionaleAslResidenza = (string.IsNullOrEmpty(regione_residenza) ? "160" : regione_residenza) + retVal.codNazionaleAslResidenza;
                }

                // For recipe types NA, ND, NX and NE, the card number and institution code are
                // copied into the SASN fields.
                if (tipo_ricetta == "NA" || tipo_ricetta == "ND" || tipo_ricetta == "NX" || tipo_ricetta == "NE")
                {
                    retVal.numTessSasn = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/numero_tessera"));
                    retVal.socNavigaz = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_identificativo_istituzione"));
                }

                // For UE, EE, NX and NE, the ASL code is cleared, the foreign card fields are
                // filled, and the card number replaces the tax code as the patient identifier. NX
                // and NE therefore also go through the previous block.
                if (tipo_ricetta == "UE" || tipo_ricetta == "EE" || tipo_ricetta == "NX" || tipo_ricetta == "NE")
                {
                    retVal.codNazionaleAslResidenza = string.Empty;

                    string data_scadenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/data_scadenza"));
                    if (!string.IsNullOrEmpty(data_scadenza))
                        retVal.dataScadTessera = DateTime.ParseExact(data_scadenza, "yyyy-MM-ddThh:mm:ss", null).ToString("dd/MM/yyyy");

                    retVal.dataNascitaEstero = DateTime.ParseExact(Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/NASCITA/data_evento")), "yyyy-MM-dd", null).ToString("dd/MM/yyyy");
                    retVal.istituzCompetente = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_identificativo_istituzione"));
                    retVal.numIdentPers = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_identificativo_personale"));
                    retVal.numIdentTess = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/numero_tessera"));
                    retVal.statoEstero = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_nazione"));
                    retVal.codIdentificativoAssistito = retVal.numIdentTess;
                    retVal.dataNascita = retVal.dataNascitaEstero;
                }



                // Name, sex and town of residence are set last. An exception earlier in the try
                // leaves them unset.
                retVal.cognome = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/cognome"));
                retVal.nome = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/nome_persona"));
                retVal.sesso = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/sesso"));
                retVal.nomeComuneResidenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/RESIDENZA/INDIRIZZO/comune"));
            }
            catch (Exception ex)
            {
                logger.Error("GeneraAssistitoSistDaPublImp", ex);
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("GeneraAssistitoSistDaPublImp", ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.Error);
            }

            return retVal;
        }

        /// <summary>
        /// Same mapping as GeneraAssistitoSistDaPublImp, but for the NSSN proxy type. Errors are
        /// logged under the same tag as the standard version.
        /// </summary>
        private static PridaLix.ServiceConnector.CVPServiceDematNSSN.assistitoPrescrizione GeneraAssistitoSistDaPublImpNSSN(string tipo_ricetta, XDocument xmldoc)
        {
            string xpath = "Publ_Impegnativa/Elenco_pazienti/PAZIENTE/";
            PridaLix.ServiceConnector.CVPServiceDematNSSN.assistitoPrescrizione retVal = new PridaLix.ServiceConnector.CVPServiceDematNSSN.assistitoPrescrizione();
            try
            {
                string regione_residenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/RESIDENZA/INDIRIZZO/codice_regione"));
                retVal.codSanitarioAssFAnag = null;
                retVal.codIdentificativoAssistito = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/codice_fiscale"));
                retVal.codNazionaleAslResidenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "ASL_DI_ASSISTENZA/ASL/codice_asl"));
                retVal.dataNascita = DateTime.ParseExact(Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/NASCITA/data_evento")), "yyyy-MM-dd", null).ToString("dd/MM/yyyy");

                if (!retVal.codNazionaleAslResidenza.StartsWith("160"))
                {
                    string provincia_asl_assistenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "ASL_DI_ASSISTENZA/ASL/provincia"));
                    if ((retVal.codNazionaleAslResidenza == "106" && provincia_asl_assistenza == "BR") ||
                        (retVal.codNazionaleAslResidenza == "112" && provincia_asl_assistenza == "TA") ||
                        (retVal.codNazionaleAslResidenza == "113" && provincia_asl_assistenza == "BT") ||
                        (retVal.codNazionaleAslResidenza == "114" && provincia_asl_assistenza == "BA") ||
                        (retVal.codNazionaleAslResidenza == "115" && provincia_asl_assistenza == "FG") ||
                        (retVal.codNazionaleAslResidenza == "116" && provincia_asl_assistenza == "LE")
                    )
                    {
                        retVal.codNazionaleAslResidenza = "160" + retVal.codNazionaleAslResidenza;
                    }
                    // Modifica su segnalazione ASL. Così antepone il 160 se non è già presente...
                    else if (string.IsNullOrEmpty(regione_residenza) || !regione_residenza.Equals("160"))
                        retVal.codNazionaleAslResidenza = (string.IsNullOrEmpty(regione_residenza) ? "160" : regione_residenza) + retVal.codNazionaleAslResidenza;
                }

                if (tipo_ricetta == "NA" || tipo_ricetta == "ND" || tipo_ricetta == "NX" || tipo_ricetta == "NE")
                {
                    retVal.numTessSasn = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/numero_tessera"));
                    retVal.socNavigaz = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_identificativo_istituzione"));
                }

                if (tipo_ricetta == "UE" || tipo_ricetta == "EE" || tipo_ricetta == "NX" || tipo_ricetta == "NE")
                {
                    retVal.codNazionaleAslResidenza = string.Empty;

                    string data_scadenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/data_scadenza"));
                    if (!string.IsNullOrEmpty(data_scadenza))
                        retVal.dataScadTessera = DateTime.ParseExact(data_scadenza, "yyyy-MM-ddThh:mm:ss", null).ToString("dd/MM/yyyy");

                    retVal.dataNascitaEstero = DateTime.ParseExact(Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/NASCITA/data_evento")), "yyyy-MM-dd", null).ToString("dd/MM/yyyy");
                    retVal.istituzCompetente = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_identificativo_istituzione"));
                    retVal.numIdentPers = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_identificativo_personale"));
                    retVal.numIdentTess = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/numero_tessera"));
                    retVal.statoEstero = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/TEAM/codice_nazione"));
                    retVal.codIdentificativoAssistito = retVal.numIdentTess;
                    retVal.dataNascita = retVal.dataNascitaEstero;
                }



                retVal.cognome = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/cognome"));
                retVal.nome = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/nome_persona"));
                retVal.sesso = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/sesso"));
                retVal.nomeComuneResidenza = Utility.ValueNull(xmldoc.XPathSelectElement(xpath + "PERSONA/RESIDENZA/INDIRIZZO/comune"));
            }
            catch (Exception ex)
            {
                logger.Error("GeneraAssistitoSistDaPublImp", ex);
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("GeneraAssistitoSistDaPublImp", ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.Error);
            }

            return retVal;
        }

        /// <summary>
        /// Recupera l'IUP dal sist
        /// </summary>
        public string GetIupFromSist(
            string publImpegnativa,
            string idMedicoPrescrittore,
            string codiceFiscaleOperatore,
            string codiceRegionaleOperatore,
            string CodiceAsl,
            bool offline,
            bool iupDaCollaboratore)
        {
            // The result is a single string that means different things. Offline it holds a
            // locally generated IUP. Otherwise it holds the ChkPrescrizione response, "<IUP>" for
            // collaborators, or an empty string when a rule excludes the prescription. Unlike the
            // other entry points, Sist is initialised here even for collaborators.
            string validationIssue = string.Empty;

            if (Sist == null)
            {
                Sist = new Main();
                Sist.InizializzaPridaLix(codiceFiscaleOperatore, codiceRegionaleOperatore, CodiceAsl, false, null, null, true);
            }

            if (offline && !iupDaCollaboratore)
            {
                validationIssue = IUP.GeneraIUP(codiceRegionaleOperatore);
            }
            else
            {
                string idRicetta = string.Empty;
                string codice_regionale_mmg;
                string testoQuesito = string.Empty;
                string motivo = string.Empty;
                string descrPrescr = string.Empty;
                enTipologiaPrescrizione tipologiaPrescrizione = enTipologiaPrescrizione.Farmaceutica;
                Boolean condizioneMinsan = false;
                Boolean condizioneCiclica = false;

                XDocument xmldoc = XDocument.Parse(publImpegnativa);



                XElement paziente_PERSONA = xmldoc.Element("Publ_Impegnativa")
                       .Element("Elenco_pazienti")
                       .Element("PAZIENTE")
                       .Element("PERSONA");

                XElement pazienteMittente = xmldoc.Element("Publ_Impegnativa").Element("Elenco_pazienti").Element("PAZIENTE");

                XElement impegnativa = xmldoc.Element("Publ_Impegnativa")
                    .Element("Elenco_impegnative")
                    .Element("IMPEGNATIVA");

                string tipologiaImpegnativa = impegnativa.Element("tipo_impegnativa").Value;

                // idRicetta is read only from PRESCRIZIONE_ACCERTAMENTO. For "V" prescriptions
                // without that list it stays empty, and the branch lookup then gets an empty code.
                try
                {
                    if (xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_accertamenti") != null)
                    {
                        idRicetta = xmldoc.Element("Publ_Impegnativa").Element("Elenco_prescrizioni_accertamenti").Element("PRESCRIZIONE_ACCERTAMENTO").Element("codice_mw_tipo_prescrizione").Value;
                    }
                }
                catch (Exception ex)
                {
                }
                CVPServiceDemat.assistitoPrescrizione assistito = new CVPServiceDemat.assistitoPrescrizione();
                // The tax code is read with .Value outside the try, so a missing codice_fiscale
                // throws out of the method. A failure inside the try leaves the remaining patient
                // fields unset.
                assistito.codIdentificativoAssistito = paziente_PERSONA.Element("codice_fiscale").Value;
                try
                {

                    assistito.codSanitarioAssFAnag = null;

                    assistito.codNazionaleAslResidenza = Utility.ValueNull(pazienteMittente.Element("ASL_DI_ASSISTENZA").Element("ASL").Element("codice_asl"));
                    assistito.cognome = Utility.ValueNull(paziente_PERSONA.Element("cognome"));
                    assistito.dataNascita = DateTime.ParseExact(paziente_PERSONA.Element("NASCITA").Element("data_evento").Value, "yyyy-MM-dd", null).ToString(("dd/MM/yyyy"));
                    assistito.nome = paziente_PERSONA.Element("nome_persona").Value;
                    assistito.sesso = Utility.ValueNull(paziente_PERSONA.Element("sesso"));
                    assistito.nomeComuneResidenza = Utility.ValueNull(paziente_PERSONA.Element("RESIDENZA").Element("INDIRIZZO").Element("comune"));
                }
                catch (Exception ex)
                {
                }
                List<PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta> lstprestazioni = null;







                // The date sent here is the date alone, with no time and no one-minute shift,
                // unlike in CheckAndSetPrescription.
                string data_prescrizione = impegnativa.Element("data_prescrizione").Value;
                string data = DateTime.ParseExact(data_prescrizione, "yyyy-MM-dd", null).ToString(("dd/MM/yyyy"));
                string codiceMedicoPrescrittore = codiceRegionaleOperatore;

                // The GP code is read only from the patient's MMG block, with no fallback. If MMG
                // is missing, the chained Element call throws NullReferenceException.
                codice_regionale_mmg = Utility.ValueNull(pazienteMittente.Element("MMG").Element("codice_regionale_mmg"));
                if (codice_regionale_mmg == codiceMedicoPrescrittore)
                    codice_regionale_mmg = "";

                #region BENEFICIO_NON_RICONOSCIUTO
                if (!condizioneMinsan)
                {
                    #region FARMACEUTICA
                    if (tipologiaImpegnativa == "F")
                    {
                        tipologiaPrescrizione = enTipologiaPrescrizione.Farmaceutica;
                        List<XElement> righeImpegnativa = xmldoc.Descendants("RIGA_IMPEGNATIVA").Select(r => r).ToList();
                        if (righeImpegnativa.Count > 0)
                        {

                            //Indicazione del tipo di nota cuf multiplo
                            lstprestazioni = new List<PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta>();
                            foreach (XElement riga in righeImpegnativa)
                            {
                                PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta prestazionePrescritta = new PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta();
                                string idPrescrizione = riga.Attribute("io_id_prescrizione").Value;
                                XElement prescrizione = xmldoc.Descendants("PRESCRIZIONE_FARMACO")
                                    .Where(r => r.Attribute("io_id_prescrizione").Value == idPrescrizione).SingleOrDefault();


                                // Same ATC rule as in CheckAndSetPrescription: an empty code or a
                                // leading digit excludes the prescription, and the result is also
                                // reset to empty.
                                if (!string.IsNullOrEmpty(Utility.ValueNull(prescrizione.Element("codice_atc"))))
                                {
                                    int i;
                                    if (Int32.TryParse(Utility.ValueNull(prescrizione.Element("codice_atc")).Substring(0, 1), out i))
                                    {
                                        condizioneMinsan = true;
                                        validationIssue = string.Empty;
                                    }
                                }
                                else
                                {
                                    condizioneMinsan = true;
                                    validationIssue = string.Empty;
                                }

                                // The ministerial code is used unconditionally here and no note is
                                // built. Only the "." CUF marker is cleared, with no zero padding.
                                prestazionePrescritta.codPrestazione = Utility.ValueNull(prescrizione.Element("codice_minsan"));
                                prestazionePrescritta.nota = "";
                                prestazionePrescritta.notaCUF = Utility.ValueNull(prescrizione.Element("nota_cuf_assegnata"));
                                if (prestazionePrescritta.notaCUF == ".")
                                    prestazionePrescritta.notaCUF = "";
                                prestazionePrescritta.quantitaPrescritta = Utility.ValueNull(riga.Element("quantita"));
                                lstprestazioni.Add(prestazionePrescritta);
                            }
                        }
                    }
                    #endregion FARMACEUTICA

                    #region SPECIALISTICA
                    else if (tipologiaImpegnativa == "A" && idRicetta == "RIC")
                    {
                        tipologiaPrescrizione = enTipologiaPrescrizione.Ricovero;
                        motivo = Utility.ValueNull(impegnativa.Element("motivo"));
                        testoQuesito = Utility.ValueNull(impegnativa.Element("sintesi"));
                    }
                    else if (tipologiaImpegnativa == "A" && idRicetta != "RIC" || tipologiaImpegnativa == "V")
                    {
                        // Rows are looked up among PRESCRIZIONE_ACCERTAMENTO elements even for "V"
                        // prescriptions.
                        string tipoPrescrizione = "PRESCRIZIONE_ACCERTAMENTO";

                        #region PARAMETRI SPECIALISTICA

                        tipologiaPrescrizione = enTipologiaPrescrizione.Specialistica;
                        descrPrescr = Transcode.GetBrancaSIST(idRicetta);
                        if (descrPrescr == "")
                        {
                            condizioneMinsan = true;

                        }
                        if (!condizioneMinsan)
                        {
                            List<XElement> righeImpegnativa = xmldoc.Descendants("RIGA_IMPEGNATIVA").Select(r => r).ToList();
                            if (righeImpegnativa.Count > 0)
                            {
                                lstprestazioni = new List<PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta>();
                                foreach (XElement riga in righeImpegnativa)
                                {
                                    PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta prestazionePrescritta = new PridaLix.ServiceConnector.CVPServiceDemat.prestazionePrescritta();
                                    string idPrescrizione = riga.Attribute("io_id_prescrizione").Value;
                                    XElement prescrizione = xmldoc.Descendants(tipoPrescrizione)
                                        .Where(r => r.Attribute("io_id_prescrizione").Value == idPrescrizione).SingleOrDefault();
                                    prestazionePrescritta.codPrestazione = Utility.ValueNull(prescrizione.Element("codice_nomenclatore_tariffario"));
                                    if (prestazionePrescritta.codPrestazione != null)
                                    {
                                        // The cycle flag comes from the Transcode table for each
                                        // row, so the last row decides it. Dots are then removed
                                        // from the code, so "89.7" becomes "897".
                                        condizioneCiclica = Transcode.GetCiclicheMillewin(prestazionePrescritta.codPrestazione);
                                        prestazionePrescritta.codPrestazione = prestazionePrescritta.codPrestazione.Replace(".", "");
                                    }
                                    prestazionePrescritta.nota = "";
                                    prestazionePrescritta.notaCUF = "";
                                    prestazionePrescritta.quantitaPrescritta = Utility.ValueNull(riga.Element("quantita"));
                                    // Sessions are read from the row element "numSedute", not from
                                    // "sedute" as in CheckAndSetPrescription.
                                    prestazionePrescritta.numSedute = Utility.ValueNull(riga.Element("numSedute"));
                                    lstprestazioni.Add(prestazionePrescritta);
                                }
                            }

                        }
                        #endregion PARAMETRI SPECIALISTICA
                    }
                    #endregion SPECIALISTICA
                }
                #endregion BENEFICIO_NON_RICONOSCIUTO
                #region FUORI_LEA
                // As on the other paths, an empty exemption box becomes "NES00".
                string riquadroEsenzioneCodificata = Utility.ValueNull(impegnativa.Element("riquadro_numero_esenzione"));
                if (String.IsNullOrEmpty(riquadroEsenzioneCodificata))
                {
                    riquadroEsenzioneCodificata = "NES00";
                }

                if (!condizioneMinsan)
                {
                    if (!iupDaCollaboratore)
                    {
                        // The older check endpoint takes the lines as an array, or null when there
                        // are none, and its answer is returned as the result.
                        validationIssue = Sist.Servizi.ChkPrescrizione(
                            assistito,
                            tipologiaPrescrizione,
                            data,
                            codiceMedicoPrescrittore,
                            condizioneCiclica,
                            riquadroEsenzioneCodificata,
                            lstprestazioni == null ? null : lstprestazioni.ToArray(),
                            "",
                            "",
                            codice_regionale_mmg,
                            "",
                            descrPrescr,
                            motivo,
                            testoQuesito);
                    }
                    else
                    {
                        validationIssue = "<IUP>";
                    }
                }
                else
                {
                    validationIssue = string.Empty;
                }

                #endregion FUORI_LEA
            }
            return validationIssue;
        }

        /// <summary>
        /// Asks the passed object, cast to IMillewin, for the impegnativa XML. Any other type
        /// throws InvalidCastException. It then strips characters XML cannot hold, applies the
        /// MW_RICHIESTE_to_ACCERTAMENTI stylesheet, writes the result to the debug file XML_MW.xml
        /// and returns it.
        /// </summary>
        public string GetPublImpegnativa(string idPaziente, string idImpegnativa, Object millewin)
        {
            string xmlMw = ((Elvetia.Millewin.Contract.IMillewin)(millewin)).GeneraXmlImpegnativaString(idPaziente, idImpegnativa);
            xmlMw = MilleUtils.RemoveXmlInvalidChar(xmlMw);
            string xmlResource = ManagerProxy.getInstance().XsltManager.getResource("MW_RICHIESTE_to_ACCERTAMENTI.xsl");
            xmlMw = MilleUtils.TransformXml(xmlMw, xmlResource, ManagerProxy.getInstance().XmlResolver);
            ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMw, "XML_MW.xml", true);
            return xmlMw;
        }

        /// <summary>
        /// Static form of GetPublImpegnativa. It starts from GeneraPublImpegnativaString and then
        /// applies the same cleaning, transform and debug logging.
        /// </summary>
        public static string GetPublImpegnativa2(string idPaziente, string idImpegnativa, Elvetia.Millewin.Contract.IMillewin millewin)
        {
            string xmlMw = millewin.GeneraPublImpegnativaString(idPaziente, idImpegnativa);
            xmlMw = MilleUtils.RemoveXmlInvalidChar(xmlMw);
            string xmlResource = ManagerProxy.getInstance().XsltManager.getResource("MW_RICHIESTE_to_ACCERTAMENTI.xsl");
            xmlMw = MilleUtils.TransformXml(xmlMw, xmlResource, ManagerProxy.getInstance().XmlResolver);
            ManagerProxy.getInstance().DebugLogManager.LogFile(xmlMw, "XML_MW.xml", true);
            return xmlMw;
        }

        public string GeneraIupOffline(string codicePrescrittore)
        {
            return IUP.GeneraIUP(codicePrescrittore);
        }

        /// <summary>
        /// Returns true only when the debug value under the opened key equals "yes". A missing key
        /// or value throws inside the try and gives false.
        /// </summary>
        private static bool isDebug()
        {
            RegistryKey hkey = Registry.LocalMachine;
            try
            {
                if (hkey.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus").GetValue("debug").Equals("yes"))
                    return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        
        /// <summary>
        /// Cancels the prescription with the given IUP through the service, after the same lazy
        /// initialisation of Sist. anomalie is set to empty and not changed afterwards.
        /// </summary>
        public bool SetAnnullaPrescrizione(string iup, 
            string codiceFiscaleOperatore, 
            string codiceRegionaleOperatore, 
            string CodiceAsl,
            out string anomalie)
        {
            anomalie = string.Empty;
            if (Sist == null)
            {
                Sist = new Main();
                Sist.InizializzaPridaLix(codiceFiscaleOperatore, codiceRegionaleOperatore, CodiceAsl, false, null, null, true);
            }
            return Sist.Servizi.New_SetAnnullaPrescrizione(iup);
        }

        /// <summary>
        /// NSSN cancellation needs both the patient's tax code and the NRE. Its lazy initialisation
        /// and the empty anomalie work as in SetAnnullaPrescrizione.
        /// </summary>
        public bool setAnnullaPrescrizioneNSSN(
            string cfPaziente,
            string codiceFiscaleOperatore,
            string codiceRegionaleOperatore,
            string CodiceAsl,
            string nre,
            out string anomalie)
        {
            anomalie = string.Empty;
            if (Sist == null)
            {
                Sist = new Main();
                Sist.InizializzaPridaLix(codiceFiscaleOperatore, codiceRegionaleOperatore, CodiceAsl, false, null, null, true);
            }
            return Sist.Servizi.New_SetAnnullaPrescrizioneNSSN(cfPaziente, nre);
        }
    }
}
