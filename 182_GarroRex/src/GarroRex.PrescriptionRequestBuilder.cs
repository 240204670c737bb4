/*
 * Turns a prescription XML string into the request object of the electronic prescription send
 * service. The method parses the XML first. It encrypts the PIN with an RSA public key from the
 * certificate manager. It copies header, patient, foreign-patient and diagnosis fields through a
 * case-insensitive lookup helper, and maps coded text to the service's enums. The regional
 * dispensing value is derived from the prescription type and may be overridden by the caller's
 * metadata. Last, it builds one detail entry per child of the prescription's item node. The method
 * is static and keeps no state between calls, apart from the class-level logger and XPath it
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Beans;
using CityHealthCardPluginBeans;
using GarroRex.ConfigurazioneDematDogeServiceReference;
using Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.EndPoint;
using GarroRex.InvioDematDogeServiceReference;
using GarroRex.ResponseDematDogeServiceReference;
using DAO.Millewin;
using log4net;
using System.Security.Cryptography;
using GarroRex.Help;
using GarroRex.WSPrescrizioneElettronica;
using Eu.Teltaza.MilleDemat.DEMAT_MELSARIX;
using GarroRex.Resource;
using Eu.Teltaza.MilleDemat.DEMAT_BASE;
using LocalServices.Prescrizione;
using Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums;
using Eu.Teltaza.MilleDemat.DEMAT_BASE.CDA;

namespace GarroRex
{
    public partial class GarroRex
    {
        /// <summary>
        /// Costruisce la richiesta di invio del prescritto a partire dal file xml di prescrizione
        /// </summary>
        /// <param name="xmlPrescrizione"></param>
        /// <param name="prescrizioneType"></param>
        /// <param name="metadati"></param>
        /// <param name="inputPS"></param>
        private static InvioPrescrittoRichiesta GetInvioPrescrittoRichiesta(string xmlPrescrizione, SelrivoPrescriptionType prescrizioneType, Eu.Teltaza.MilleCommons.Beans.ResponseMetadata metadati, string inputPS)
        {
            // Fields that are set only when the XML has a non-empty value keep whatever a newly
            // built request holds. The *Specified flags, set further down, follow the
            // XmlSerializer pattern, where a false flag leaves the matching optional value out of
            // the serialized message.
            InvioPrescrittoRichiesta res = new InvioPrescrittoRichiesta();

            //Caricamento prescrizione
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws an XmlException on malformed input, so nothing is built or sent for a
            // document that does not parse.
            xmlDoc.LoadXml(xmlPrescrizione);

            String encryptedPin;
            // The key comes from the certificate manager singleton's resource for a fixed code.
            // The cast requires an RSACryptoServiceProvider, and any other key type throws
            // InvalidCastException before the PIN is touched.
            RSACryptoServiceProvider cer = (RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForAsl("8D02", null, null).PublicKey.Key;
            // Only the encrypted, Base64-encoded form of the PIN is stored in the request. The
            // plain inputPS is not copied anywhere else.
            encryptedPin = MilleUtils.EncryptBase64(cer, inputPS);
            res.pinCode = encryptedPin;

            // These four identifying fields are assigned without the non-empty check used below.
            // Whatever the helper returns, empty results included, goes into the request as is.
            res.cfMedico1 = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._Eltag_Cf_Medico);
            res.codRegione = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._Eltag_Cf_Medico_codRegione);
            res.codASLAo = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.CodAslAssistito);
            res.codSpecializzazione = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._Eltag_Cf_Medico_codSpecializzazione);

            // The single value variable is reused by every lookup that follows. Each condition
            // assigns it and tests it in one expression, so the body always sees the result of its
            // own lookup.
            string value = String.Empty;
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.MedSecondario)))
                res.cfMedico2 = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.CodAmbulatorio)))
                res.codStruttura = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.Testata1)))
                res.testata1 = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.Testata2)))
                res.testata2 = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._Eltag_Nre)))
                res.nre = value;

            //prescrizioneType
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.TipoPrescrizione)))
            {
                // Upper-casing makes the match case-insensitive on the XML side. A value that
                // matches no case leaves tipoPrescrizione untouched, because this switch has no
                // default branch.
                switch (value.ToUpper())
                {
                    case SelrivoCostants.RICETTADEMATERIALIZZATA:
                        res.tipoPrescrizione = InvioPrescrittoRichiestaTipoPrescrizione.F;
                        break;
                    case SelrivoCostants.PRESTAZIONEAMBULATORIALE:
                        res.tipoPrescrizione = InvioPrescrittoRichiestaTipoPrescrizione.P;
                        break;
                    case SelrivoCostants.MMG:
                        res.tipoPrescrizione = InvioPrescrittoRichiestaTipoPrescrizione.PRAU;
                        break;
                    case SelrivoCostants.RIFERIMENTOTELEMATICOAREADIABETE:
                        res.tipoPrescrizione = InvioPrescrittoRichiestaTipoPrescrizione.RIAB;
                        break;
                    case SelrivoCostants.PAZIENTEPROVENIENTEDALPS:
                        res.tipoPrescrizione = InvioPrescrittoRichiestaTipoPrescrizione.RICO;
                        break;
                    case SelrivoCostants.TRASFERIMENTO:
                        res.tipoPrescrizione = InvioPrescrittoRichiestaTipoPrescrizione.TRAS;
                        break;
                }
            }

            // The compilation date is copied unconditionally, as text, with no parsing.
            res.dataCompilazione = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.DataCompilazione);

            //tipoVisita
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.DiagnosticaUrgente)))
            {
                // Only the two listed visit kinds are mapped. Any other non-empty value leaves
                // tipoVisita unchanged.
                switch (value.ToUpper())
                {
                    case SelrivoCostants.ACCETTATA:
                        res.tipoVisita = InvioPrescrittoRichiestaTipoVisita.A;
                        break;
                    case SelrivoCostants.DIFFERITA:
                        res.tipoVisita = InvioPrescrittoRichiestaTipoVisita.D;
                        break;
                }
            }

            //tipoRic
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._Eltag_Tipo_Pres_Esenzioni)))
            {
                // Every recognised exemption kind sets both the enum and its Specified flag.
                // Without the flag, the chosen value would not be emitted.
                switch (value.ToUpper())
                {
                    case SelrivoCostants.ESENTE:
                        res.tipoRic = InvioPrescrittoRichiestaTipoRic.EE;
                        res.tipoRicSpecified = true;
                        break;
                    case SelrivoCostants.NONESENTE50:
                        res.tipoRic = InvioPrescrittoRichiestaTipoRic.NA;
                        res.tipoRicSpecified = true;
                        break;
                    case SelrivoCostants.NONESENTEALTROTIPOLOGIA:
                        res.tipoRic = InvioPrescrittoRichiestaTipoRic.ND;
                        res.tipoRicSpecified = true;
                        break;
                    case SelrivoCostants.NONESENTEESENZIONIPARZIALI:
                        res.tipoRic = InvioPrescrittoRichiestaTipoRic.NE;
                        res.tipoRicSpecified = true;
                        break;
                    case SelrivoCostants.NONESENTE:
                        res.tipoRic = InvioPrescrittoRichiestaTipoRic.NX;
                        res.tipoRicSpecified = true;
                        break;
                    case SelrivoCostants.PREZZOSTANDARDDEDICATOCITTADINI:
                        res.tipoRic = InvioPrescrittoRichiestaTipoRic.ST;
                        res.tipoRicSpecified = true;
                        break;
                    case SelrivoCostants.STATODINECESSITA:
                        res.tipoRic = InvioPrescrittoRichiestaTipoRic.UE;
                        res.tipoRicSpecified = true;
                        break;
                    default:
                        // An unrecognised code explicitly clears the flag, so the optional element
                        // is dropped instead of sending the enum's default member. When the tag is
                        // missing or empty, the flag is not touched at all.
                        res.tipoRicSpecified = false;
                        break;
                }
            }

            //ASSISTITO
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.CFAssistito)))
                res.codiceAss = value;

            // Patient name, address and card data are copied only when present, so the service
            // never receives empty strings for them.
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.CognomeNome)))
                res.cognNome = value;

            // The address is assembled only when the residence value exists. House number,
            // municipality and province are ignored without it.
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.Residenza)))
            {
                res.indirizzo = value;

                // Each present part is appended after a single space. For example, residence "Via
                // Roma", number "10", municipality "Milano" and province "MI" give "Via Roma 10
                // Milano MI". A missing part adds neither text nor space.
                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.NumCivico)))
                    res.indirizzo = res.indirizzo + " " + value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.Comune)))
                    res.indirizzo = res.indirizzo + " " + value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.Provincia)))
                    res.indirizzo = res.indirizzo + " " + value;
            }

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.OscuramentoDati)))
                res.oscuramDati = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.ConfidentialityCode)))
                res.confidentialityCode = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.NumeroTesseraSanitaria)))
                res.numTessSasn = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Rec_SocNavigaz)))
                res.socNavigaz = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Rec_Ric_Interna)))
                res.ricettaInterna = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.Esenzione)))
            {
                // Item holds either a marker enum or a raw exemption code. The sentinel for a
                // non-exempt patient becomes the enum member Item1. Unlike the switches above,
                // this comparison is case-sensitive.
                if (value == SelrivoCostants.ASSISTITONONESENTE)
                    res.Item = InvioPrescrittoRichiestaNonEsente.Item1;
            }

            // The same tag is read again. Any other non-empty value is stored as the exemption
            // code string itself, so exactly one of the two branches writes Item.
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.Esenzione)) && value != SelrivoCostants.ASSISTITONONESENTE)
                res.Item = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.InformazioniPresc.CodReddito)))
                res.reddito = value;

            //Diagnosi
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Diag)))
                res.codDiagnosi = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Diag_descrizione)))
                res.descrizioneDiagnosi = value;

            //RegionalParameters
            if (!String.IsNullOrEmpty(prescrizioneType.ToString()))
            {
                // The switch matches the enum member name produced by ToString against the string
                // constants. A type that matches no case leaves dispReg unset.
                switch (prescrizioneType.ToString())
                {
                    case SelrivoCostants.RICETTADEMATERIALIZZATA:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item0;
                        break;
                    case SelrivoCostants.PRESTAZIONEAMBULATORIALE_VISITA:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item1;
                        break;
                    case SelrivoCostants.MMG_VISITA:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item3;
                        break;
                    case SelrivoCostants.RIFERIMENTO_LIBERO:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item4;
                        break;
                    case SelrivoCostants.RIFERIMENTOTELEMATICOAREADIABETE:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item9;
                        break;
                    case SelrivoCostants.PAZIENTECONPATOLOGIACRONICAESISTENTE:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item9_1;
                        break;
                    case SelrivoCostants.PROGRAMMASCREENING:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item9_2;
                        break;
                    case SelrivoCostants.CASISOCIALE:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item9_3;
                        break;
                    case SelrivoCostants.PAZIENTEPROVENIENTEDALPS:
                        res.dispReg = InvioPrescrittoRichiestaDispReg.Item9_4;
                        break;
                }
            }

            // This check runs after the type switch on purpose. When the caller's metadata carries
            // the listed prescription origin, it overrides the type-based choice with Item3. Null
            // metadata skips the override, but a non-null metadata object must have a
            // RegionalParameters dictionary.
            if (metadati != null && metadati.RegionalParameters.ContainsKey(SelrivoCostants.ATTR_ORIGINE_PRESCRIZIONE) && metadati.RegionalParameters[SelrivoCostants.ATTR_ORIGINE_PRESCRIZIONE] == ElettronicaEnums.ORIGINE_PRESCRIZIONE_CALSAVIO)
                res.dispReg = InvioPrescrittoRichiestaDispReg.Item3;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_ProvRilascioTeam)))
                res.provAssistito = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_AslRilascioTeam)))
                res.aslAssistito = value;

            // The prescribing indication is taken from the ID attribute through a literal XPath,
            // not through one of the tag constants.
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, "//RicettaElettronica/IndicazionePrescr/@ID")))
                res.indicazionePrescr = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Idn_Altro)))
                res.altro = value;

            //Classe Priorità
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._Eltag_Ric_Priorita)))
            {
                // Same pattern as the exemption kind: the four priority letters set the flag, and
                // any other non-empty value clears it.
                switch (value.ToUpper())
                {
                    case SelrivoCostants.U:
                        res.classePriorita = InvioPrescrittoRichiestaClassePriorita.U;
                        res.classePrioritaSpecified = true;
                        break;
                    case SelrivoCostants.B:
                        res.classePriorita = InvioPrescrittoRichiestaClassePriorita.B;
                        res.classePrioritaSpecified = true;
                        break;
                    case SelrivoCostants.D:
                        res.classePriorita = InvioPrescrittoRichiestaClassePriorita.D;
                        res.classePrioritaSpecified = true;
                        break;
                    case SelrivoCostants.P:
                        res.classePriorita = InvioPrescrittoRichiestaClassePriorita.P;
                        res.classePrioritaSpecified = true;
                        break;
                    default:
                        res.classePrioritaSpecified = false;
                        break;
                }
            }

            //Estero
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Stato_Estero)))
                res.statoEstero = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Istituz_Competente)))
                res.istituzCompetente = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Num_identPers)))
                res.numIdentPers = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Num_identTess)))
                res.numIdentTess = value;

            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, ElettronicaEnums._Eltag_Dts)))
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read, which aborts the whole build. An empty value instead clears
                // the Specified flag in the else branch.
                res.dataNascitaEstero = Convert.ToDateTime(value);
                res.dataNascitaEsteroSpecified = true;
            }
            else
                res.dataNascitaEsteroSpecified = false;

            // The card expiry date follows the same parse-or-clear rule as the foreign birth date.
            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(xmlDoc, xpathPrescrizione, Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._Eltag_DtsTS)))
            {
                res.dataScadTessera = Convert.ToDateTime(value);
                res.dataScadTesseraSpecified = true;
            }
            else
                res.dataScadTesseraSpecified = false;

            //Dettaglio Prescrizione
            XmlNodeList listaDettagliPrescrizioni = xmlDoc.SelectSingleNode(Eu.Teltaza.MilleDemat.DEMAT_BASE.DAO.MetadatiEnums.ElettronicaEnums._XpathPrescrizione_Cf_Medico + "/Prest").ChildNodes;
            // The array is sized to the child count of the item node, and each index i is filled
            // by the loop, so entries keep document order. If the node at the combined XPath is
            // missing, SelectSingleNode returns null and reading ChildNodes throws
            // NullReferenceException.
            res.ElencoDettagliPrescrizioni = new dettaglioPrescrizioneType[listaDettagliPrescrizioni.Count];
            for (int i = 0; i < listaDettagliPrescrizioni.Count; i++)
            {
                // Every child node becomes one detail entry. Lookups below are relative to this
                // node through the node overload of the helper.
                XmlNode nrPrest = listaDettagliPrescrizioni[i];

                dettaglioPrescrizioneType itemDettaglio = new dettaglioPrescrizioneType();

                // Detail fields follow the header rule: each one is set only when its tag yields a
                // non-empty string.
                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_CodProdPrest)))
                    itemDettaglio.codProdPrest = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_DescProdPrest)))
                    itemDettaglio.descrProdPrest = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_CodGruppoEquival)))
                    itemDettaglio.codGruppoEquival = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_DescrGruppoEquival)))
                    itemDettaglio.descrGruppoEquival = value;

                // The plain free-text field is filled independently of the note handling below, so
                // both can be present.
                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Descr_TestoLiberoNote)))
                    itemDettaglio.testoLibero = value;

                // The visibility flag picks the form of descrTestoLiberoNote. A missing flag or
                // "0" stores a plain string. Any other value, such as "1", builds the structured
                // note object assigned at the end of the else branch.
                value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Descr_TestoLiberoNote_Visible);
                if (String.IsNullOrEmpty(value) || value.Equals("0"))
                {
                    // In the plain case the note is only the text value. No timing or coded
                    // elements are read.
                    if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Descr_TestoLiberoNote_Value)))
                        itemDettaglio.descrTestoLiberoNote = value;
                }
                else
                {
                    // The debug entry marks, in the log, each item that takes the structured note
                    // path.
                    logger.Debug("TestoLibero time:");

                    // The structured note collects text, an optional timing range and optional
                    // coded elements. It is assigned to the item even when all of them are empty.
                    descrTestoLiberoNoteType descrTestoLiberoNote = new descrTestoLiberoNoteType();

                    if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, "desc_Test_Lib_note_Value_text")))
                        descrTestoLiberoNote.text = value;

                    // The helper is used only as an existence test here. The node itself is then
                    // fetched through the XmlNode indexer.
                    if (!String.IsNullOrEmpty(MilleUtils.GetCaseInsensitiveItemValue(nrPrest, "desc_Test_Lib_note_Value_effectiveTimeRVE")))
                    {
                        // The indexer returns the first child element with exactly this name. The
                        // helper calls below then read the unit, low and high values relative to
                        // that node.
                        XmlNode temporisticheControlli = nrPrest["desc_Test_Lib_note_Value_effectiveTimeRVE"];

                        // One unit code is read from the low bound and then applied to both bounds
                        // of the range.
                        string lowUnit = MilleUtils.GetCaseInsensitiveItemValue(temporisticheControlli, ElettronicaEnums._Eltag_Test_Lib_note_Text_effectiveTimeRVE_Low_Unit);
                        UnitType? unit = null;
                        // Only the three literal codes map to a unit, and the match is
                        // case-sensitive. Anything else, including empty, leaves unit null, which
                        // later clears unitSpecified on both bounds.
                        switch (lowUnit)
                        {
                            case "mint":
                                unit = UnitType.m;
                                break;
                            case "hint":
                                unit = UnitType.h;
                                break;
                            case "gint":
                                unit = UnitType.g;
                                break;
                        }

                        // valueLow only decides whether a low bound exists. The number actually
                        // sent is read from a separate value tag.
                        string valueLow = MilleUtils.GetCaseInsensitiveItemValue(temporisticheControlli, ElettronicaEnums._Eltag_Test_Lib_note_Text_effectiveTimeRVE_Low);

                        effectivetimeRVEtypeLow effectiveTimeRVELow = null;
                        // When the low tag is empty, low stays null, and the range is sent with
                        // only its high bound.
                        if (!String.IsNullOrEmpty(valueLow))
                        {
                            effectiveTimeRVELow = new effectivetimeRVEtypeLow();
                            // The low value is copied without an empty check, so it can be an
                            // empty string even though the bound exists.
                            effectiveTimeRVELow.value = MilleUtils.GetCaseInsensitiveItemValue(temporisticheControlli, ElettronicaEnums._Eltag_Test_Lib_note_Text_effectiveTimeRVE_Low_Value);

                            if (unit.HasValue)
                            {
                                effectiveTimeRVELow.unit = unit.Value;
                                effectiveTimeRVELow.unitSpecified = true;
                            }
                            else
                            {
                                effectiveTimeRVELow.unitSpecified = false;
                            }
                        }

                        // The high bound is always created, whether or not its value tag exists.
                        effectivetimeRVEtypeHigh effectiveTimeRVEHigh = new effectivetimeRVEtypeHigh();
                        effectiveTimeRVEHigh.value = MilleUtils.GetCaseInsensitiveItemValue(temporisticheControlli, ElettronicaEnums._Eltag_Test_Lib_note_Text_effectiveTimeRVE_High_Value);
                        if (unit.HasValue)
                        {
                            effectiveTimeRVEHigh.unit = unit.Value;
                            effectiveTimeRVEHigh.unitSpecified = true;
                        }
                        else
                        {
                            effectiveTimeRVEHigh.unitSpecified = false;
                        }

                        // The range combines the optional low bound and the always-present high
                        // bound.
                        effectivetimeRVEtype effectiveTimeRVE = new effectivetimeRVEtype();
                        effectiveTimeRVE.low = effectiveTimeRVELow;
                        effectiveTimeRVE.high = effectiveTimeRVEHigh;
                        // The use marker is always the control-timing value, regardless of the
                        // units read.
                        effectiveTimeRVE.use = SetUse.tempisticheControlli;

                        // At most one timing range is sent per note, wrapped in a one-element
                        // array.
                        descrTestoLiberoNote.effectiveTimeRVE = new effectivetimeRVEtype[] { effectiveTimeRVE };
                    }

                    // Coded elements are read only when this child element exists and has
                    // children. Otherwise code stays unset.
                    XmlNode dataElementixxxx = nrPrest["desc_Test_Lib_note_Value_dataElement"];
                    if (dataElementixxxx != null && dataElementixxxx.HasChildNodes)
                    {
                        List<CD1> dataElements = new List<CD1>();
                        XmlNodeList deis = dataElementixxxx.ChildNodes;
                        // Each child of the data-element node becomes one coded entry, in document
                        // order.
                        for (int j = 0; j < deis.Count; j++)
                        {
                            XmlNode deiNode = deis[j];

                            CD1 deiObj = new CD1();
                            // Code, code system and code system name are copied even when empty.
                            // Only display name and version below are omitted when blank.
                            deiObj.code = MilleUtils.GetCaseInsensitiveItemValue(deiNode, "code");
                            deiObj.codeSystem = MilleUtils.GetCaseInsensitiveItemValue(deiNode, "codeSystem");
                            deiObj.codeSystemName = MilleUtils.GetCaseInsensitiveItemValue(deiNode, "codeSystemName");

                            // The display name is optional: a blank value leaves the property
                            // unset instead of sending an empty string.
                            string displayName = MilleUtils.GetCaseInsensitiveItemValue(deiNode, "displayName");
                            if (!String.IsNullOrEmpty(displayName))
                            {
                                deiObj.displayName = displayName;
                            }

                            if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(deiNode, "codeSystemVersion")))
                            {
                                deiObj.codeSystemVersion = value;
                            }

                            dataElements.Add(deiObj);
                        }
                        // code is set only when at least one entry was collected, so an empty
                        // array is never assigned.
                        if (dataElements.Count > 0)
                        {
                            descrTestoLiberoNote.code = dataElements.ToArray();
                        }
                    }

                    // This replaces the note slot with the structured object. In this branch no
                    // plain-text value was stored earlier.
                    itemDettaglio.descrTestoLiberoNote = descrTestoLiberoNote;
                }

                // The substitutability flag, motivation, product note and quantity are copied as
                // raw strings, with no validation or conversion.
                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, "@nonSost")))
                    itemDettaglio.nonSost = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_MotivazioneNote)))
                    itemDettaglio.motivazNote = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, "@motivazFR")))
                    itemDettaglio.codMotivazione = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_NotaProd)))
                    itemDettaglio.notaProd = value;

                // Quantity is passed through as text, so a non-numeric value reaches the request
                // unchanged.
                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, "Quantita")))
                    itemDettaglio.quantita = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Prescrizione1)))
                    itemDettaglio.prescrizione1 = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Prescrizione2)))
                    itemDettaglio.prescrizione2 = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Cod_catalogo_prescr)))
                    itemDettaglio.codCatalogoPrescr = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Prest_TipoAccesso)))
                    itemDettaglio.tipoAccesso = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Prest_NumeroNota)))
                    itemDettaglio.numeroNota = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, "Prest_CondErogabilita")))
                    itemDettaglio.condErogabilita = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_ApproprPrescrittiva)))
                    itemDettaglio.approprPrescrittiva = value;

                if (!String.IsNullOrEmpty(value = MilleUtils.GetCaseInsensitiveItemValue(nrPrest, ElettronicaEnums._Eltag_Diag_Patologia)))
                    itemDettaglio.patologia = value;

                // Each finished entry is stored at the same index as its source child node, so the
                // request order matches the XML.
                res.ElencoDettagliPrescrizioni[i] = itemDettaglio;
            }

            // The request is returned fully populated. The only possible failures come from
            // parsing, key retrieval, date conversion or a missing item node, all raised as
            // exceptions earlier in the method.
            return res;
        }
    }
}
