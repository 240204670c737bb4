/*
 * Builds HL7 v2 messages in XML encoding for patient queries, inserts, updates and merges, and
 * reads the replies back. CreateHl7Message picks a layout from the operation and the HL7 version:
 * 2.3.1 for HL7v23 and 2.5 otherwise. It concatenates escaped values into hand-written XML, with
 * help from the static segment builders. GetACKResponse and GetIdPersona pull single values from
 * an acknowledgement through GetSingleNodeValue. GetPatientList drives an XmlParser whose
 * StartTagEvent and EndTagEvent callbacks track a path of open elements, stage composite parts in
 * instance fields and turn them into X1V1Patient properties on close, so one instance parses one
 * message at a time.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;
using It.Eim.Logging;
using System.Xml.Serialization;
using System.Security;
using System.Globalization;

namespace Eu.Teltaza.X1V1Gateway
{
	/// <summary>
	/// crea e legge i messaggi HL7 
	/// </summary>
	internal class Hl7Helper
	{
		/// <summary>
		/// Logger handed to each LocalCommandHelper that EndTagEvent creates while closing a PID.11
		/// address. Nothing else in the class uses it.
		/// </summary>
		LoggableClass _log = null;
		/// <summary>
		/// Connection settings used only when EndTagEvent builds a LocalCommandHelper to fill in
		/// comune data. The static message builders never read it.
		/// </summary>
		System.Data.Common.DbConnectionStringBuilder ConnectionRef;


		/// <summary>
		/// Patient being filled during a parse. It is replaced by a new X1V1Patient each time an
		/// ADR_A19 patient group opens, and appended to _patientList when that group closes.
		/// </summary>
		X1V1Patient _patient = null;
		/// <summary>
		/// Result of GetPatientList, recreated at the start of every call. Besides the patients, it
		/// receives the MSA outcome, the numeric result code and the description of the reply.
		/// </summary>
		X1V1PatientList _patientList = null;

		/// <summary>
		/// Raw MSA.6/CE.1 text, kept so the error message can show it when it does not parse as an
		/// integer.
		/// </summary>
		string _valueMSA6CE1 = string.Empty;

		/// <summary>
		/// Staged components of the PID.3 repetition being read. They are cleared when PID.3 opens,
		/// filled by its CX children, and interpreted together only when PID.3 closes. This is
		/// because the CX.5 type code, which comes after CX.1, decides which patient field CX.1
		/// belongs to.
		/// </summary>
		string _valuePID3CX1 = string.Empty;
		string _valuePID3CX4HD1 = string.Empty;
		string _valuePID3CX5 = string.Empty;
		string _valuePID3CX7 = string.Empty;
		string _valuePID3CX8 = string.Empty;

		/// <summary>
		/// Staged components of the PID.11 address being read. They are reset when PID.11 opens and
		/// resolved on close according to the XAD.7 address type.
		/// </summary>
		string _valuePID11XAD1 = string.Empty;
		string _valuePID11XAD3 = string.Empty;
		string _valuePID11XAD4 = string.Empty;
		string _valuePID11XAD5 = string.Empty;
		string _valuePID11XAD6 = string.Empty;
		string _valuePID11XAD7 = string.Empty;
		string _valuePID11XAD9 = string.Empty;

		/// <summary>
		/// Staged components of a PV1.7 entry. They are reset when PV1.7 opens and applied on close
		/// according to the XCN.13 type.
		/// </summary>
		string _valuePV17XCN1 = string.Empty;
		string _valuePV17XCN2FN1 = string.Empty;
		string _valuePV17XCN3 = string.Empty;
		string _valuePV17XCN13 = string.Empty;
		string _valuePV17XCN14HD1 = string.Empty;

		/// <summary>
		/// PV1.20 exemption text and its end-date text, combined into one EsenzionePersona when
		/// PV1.20 closes.
		/// </summary>
		string _valuePV120FC1 = string.Empty;
		string _valuePV120FC2TS1 = string.Empty;
		
		/// <summary>
		/// Both arguments are kept only for the parsing path through GetPatientList; nothing is
		/// checked here. The message builders and GetACKResponse are static and need no instance.
		/// </summary>
		public Hl7Helper(System.Data.Common.DbConnectionStringBuilder dbConnStringBuilder, LoggableClass log)
		{
			ConnectionRef = dbConnStringBuilder;
			_log = log;
		}


        /// <summary>
        /// Returns a whole HL7 XML message as one string for a Select, Insert, Update or Merge of
        /// the given patient. The top argument has two uses: it is the record count of a query, and
        /// in 2.5 a value of 0 or less drops QPD.2 and empties the RCP.2 count.
        /// LHAAssigningAuthority reaches only the 2.5 PID builder, IdMasterAssigningAuthority only
        /// the 2.5 query, and aslSenderCode and iiaActorCode only the 2.3.1 layouts. The three
        /// optional arguments are used by Merge alone.
        /// </summary>
        internal static string CreateHl7Message
            (
            PatientManager_OperationType operationType,
            HL7Version hl7Ver,
            string productNameAndVersion,
            string iiaActorCode,
            string aslSenderCode,

            X1V1Patient patient,
            string LHAAssigningAuthority, //  OID_US_LHA_ASSIGNING_AUTHORITY,
            string IdMasterAssigningAuthority, //  OID_US_MASTER_ASSIGNING_AUTHORITY,

            int top,
            long? mergeId = null, string cognomeVittima = null, string nomeVittima = null)
        {
            // The null check sits outside the try, so this message reaches the caller as is.
            // Failures inside the try are all replaced by the generic error at the end.
            if (patient == null)
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    "Errore: patient e` null in CreateHl7Message");
            try
            {
                string retString = string.Empty;
                string Mid;
                DateTime nowDateTime = DateTime.Now;
                // Mid has 17 digits: yyyyMMddHHmmss plus milliseconds. It is formatted with the
                // invariant culture, so digits and calendar do not depend on the server locale.
                // Its first 14 characters fill the TS.1 timestamps, and the full value, prefixed
                // with M or MID, forms the message control id.
                Mid = nowDateTime.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);

                // The outer switch picks the message family from the operation. Each case then
                // picks the 2.3.1 or 2.5 layout by comparing hl7Ver with HL7v23.
                switch (operationType)
                {
                    case PatientManager_OperationType.Select:
                        // HL7v23 query: a QRY_A19 with an XML declaration. QRD.7 carries top as a
                        // record count, QRD.8 carries the escaped Cognome and Nome, and QRF.4
                        // carries the escaped iiaActorCode.
                        if (hl7Ver == HL7Version.HL7v23)
                        {
                            // The QRF.5 repetitions are positional: each filter is known only by
                            // its place in the list. The empty ones must stay, and adding or
                            // removing one shifts the meaning of every later field. Placeholder
                            // numbers do not follow document order: {18} fills MSH.4 near the top,
                            // and {19} and {20} close the list. Comune codes are padded to six
                            // digits with D6, so 1234 becomes 001234, and a missing code gives an
                            // empty field. Both comune objects are dereferenced without a null
                            // check.
                            retString = string.Format(
                                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><QRY_A19 xmlns=\"urn:hl7-org:v2xml\">" +
                                "	<MSH>" +
                                "		<MSH.1>|</MSH.1>" +
                                "		<MSH.2>^~\\&amp;</MSH.2>" +
                                "		<MSH.3>" +
                                "			<HD.1>{0}</HD.1>" +
                                "		</MSH.3>" +
                                "		<MSH.4><HD.1>{18}</HD.1></MSH.4>" +
                                "		<MSH.7>" +
                                "			<TS.1>{1}</TS.1>" +
                                "		</MSH.7>" +
                                "		<MSH.9>" +
                                "			<MSG.1>QRY</MSG.1>" +
                                "			<MSG.2>A19</MSG.2>" +
                                "			<MSG.3>QRY_A19</MSG.3>" +
                                "		</MSH.9>" +
                                "		<MSH.10>M{2}</MSH.10>" +
                                "		<MSH.11>" +
                                "			<PT.1>P</PT.1>" +
                                "			<PT.2>not present</PT.2>" +
                                "		</MSH.11>" +
                                "		<MSH.12>" +
                                "			<VID.1>2.3.1</VID.1>" +
                                "		</MSH.12>" +
                                "	</MSH>" +
                                "	<QRD>" +
                                "		<QRD.1>" +
                                "			<TS.1>{1}</TS.1>" +
                                "		</QRD.1>" +
                                "		<QRD.2>R</QRD.2>" +
                                "		<QRD.3>I</QRD.3>" +
                                "		<QRD.4>Q{2}</QRD.4>" +
                                "		<QRD.7>" +
                                "			<CQ.1>{3}</CQ.1>" +
                                "			<CQ.2>" +
                                "				<CE.1>RD</CE.1>" +
                                "			</CQ.2>" +
                                "		</QRD.7>" +
                                "		<QRD.8>" +
                                "			<XCN.2>" +
                                "				<FN.1>{4}</FN.1>" +
                                "			</XCN.2>" +
                                "			<XCN.3>{5}</XCN.3>" +
                                "		</QRD.8>" +
                                "		<QRD.9>" +
                                "			<CE.1>DEM</CE.1>" +
                                "		</QRD.9>" +
                                "		<QRD.10>" +
                                "			<CE.1/>" +
                                "		</QRD.10>" +
                                "	</QRD>" +
                                "	<QRF>" +
                                "		<QRF.1>IIA</QRF.1>" +
                                "		<QRF.4>{6}</QRF.4>" +
                                "		<QRF.5>{7}</QRF.5>" +
                                "		<QRF.5>{8}</QRF.5>" +
                                "		<QRF.5>{9}</QRF.5>" +
                                "		<QRF.5>{10}</QRF.5>" +
                                "		<QRF.5>{11}</QRF.5>" +
                                "		<QRF.5/>" +
                                "		<QRF.5/>" +
                                "		<QRF.5>{12}</QRF.5>" +
                                "		<QRF.5>{13}</QRF.5>" +
                                "		<QRF.5></QRF.5>" +
                                "		<QRF.5/>" +
                                "		<QRF.5/>" +
                                "		<QRF.5/>" +
                                "		<QRF.5/>" +
                                "		<QRF.5/>" +
                                "		<QRF.5>{14}</QRF.5>" +
                                "		<QRF.5/>" +
                                "		<QRF.5>{15}</QRF.5>" +
                                "		<QRF.5>{16}</QRF.5>" +
                                "		<QRF.5>{17}</QRF.5>" +
                                "		<QRF.5>{19}</QRF.5>" +
                                "		<QRF.5>{20}</QRF.5>" +
                                "	</QRF>" +
                                "</QRY_A19>",
                                productNameAndVersion,
                                Mid.Substring(0, 14),
                                Mid, 
                                top,
                                SecurityElement.Escape(patient.Cognome),
                                SecurityElement.Escape(patient.Nome),
                                SecurityElement.Escape(iiaActorCode),
                                SecurityElement.Escape(patient.CodiceFiscale),
                                SecurityElement.Escape(patient.TesseraSanitaria),
                                DataHelper.ToString(patient.DataNascita, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
                                patient.ComuneNascita.CodiceInternoComune.HasValue? patient.ComuneNascita.CodiceInternoComune.Value.ToString("D6"):"",
                                patient.ComuneResidenza.CodiceInternoComune.HasValue ? patient.ComuneResidenza.CodiceInternoComune.Value.ToString("D6") : "",
                                "",
                                "",
                                patient.IdPersona.HasValue ? patient.IdPersona.ToString() : "",
                                SecurityElement.Escape(patient.Sesso),
                                SecurityElement.Escape(patient.IdRegionalePersona),
                                SecurityElement.Escape(patient.IdMaster),
                                SecurityElement.Escape(aslSenderCode),
                                SecurityElement.Escape(patient.CodiceSTP),
                                SecurityElement.Escape(patient.TEAM_CIN)
                                );
                        }
                        else
                        {
                            // Query for any version other than HL7v23: a QBP_Q21 structure with
                            // trigger Q22 and no XML declaration. The header is formatted here,
                            // and the QPD and RCP segments are appended piece by piece below.
                            retString = string.Format(
                            "  <QBP_Q21 xmlns=\"urn:hl7-org:v2xml\">" +
                            "	<MSH>" +
                            "		<MSH.1>|</MSH.1> " +
                            "		<MSH.2>^~\\&amp;</MSH.2> " +
                            "		<MSH.3>" +
                            "			<HD.2>{0}</HD.2>" +
                            "		</MSH.3>"+
                            "		<MSH.5>           <HD.2>MPI</HD.2>       </MSH.5>" +
                            "		<MSH.7>" +
                            "			<TS.1>{1}</TS.1>" +
                            "		</MSH.7>" +
                            "		<MSH.9>" +
                            "			<MSG.1>QBP</MSG.1> " +
                            "			<MSG.2>Q22</MSG.2> " +
                            "			<MSG.3>QBP_Q21</MSG.3> " +
                            "		</MSH.9>" +
                            "		<MSH.10>MID{2}</MSH.10>" + 
                            "		<MSH.11>" +
                            "			<PT.1>P</PT.1> " +
                            "			<PT.2/>" +
                            "		</MSH.11>" +
                            "		<MSH.12>" +
                            "			<VID.1>2.5</VID.1> " +
                            "		</MSH.12>" +
                            "		<MSH.17>ITA</MSH.17>" +
                            "		<MSH.18>ASCII</MSH.18>" +
                            "	</MSH>", productNameAndVersion, Mid.Substring(0, 14), Mid);
                            // QPD.1 names the query. From here on, each criterion the patient
                            // carries becomes its own QPD.3 repetition: a field path in CE.1 and a
                            // value in CE.2. Empty properties are therefore simply left out of the
                            // query rather than sent blank.
                            retString += 
                                "   <QPD>" +
                                "    <QPD.1>" +
                                "       <CE.1>Q22</CE.1>" +
                                "       <CE.2>Find candidates</CE.2>" +
                                "       <CE.3>HL7v2.5</CE.3>" +
                                "    </QPD.1>";

                            // A query id is sent only when a result limit is set. It reuses the
                            // message timestamp: Qid_ followed by the 17 digits of Mid.
                            if (top > 0)
                            {
                                string qpd2 = "Qid_" + Mid;
                                retString += String.Format                                    
                                        ("    <QPD.2>{0}</QPD.2>", qpd2);
                            }
                            // Cognome, Nome and Sesso go through
                            // DataHelper.TranslateToLHAFormatXML, while the identifier values
                            // further down use SecurityElement.Escape.
                            if (!string.IsNullOrEmpty(patient.Cognome))
                                retString += "    <QPD.3>" +
                                        "       <CE.1>@PID.5.1</CE.1>" + 
                                        String.Format
                                        ("       <CE.2>{0}</CE.2>", DataHelper.TranslateToLHAFormatXML(patient.Cognome)) + 
                                        "    </QPD.3>";

                            if (!string.IsNullOrEmpty(patient.Nome))
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.5.2</CE.1>" +
                                        String.Format
                                        ("       <CE.2>{0}</CE.2>", DataHelper.TranslateToLHAFormatXML(patient.Nome)) +    
                                        "    </QPD.3>";

                            // The nullable date is compared with DateTime.MinValue as well as
                            // null, so an unset default date counts as missing and is not sent.
                            if (patient.DataNascita != null && patient.DataNascita > DateTime.MinValue)
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.7.1</CE.1>" +
                                        String.Format
                                        ("       <CE.2>{0}</CE.2>", DataHelper.ToString(patient.DataNascita, "yyyyMMdd", CultureInfo.InvariantCulture) ) +
                                        "    </QPD.3>";

                            if (!string.IsNullOrEmpty(patient.Sesso))
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.8.1</CE.1>" + 
                                        String.Format
                                        ("       <CE.2>{0}</CE.2>", DataHelper.TranslateToLHAFormatXML(patient.Sesso)) +
                                        "    </QPD.3>";

                            // The lifted comparison is false when IdPersona is null, so a missing
                            // or non-positive id is left out. The number is written unescaped,
                            // with PI as its type in CE.4.
                            if (patient.IdPersona > 0)
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.3.1</CE.1>" +
                                        String.Format
                                        ("       <CE.2>{0}</CE.2>", patient.IdPersona) +
                                        "       <CE.4>PI</CE.4>" +
                                        "    </QPD.3>";

                            // Every identifier criterion targets @PID.3.1 and is told apart only
                            // by the type in CE.4. Here that is the IdMaster authority passed by
                            // the caller; below, the types are PNT, HC, NNITA and SS.
                            if (!string.IsNullOrEmpty(patient.IdMaster))
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.3.1</CE.1>" +
                                        String.Format("       <CE.2>{0}</CE.2>", SecurityElement.Escape(patient.IdMaster)) +
                                        String.Format("       <CE.4>{0}</CE.4>", SecurityElement.Escape(IdMasterAssigningAuthority)) +
                                        "    </QPD.3>";

                            if (!string.IsNullOrEmpty(patient.STP_Codice))
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.3.1</CE.1>" +
                                        String.Format("       <CE.2>{0}</CE.2>", SecurityElement.Escape(patient.STP_Codice)) +
                                        "       <CE.4>PNT</CE.4>" +
                                        "    </QPD.3>";

                            if (!string.IsNullOrEmpty(patient.TEAM_PIN))
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.3.1</CE.1>" +
                                        String.Format("       <CE.2>{0}</CE.2>", SecurityElement.Escape(patient.TEAM_PIN)) +
                                        "       <CE.4>HC</CE.4>" +
                                        "    </QPD.3>";

                            if (!string.IsNullOrEmpty(patient.CodiceFiscale))
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.3.1</CE.1>" +
                                        String.Format("       <CE.2>{0}</CE.2>", SecurityElement.Escape(patient.CodiceFiscale)) +
                                        "       <CE.4>NNITA</CE.4>" +
                                        "    </QPD.3>";

                            if (!string.IsNullOrEmpty(patient.TesseraSanitaria))
                                retString += 
                                        "    <QPD.3>" +
                                        "       <CE.1>@PID.3.1</CE.1>" +
                                        String.Format("       <CE.2>{0}</CE.2>", SecurityElement.Escape(patient.TesseraSanitaria)) +
                                        "       <CE.4>SS</CE.4>" +
                                        "    </QPD.3>";

                            // RCP.2 is always written. Its CQ.1 count is empty when top is 0 or
                            // negative, and RCP.3 requests a real-time response.
                            retString += "   </QPD>";
                            retString += "   <RCP>" +
                                "      <RCP.1>I</RCP.1>" +
                                "      <RCP.2>" + String.Format("         <CQ.1>{0}</CQ.1>", top > 0 ? top.ToString() : string.Empty) +
                                "         <CQ.2>            <CE.1>RD</CE.1>         </CQ.2>" +
                                "      </RCP.2>" +
                                "      <RCP.3>" +
                                "         <CE.1>R</CE.1>" +
                                "         <CE.2>Real time</CE.2>" +
                                "      </RCP.3>" +
                                "   </RCP>";
                            retString += "  </QBP_Q21>";
                        }
                        break;

                    // Insert and Update share one layout per version. They differ only in the
                    // event codes chosen from operationType and in how PV1.18 is filled.
                    case PatientManager_OperationType.Insert:
                    case PatientManager_OperationType.Update:
                        // HL7v23 builds an ADT_A01 structure whose trigger is A04 for Insert and
                        // A08 for Update. EVN.4 is set to INS or AGG to match.
                        if (hl7Ver == HL7Version.HL7v23)
                        {
                            retString = string.Format(
                                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ADT_A01 xsi:schemaLocation=\"urn:hl7-org:v2xml\" xmlns=\"urn:hl7-org:v2xml\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                                "	<MSH>" +
                                "		<MSH.1>|</MSH.1> " +
                                "		<MSH.2>^~\\&amp;</MSH.2> " +
                                "		<MSH.3>" +
                                "			<HD.2>{0}</HD.2>" +
                                "		</MSH.3>" +
                                "		<MSH.4><HD.1>{5}</HD.1></MSH.4>" +
                                "		<MSH.7>" +
                                "			<TS.1>{1}</TS.1>" +
                                "		</MSH.7>" +
                                "		<MSH.9>" +
                                "			<MSG.1>ADT</MSG.1> " +
                                "			<MSG.2>{2}</MSG.2> " +
                                "			<MSG.3>ADT_A01</MSG.3> " +
                                "		</MSH.9>" +
                                "		<MSH.10>MID{3}</MSH.10>" +
                                "		<MSH.11>" +
                                "			<PT.1>P</PT.1> " +
                                "			<PT.2>not present</PT.2> " +
                                "		</MSH.11>" +
                                "		<MSH.12>" +
                                "			<VID.1>2.3.1</VID.1> " +
                                "		</MSH.12>" +
                                "	</MSH>" +
                                "   <EVN>" +
                                "		<EVN.2>" +
                                "			<TS.1>{1}</TS.1>" +
                                "		</EVN.2>" +
                                "		<EVN.4>{4}</EVN.4> " +
                                "	</EVN>",
                                productNameAndVersion,
                                Mid.Substring(0, 14),
                                (operationType == PatientManager_OperationType.Insert) ? "A04" : "A08",
                                Mid,
                                (operationType == PatientManager_OperationType.Insert) ? "INS" : "AGG",
                                SecurityElement.Escape(aslSenderCode)
                            );

                            // PID.3 repetitions follow, one per identifier the patient has. Each
                            // is tagged in CX.5 with a type code that EndTagEvent switches on when
                            // reading replies: IDAZIE, CF, CS, IDMASTER, AUSLAPPART, STP or TEAM.
                            retString += "	<PID>";

                            // Only a null IdPersona omits this identifier; zero or a negative
                            // value is still written. The 2.5 builder, by contrast, requires a
                            // positive value.
                            if (patient.IdPersona != null) retString += String.Format(
                                "		<PID.3>" +
                                "			<CX.1>{0}</CX.1> " +
                                "			<CX.4>" +
                                "				<HD.1>IdAzie</HD.1> " +
                                "				<HD.2>ID Aziendale</HD.2> " +
                                "			</CX.4>" +
                                "			<CX.5>IDAZIE</CX.5> " +
                                "		</PID.3>",
                                patient.IdPersona);

                            // CodiceFiscale is upper-cased before escaping. The IsNullOrEmpty test
                            // keeps ToUpper from running on null.
                            if (!string.IsNullOrEmpty(patient.CodiceFiscale)) retString += String.Format(
                                "		<PID.3>" +
                                "			<CX.1>{0}</CX.1> " +
                                "			<CX.4>" +
                                "				<HD.1>MinFin</HD.1> " +
                                "				<HD.2>Ministero Finanze</HD.2> " +
                                "			</CX.4>" +
                                "			<CX.5>CF</CX.5> " +
                                "		</PID.3>",
                                SecurityElement.Escape(patient.CodiceFiscale.ToUpper()));

                            // HD.1 holds a six-digit value: the region and ASL assistance codes,
                            // each padded with D3, so region 8 and ASL 101 give 008101. If either
                            // is null or not positive, the field is 000000, which the parser reads
                            // back as two zeros. The ?? tests run first, so .Value is only reached
                            // on non-null values.
                            if (!string.IsNullOrEmpty(patient.TesseraSanitaria)) retString += String.Format(
                                "		<PID.3>" +
                                "			<CX.1>{0}</CX.1> " +
                                "			<CX.4>" +
                                "				<HD.1>{1}</HD.1> " +
                                "				<HD.2 /> " +
                                "				<HD.3>AUSLassist</HD.3> " +
                                "			</CX.4>" +
                                "			<CX.5>CS</CX.5> " +
                                "		</PID.3>",
                                SecurityElement.Escape(patient.TesseraSanitaria),
                                (patient.CodiceRegioneASLAssistenza ?? 0) > 0 && (patient.CodiceASLAssistenza ?? 0) > 0 ? String.Format("{0}{1}", patient.CodiceRegioneASLAssistenza.Value.ToString("D3"), patient.CodiceASLAssistenza.Value.ToString("D3")) : "000000");

                            if (!string.IsNullOrEmpty(patient.IdMaster)) retString += String.Format(
                                "		<PID.3>" +
                                "			<CX.1>{0}</CX.1> " +
                                "			<CX.4>" +
                                "				<HD.1></HD.1> " +
                                "				<HD.2></HD.2> " +
                                "			</CX.4>" +
                                "			<CX.5>IDMASTER</CX.5> " +
                                "		</PID.3>" ,
                                SecurityElement.Escape(patient.IdMaster)) ;

                            // The residence region and ASL are sent as their own PID.3, with a
                            // fixed seven-zero CX.1 and HD.1 built like the CS code above. It is
                            // written only when both parts are positive, and the parser reads it
                            // back through the AUSLAPPART case.
                            if ((patient.CodiceRegioneASLResidenza ?? 0) > 0 && (patient.CodiceASLResidenza ?? 0) > 0) retString += String.Format(
                                "		<PID.3>" +
                                "			<CX.1>0000000</CX.1> " +
                                "			<CX.4>" +
                                "				<HD.1>{0}{1}</HD.1> " +
                                "				<HD.2 /> " +
                                "				<HD.3>AUSLappart</HD.3> " +
                                "			</CX.4>" +
                                "			<CX.5>AUSLAPPART</CX.5> " +
                                "		</PID.3>",
                                patient.CodiceRegioneASLResidenza.Value.ToString("D3"), patient.CodiceASLResidenza.Value.ToString("D3")) ;

                            // STP and TEAM identifiers reuse GeneratePID3, which adds the CX.7 and
                            // CX.8 dates only when they hold a value later than DateTime.MinValue.
                            if (!string.IsNullOrEmpty(patient.STP_Codice)) retString += GeneratePID3(patient.STP_Codice, string.Empty, "STP",
                                patient.STP_DataInizioValidita, patient.STP_DataFineValidita);

                            if (!string.IsNullOrEmpty(patient.TEAM_CIN)) retString += GeneratePID3(patient.TEAM_CIN, patient.TEAM_EnteEmittente, "TEAM",
                                patient.TEAM_DataEmissione, patient.TEAM_DataScadenza);

                            // Cognome, Nome, DataNascita and Sesso come from the helper shared
                            // with the 2.5 path. That helper calls ToUpper on Sesso, so a null
                            // Sesso fails the whole call with the generic error.
                            retString += GeneratePID5_7_8(patient);

                            // The birth comune uses XAD.7 type BR and only its six-digit code in
                            // XAD.9. This is the type that EndTagEvent maps back to ComuneNascita.
                            if ((patient.CodiceInternoComuneNascita??0) > 0)
                            {
                                retString += String.Format(
                                        "		<PID.11>" +
                                        "			<XAD.1></XAD.1> " +
                                        "			<XAD.3 /> " +
                                        "			<XAD.4 /> " + // luogo nascita
                                        "			<XAD.5></XAD.5> " +
                                        "			<XAD.6></XAD.6> " +
                                        "			<XAD.7>BR</XAD.7> " +
                                        "			<XAD.9>{0}</XAD.9> " + // codice comune nascita
                                        "		</PID.11>",
                                        patient.CodiceInternoComuneNascita.Value.ToString("D6"));
                            }

                            // The residence address (type L) is written when any of comune code,
                            // IndirizzoResidenza or CapResidenza is present; missing parts become
                            // empty elements. The domicile block below (type H) follows the same
                            // rule.
                            if ((patient.CodiceInternoComuneResidenza ?? 0) > 0 || !string.IsNullOrEmpty(patient.IndirizzoResidenza) ||
                                !string.IsNullOrEmpty(patient.CapResidenza))
                            {
                                retString += String.Format(
                                    "		<PID.11>" +
                                    "			<XAD.1>{0}</XAD.1> " + // indirizzo
                                    "			<XAD.3 /> " + 
                                    "			<XAD.4 /> " +
                                    "			<XAD.5>{1}</XAD.5> " + // cap
                                    "			<XAD.6></XAD.6> " + 
                                    "			<XAD.7>L</XAD.7> " + // codice tipo indirizzo
                                    "			<XAD.9>{2}</XAD.9> " + // codice comune residenza
                                    "		</PID.11>",
                                    string.IsNullOrEmpty(patient.IndirizzoResidenza) ? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.IndirizzoResidenza),
                                    string.IsNullOrEmpty(patient.CapResidenza) ? string.Empty : SecurityElement.Escape(patient.CapResidenza),
                                    (patient.CodiceInternoComuneResidenza ?? 0) > 0 ? patient.CodiceInternoComuneResidenza.Value.ToString("D6") : string.Empty);
                            }

                            if ((patient.CodiceInternoComuneDomicilio ?? 0) > 0 || !string.IsNullOrEmpty(patient.IndirizzoDomicilio) ||
                                    !string.IsNullOrEmpty(patient.CapDomicilio))
                            {
                                retString += String.Format(
                                    "		<PID.11>" +
                                    "			<XAD.1>{0}</XAD.1> " + // indirizzo
                                    "			<XAD.3 /> " +
                                    "			<XAD.4 /> " +
                                    "			<XAD.5>{1}</XAD.5> " + // cap
                                    "			<XAD.6></XAD.6> " +
                                    "			<XAD.7>H</XAD.7> " + // codice tipo indirizzo
                                    "			<XAD.9>{2}</XAD.9> " + // codice comune domicilio
                                    "		</PID.11>",
                                    string.IsNullOrEmpty(patient.IndirizzoDomicilio) ? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.IndirizzoDomicilio),
                                    string.IsNullOrEmpty(patient.CapDomicilio) ? string.Empty : SecurityElement.Escape(patient.CapDomicilio),
                                    (patient.CodiceInternoComuneDomicilio ?? 0) > 0 ? patient.CodiceInternoComuneDomicilio.Value.ToString("D6") : string.Empty);
                            }

                            // Up to three numbers go into separate PID.13 repetitions, carried
                            // only in XTN.7. The parser refills Telefono1 to Telefono3 in the
                            // order it meets them.
                            if (!string.IsNullOrEmpty(patient.Telefono1)) retString += String.Format(
                                "		<PID.13>" +
                                "			<XTN.7>{0}</XTN.7> " + // Telefono
                                "		</PID.13>",
                                SecurityElement.Escape(patient.Telefono1));

                            if (!string.IsNullOrEmpty(patient.Telefono2)) retString += String.Format(
                                "		<PID.13>" +
                                "			<XTN.7>{0}</XTN.7> " + // Telefono
                                "		</PID.13>",
                                SecurityElement.Escape(patient.Telefono2));

                            if (!string.IsNullOrEmpty(patient.Telefono3)) retString += String.Format(
                                "		<PID.13>" +
                                "			<XTN.7>{0}</XTN.7> " + // Telefono
                                "		</PID.13>",
                                SecurityElement.Escape(patient.Telefono3));

                            // The nationality code is escaped, and CE.3 names the coding system.
                            if (!string.IsNullOrEmpty(patient.CodiceInternoNazionalita)) retString += String.Format(
                                "		<PID.26>" +
                                "			<CE.1>{0}</CE.1> " + // Codice Nazionalita
                                "			<CE.2 /> " +
                                "			<CE.3>ISTAT</CE.3> " +
                                "		</PID.26>",
                                SecurityElement.Escape(patient.CodiceInternoNazionalita));

                            retString += "	</PID>";

                            // PV1.2 is fixed to A in this layout, while the 2.5 layout uses N.
                            retString += 
                                    "	<PV1>" +
                                    "		<PV1.2>A</PV1.2> ";
                            // This entry uses XCN.13 CF with CodiceFiscaleMedicoMMG in XCN.1. It
                            // puts CognomeNomeMedicoMMG whole into XCN.2/FN.1 and the residence
                            // district code into XCN.14/HD.1. On reading, FN.1 and XCN.3 are
                            // joined back into CognomeNomeMedicoMMG.
                            if (!string.IsNullOrEmpty(patient.CodiceFiscaleMedicoMMG)) retString +=
                                    string.Format("     <PV1.7>" +
                                     "        <XCN.1>{0}</XCN.1>" +
                                     "        <XCN.2>" +
                                     "          <FN.1>{1}</FN.1>" +
                                     "        </XCN.2>" +
                                     "        <XCN.3 />" +
                                     "        <XCN.9>" +
                                     "          <HD.1>MinFin</HD.1>" +
                                     "          <HD.2>Ministero Finanze</HD.2>" +
                                     "        </XCN.9>" +
                                     "        <XCN.13>CF</XCN.13>" +
                                     "        <XCN.14>" +
                                     "          <HD.1>{2}</HD.1>" +
                                     "          <HD.3>codice distretto</HD.3>" +  // codice distretto
                                     "        </XCN.14>" +
                                     "      </PV1.7>",
                                     SecurityElement.Escape(patient.CodiceFiscaleMedicoMMG),                     
                                     string.IsNullOrEmpty(patient.CognomeNomeMedicoMMG)? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.CognomeNomeMedicoMMG),
                                     string.IsNullOrEmpty(patient.CodiceDistrettoASLResidenza) ? string.Empty : SecurityElement.Escape(patient.CodiceDistrettoASLResidenza.ToString()));
                            // The numeric CodiceMedicoMMG gets its own PV1.7 tagged CODMAT. Both
                            // PV1.7 repetitions can appear in one message.
                            if ((patient.CodiceMedicoMMG ?? 0) > 0) retString += String.Format
                                (
                                    "     <PV1.7>" +
                                    "        <XCN.1>{0}</XCN.1>" +
                                    "        <XCN.13>CODMAT</XCN.13>" +
                                    "      </PV1.7>",
                                    patient.CodiceMedicoMMG);

                            // Update sends the stored PosizioneAssistenziale only when it is
                            // non-empty, while Insert always sends E.
                            if (operationType == PatientManager_OperationType.Update)
                            {
                                if (!string.IsNullOrEmpty(patient.PosizioneAssistenziale)) retString += String.Format
                                    (
                                    "		<PV1.18>{0}</PV1.18> ",
                                    SecurityElement.Escape(patient.PosizioneAssistenziale));
                            }
                            else
                                retString += String.Format
                                (
                                    "		<PV1.18>E</PV1.18> ");
                            retString += "	</PV1>";

                            // GT1 is added only when DataSceltaMedicoMMG holds a value later than
                            // DateTime.MinValue. It carries the name in XPN.2 and that date as
                            // yyyyMMdd in GT1.13.
                            if (patient.DataSceltaMedicoMMG != null && patient.DataSceltaMedicoMMG > DateTime.MinValue)
                                retString += String.Format(
                                    "<GT1>" +
                                    "  <GT1.1>1</GT1.1>" +// Set ID
                                    "  <GT1.3>" +
                                    "    <XPN.2>{0}</XPN.2>" +
                                    "  </GT1.3>" +
                                    "  <GT1.13>{1}</GT1.13>" +
                                    "  <GT1.14 />" +
                                    "</GT1>",
                                    string.IsNullOrEmpty(patient.CognomeNomeMedicoMMG) ? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.CognomeNomeMedicoMMG),
                                    DataHelper.ToString(patient.DataSceltaMedicoMMG, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));

                            retString += "</ADT_A01>	";
                        }
                        else
                        {
                            // HL7v25 Insert or Update builds an ADT_A05 whose MSH and EVN come
                            // from GenerateHeaders. That method reads the clock again, so its
                            // timestamp and id come from a separate instant, not from Mid.
                            retString = "<ADT_A05 xmlns=\"urn:hl7-org:v2xml\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:hl7-org:v2xml\">";

                            retString += GenerateHeaders(operationType, productNameAndVersion);

                            // The PID segment is shared with Merge; LHAAssigningAuthority becomes
                            // the HD.1 of the PI identifier.
                            retString += GeneratePIDSegment_25(patient, LHAAssigningAuthority);

                            // PD1 is always written, possibly empty. Each non-empty ASL, zone or
                            // district code becomes one PD1.3 entry with a fixed type code in
                            // XON.7.
                            retString += "	<PD1>";
                            if (!string.IsNullOrEmpty(patient.ASLAssistenza.Codice))
                                retString += GeneratePD1_3("ASLA", patient.ASLAssistenza.Codice);
                            if (!string.IsNullOrEmpty(patient.ASLResidenza.Codice))
                                retString += GeneratePD1_3("ASLR", patient.ASLResidenza.Codice);
                            if (!string.IsNullOrEmpty(patient.CodiceZonaSubcomDomicilio))
                                retString += GeneratePD1_3("DISA", patient.CodiceZonaSubcomDomicilio);
                            if (!string.IsNullOrEmpty(patient.CodiceZonaSubcomResidenza))
                                retString += GeneratePD1_3("DISR", patient.CodiceZonaSubcomResidenza);
                            if (!string.IsNullOrEmpty(patient.CodiceDistrettoASLAssistenza))
                                retString += GeneratePD1_3("TERA", patient.CodiceDistrettoASLAssistenza);
                            if (!string.IsNullOrEmpty(patient.CodiceDistrettoASLResidenza))
                                retString += GeneratePD1_3("TERR", patient.CodiceDistrettoASLResidenza);
                            retString += "	</PD1>";

                            // The PV1 body is gathered first, so the whole segment, with PV1.2 N
                            // and PV1.18, is written only when at least one MMG identifier exists.
                            string pv1 = string.Empty;
                            // MedicoMMG's Cognome and Nome go to XCN.2/FN.1 and XCN.3 with type
                            // NNITA. MedicoMMG is dereferenced whenever CodiceFiscaleMedicoMMG is
                            // set.
                            if (!string.IsNullOrEmpty(patient.CodiceFiscaleMedicoMMG))
                                pv1 += String.Format(
                                    "        <PV1.7>" +
                                    "            <XCN.1>{0}</XCN.1>" +
                                    "            <XCN.2>" +
                                    "                <FN.1>{1}</FN.1>" +
                                    "            </XCN.2>" +
                                    "            <XCN.3>{2}</XCN.3>" +
                                    "            <XCN.13>NNITA</XCN.13>" +
                                    "        </PV1.7>",
                                    patient.CodiceFiscaleMedicoMMG,
                                    SecurityElement.Escape(patient.MedicoMMG.Cognome),
                                    SecurityElement.Escape(patient.MedicoMMG.Nome));
                            // The regional MMG code, type RRI, can appear beside the
                            // CodiceFiscaleMedicoMMG entry.
                            if (!string.IsNullOrEmpty(patient.CodiceRegionaleMedicoMMG))
                                pv1 += String.Format(
                                    "        <PV1.7>" +
                                    "            <XCN.1>{0}</XCN.1>" +
                                    "            <XCN.13>RRI</XCN.13>" +
                                    "        </PV1.7>",
                                    SecurityElement.Escape(patient.CodiceRegionaleMedicoMMG));
                            if (!string.IsNullOrEmpty(pv1))
                                retString += String.Format(
                                    "    <PV1>" +
                                    "        <PV1.2>N</PV1.2>" + pv1 +
                                    "        <PV1.18>{0}</PV1.18>" +
                                    "    </PV1>",
                                    SecurityElement.Escape(patient.PosizioneAssistenziale));
                            retString += "</ADT_A05>";
                        }
                        break;
                    // Merge is built only for HL7v25. The version check throws inside the try, so
                    // the caller receives the generic error rather than this message.
                    case PatientManager_OperationType.Merge:
                        if (hl7Ver != HL7Version.HL7v25)
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                                "Operazione di MERGE non ammessa (solo HL7 v.2.5)");
                        retString = "<ADT_A39 xmlns=\"urn:hl7-org:v2xml\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:hl7-org:v2xml\">";
                        retString += GenerateHeaders(operationType, productNameAndVersion);

                        retString += "<ADT_A39.PATIENT>";
                        retString += GeneratePIDSegment_25(patient, LHAAssigningAuthority);
                        // MRG.1 gives mergeId under the LHA authority with type PI, and MRG.7
                        // gives cognomeVittima and nomeVittima. String.Format writes a null
                        // mergeId as an empty CX.1.
                        retString += string.Format(
                            "        <MRG>" +
                                "            <MRG.1>" +
                                "                <CX.1>{0}</CX.1>" +
                                "                <CX.4>" +
                                "                    <HD.1>LHA</HD.1>" +
                                "                </CX.4>" +
                                "                <CX.5>PI</CX.5>" +
                                "            </MRG.1>" +
                                "            <MRG.7>" +
                                "                <XPN.1>" +
                                "                    <FN.1>{1}</FN.1>" +
                                "                </XPN.1>" +
                                "                <XPN.2>{2}</XPN.2>" +
                                "            </MRG.7>" +
                                "        </MRG>",
                                                   mergeId, SecurityElement.Escape(cognomeVittima), SecurityElement.Escape(nomeVittima));
                        retString += "</ADT_A39.PATIENT>";
                        retString += "</ADT_A39>";
                        break;

                    // Any operation value other than the four handled cases throws here, and that
                    // exception is also replaced by the generic error below.
                    default:
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                            "E` stata specificato una direttiva diversa da SELECT, INSERT o UPDATE");
                }
                return retString;
            }
            catch (System.Exception)
            {
                // Every exception from the try, including the explicit ones above, is replaced
                // with GENERIC_ERROR plus the method name. The caught exception is not passed to
                // the new one.
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    Resources.X1V1GatewayLangResources.GENERIC_ERROR + " (CreateHl7Message)");
            }
        }


		
		/// <summary>
		/// Builds the MSH and EVN segments of the 2.5 ADT messages. Merge maps to trigger A40 on
		/// structure ADT_A39, Insert maps to A28, and every other operation maps to A31, the last
		/// two on ADT_A05. It takes its own timestamp with the same 17-digit invariant format as
		/// CreateHl7Message: 14 digits for TS.1 and all 17 after MID for MSH.10.
		/// </summary>
		private static string GenerateHeaders(PatientManager_OperationType operationType, string productNameAndVersion)
		{
			string Mid = DateTime.Now.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);

			string eventResponse;
			string msgStructResponse;
			if (operationType == PatientManager_OperationType.Merge)
			{
				eventResponse = "A40";
				msgStructResponse = "ADT_A39";
			}
			else if (operationType == PatientManager_OperationType.Insert)
			{
				eventResponse = "A28";
				msgStructResponse = "ADT_A05";
			}
			else //Update
			{
				eventResponse = "A31";
				msgStructResponse = "ADT_A05";
			}

			string head = string.Format(
				"    <MSH>" +
					"        <MSH.1>|</MSH.1>" +
					"        <MSH.2>^~\\&amp;</MSH.2>" +
					"        <MSH.3>" +
					"			<HD.2>{0}</HD.2>" +
					"        </MSH.3>" +
					"		  <MSH.7>" +
					"			<TS.1>{1}</TS.1>" +
					"		  </MSH.7>" +
					"        <MSH.9>" +
					"            <MSG.1>ADT</MSG.1>" +
					"            <MSG.2>{2}</MSG.2>" +
					"            <MSG.3>{3}</MSG.3>" +
					"        </MSH.9>" +
					"		  <MSH.10>MID{4}</MSH.10>" +
					"        <MSH.11>" +
					"            <PT.1>P</PT.1>" +
					"            <PT.2/>" +
					"        </MSH.11>" +
					"        <MSH.12>" +
					"            <VID.1>2.5</VID.1>" +
					"        </MSH.12>" +
					"        <MSH.15/>" +
					"        <MSH.16/>" +
					"        <MSH.17>ITA</MSH.17>" +
					"        <MSH.18>ASCII</MSH.18>" +
					"    </MSH>" +

					"    <EVN>" +
					"        <EVN.2>" +
					"            <TS.1>{1}</TS.1>" +
					"        </EVN.2>" +
					"    </EVN>",
				productNameAndVersion,
				Mid.Substring(0, 14),
				eventResponse,
				msgStructResponse,
				Mid);

			return head;
		}
		
		/// <summary>
		/// Builds the full 2.5 PID segment used by ADT_A05 and ADT_A39. Its identifier types differ
		/// from the 2.3.1 layout: PI for IdPersona under the LHA namespace, NNITA, SS, and HC for
		/// TEAM_CIN with its issuer and dates. TEAM_PIN gets NN followed by TEAM_ISONazione, so DE
		/// gives NNDE, and STP gets PNT with its validity dates. Only a positive IdPersona is
		/// written.
		/// </summary>
		private static string GeneratePIDSegment_25(X1V1Patient pat, string LHA_Ass_Auth_Namespace)
		{
			//BEGIN segment PID
			string piD3 = "    <PID>";
            if (pat.IdPersona > 0) piD3 += GeneratePID3(pat.IdPersona.ToString(), LHA_Ass_Auth_Namespace, "PI");
			if (!string.IsNullOrEmpty(pat.CodiceFiscale)) piD3 += GeneratePID3(pat.CodiceFiscale, string.Empty, "NNITA");
			if (!string.IsNullOrEmpty(pat.TesseraSanitaria)) piD3 += GeneratePID3(pat.TesseraSanitaria, string.Empty, "SS");
			if (!string.IsNullOrEmpty(pat.TEAM_CIN)) piD3 += GeneratePID3(pat.TEAM_CIN, pat.TEAM_EnteEmittente, "HC",
				pat.TEAM_DataEmissione, pat.TEAM_DataScadenza);
			if (!string.IsNullOrEmpty(pat.TEAM_PIN)) piD3 += GeneratePID3(pat.TEAM_PIN, string.Empty, "NN" + pat.TEAM_ISONazione);
			if (!string.IsNullOrEmpty(pat.STP_Codice)) piD3 += GeneratePID3(pat.STP_Codice, string.Empty, "PNT", 
				pat.STP_DataInizioValidita, pat.STP_DataFineValidita);

			piD3 += GeneratePID5_7_8(pat);

			// The birth comune uses address type N here, while the 2.3.1 layout uses BR. Residence
			// and domicile keep types L and H, with the street inside XAD.1/SAD.1. CapResidenza
			// and CapDomicilio are tested in the conditions but not written in this layout.
			if ((pat.CodiceInternoComuneNascita ?? 0) > 0)
			{
				piD3 += String.Format(
									"		<PID.11>" +
                                    "			<XAD.4 /> " +
                                    "			<XAD.7>N</XAD.7> " +
                                    "			<XAD.9>{0}</XAD.9> " + // codice comune nascita
									"		</PID.11>",
									pat.CodiceInternoComuneNascita.Value.ToString("D6"));
			}

			if ((pat.CodiceInternoComuneResidenza ?? 0) > 0 || !string.IsNullOrEmpty(pat.IndirizzoResidenza) ||
										!string.IsNullOrEmpty(pat.CapResidenza))
			{
				piD3 += String.Format(
					"		<PID.11>" +
						"			<XAD.1><SAD.1>{0}</SAD.1></XAD.1> " + // indirizzo
						"			<XAD.7>L</XAD.7> " + // codice tipo indirizzo
						"			<XAD.9>{1}</XAD.9> " + // codice comune residenza
						"		</PID.11>",
					string.IsNullOrEmpty(pat.IndirizzoResidenza) ? string.Empty : DataHelper.TranslateToLHAFormatXML(pat.IndirizzoResidenza),
                    (pat.CodiceInternoComuneResidenza ?? 0) > 0 ? pat.CodiceInternoComuneResidenza.Value.ToString("D6") : string.Empty);
			}

			if ((pat.CodiceInternoComuneDomicilio ?? 0) > 0 || !string.IsNullOrEmpty(pat.IndirizzoDomicilio) ||
										!string.IsNullOrEmpty(pat.CapDomicilio))
			{
				piD3 += String.Format(
					"		<PID.11>" +
						"			<XAD.1><SAD.1>{0}</SAD.1></XAD.1> " + // indirizzo
						"			<XAD.7>H</XAD.7> " + // codice tipo indirizzo
						"			<XAD.9>{1}</XAD.9> " + // codice comune domicilio
						"		</PID.11>",
					string.IsNullOrEmpty(pat.IndirizzoDomicilio) ? string.Empty : DataHelper.TranslateToLHAFormatXML(pat.IndirizzoDomicilio),
                    (pat.CodiceInternoComuneDomicilio ?? 0) > 0 ? pat.CodiceInternoComuneDomicilio.Value.ToString("D6") : string.Empty);
			}

			// Each number appears in both XTN.1 and XTN.7 through the repeated {0}. XTN.2 tells
			// them apart: PRN for Telefono1, ORN for Telefono2 and VHN for Telefono3.
			if (!string.IsNullOrEmpty(pat.Telefono1)) piD3 +=
				string.Format("		<PID.13>" +
					"			<XTN.1>{0}</XTN.1> " +
					"			<XTN.2>PRN</XTN.2> " +
					"			<XTN.7>{0}</XTN.7> " + // Telefono
					"		</PID.13>", SecurityElement.Escape(pat.Telefono1));

			if (!string.IsNullOrEmpty(pat.Telefono2)) piD3 +=
				string.Format("		<PID.13>" +
					"			<XTN.1>{0}</XTN.1> " +
					"			<XTN.2>ORN</XTN.2> " +
					"			<XTN.7>{0}</XTN.7> " + // Telefono
					"		</PID.13>", SecurityElement.Escape(pat.Telefono2));

			if (!string.IsNullOrEmpty(pat.Telefono3)) piD3 +=
				string.Format("		<PID.13>" +
					"			<XTN.1>{0}</XTN.1> " +
					"			<XTN.2>VHN</XTN.2> " +
					"			<XTN.7>{0}</XTN.7> " + // Telefono
					"		</PID.13>", SecurityElement.Escape(pat.Telefono3));

			if (!string.IsNullOrEmpty(pat.CodiceInternoNazionalita)) piD3 += String.Format(
								"		<PID.26>" +
									"			<CE.1>{0}</CE.1> " + // Codice Nazionalita
									"		</PID.26>",
								SecurityElement.Escape(pat.CodiceInternoNazionalita));

			// PID.30 is S when DataDecesso holds a value later than DateTime.MinValue, otherwise
			// N. The date itself is not sent.
			piD3 += String.Format("		<PID.30>{0}</PID.30>",
				pat.DataDecesso != null && pat.DataDecesso > DateTime.MinValue ? "S" :	"N");

			// PID.33 is the build time to the second. Unlike the other timestamps, it is formatted
			// with the current culture rather than the invariant one.
			piD3 += String.Format("		<PID.33>{0}</PID.33>",
                DateTime.Now.ToString("yyyyMMddHHmmss"));
			// UtenteUltimaModifica is escaped into PID.34.
			piD3 += String.Format("		<PID.34>{0}</PID.34>", SecurityElement.Escape(pat.UtenteUltimaModifica));

			piD3 += "	</PID>";
			return piD3;
		}
		
		/// <summary>
		/// Formats one PID.3 repetition, each escaped: the value in CX.1, the authority in
		/// CX.4/HD.1 and the type code in CX.5. CX.7 and CX.8, as yyyyMMdd, are added only when
		/// their date is non-null and later than DateTime.MinValue; otherwise their slots add only
		/// whitespace. EndTagEvent reads CX.7 and CX.8 back into the STP and TEAM date pairs.
		/// </summary>
		private static string GeneratePID3(string CX1, string CX4, string CX5, DateTime? CX7 = null, DateTime? CX8 = null)
		{
			return string.Format(
				"		<PID.3>" +
					"			<CX.1>{0}</CX.1> " +
                    "			<CX.4>" +
					"				<HD.1>{1}</HD.1> " +
					"			</CX.4>" +
					"			<CX.5>{2}</CX.5>" + 
                    "          {3}" +
                    "         {4}" +
					"		</PID.3>",
				SecurityElement.Escape(CX1),
				SecurityElement.Escape(CX4),
				SecurityElement.Escape(CX5),
                (CX7 != null && CX7 > DateTime.MinValue ?  "         <CX.7>"+ DataHelper.ToString(CX7, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)+ "</CX.7> " :string.Empty),
                (CX8 != null && CX8 > DateTime.MinValue ?  "         <CX.8>"+ DataHelper.ToString(CX8, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)+ "</CX.8> " :string.Empty));
		}

		/// <summary>
		/// Formats one PD1.3 entry: XON.7 is the type code passed in (ASLA, ASLR, DISA, DISR, TERA
		/// or TERR) and XON.10 is the code, both escaped. XON.1 is always empty.
		/// </summary>
		private static string GeneratePD1_3(string Type, string Code)
		{
			return string.Format(
				"        <PD1.3>" +
					"            <XON.1></XON.1>" +
					"            <XON.7>{0}</XON.7>" +
					"            <XON.10>{1}</XON.10>" +
					"        </PD1.3>",
				SecurityElement.Escape(Type),
				SecurityElement.Escape(Code));
		}

		/// <summary>
		/// Builds PID.5 (Cognome in FN.1, Nome in XPN.2), PID.7 (DataNascita as yyyyMMdd) and PID.8
		/// for both versions. These fields are always written, even when empty. Sesso is
		/// upper-cased with ToUpper directly, so it must not be null.
		/// </summary>
		private static string GeneratePID5_7_8(X1V1Patient patient)
		{
			string retPID = string.Empty;
			retPID += String.Format(
				"		<PID.5>" +
				"			<XPN.1>" +
				"				<FN.1>{0}</FN.1> " +
				"			</XPN.1>" +
				"			<XPN.2>{1}</XPN.2> " +
				"		</PID.5>" +
				"		<PID.7>" +
				"			<TS.1>{2}</TS.1> " +
				"		</PID.7>" +
				"		<PID.8>{3}</PID.8> ",
                DataHelper.TranslateToLHAFormatXML(patient.Cognome), DataHelper.TranslateToLHAFormatXML(patient.Nome), DataHelper.ToString(patient.DataNascita, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), SecurityElement.Escape(patient.Sesso.ToUpper()));
			return retPID;
		}


		/// <summary>
		/// XmlParser calls this for each opening tag. It switches on the path of elements opened so
		/// far, kept as a slash-separated string such as /ADR_A19/ADR_A19./PID/PID.3, and then on
		/// the new element's name. Leaf values are read straight into _patient or _patientList,
		/// while composite parts are staged in fields. Unless updateState is cleared, it then
		/// appends /name to the path, which EndTagEvent pops when the tag closes.
		/// </summary>
		private void StartTagEvent(XmlReaderWrapper xmlReaderWrapper, PatientManager_MMGCodeType MMGCodeType = PatientManager_MMGCodeType.CodiceRegionale)
		{
			try
			{
				// The patient-group element has a long generated name. It is pushed as the short
				// segment ADR_A19. instead, and updateState is cleared so the generic append below
				// does not push it a second time.
				bool updateState = true;

				switch (xmlReaderWrapper._currentState)
				{
					case "/ADR_A19":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "ADR_A19.EVNPIDPD1NK1PV1PV2DB1OBXAL1DG1DRGPR1ROLGT1IN1IN2IN3ACCUB1UB2_SUPPGRP":
								xmlReaderWrapper._currentState += "/ADR_A19.";
								updateState = false;
								// Each patient group starts a fresh record, so values of the
								// previous patient never carry over.
								_patient = new X1V1Patient();
								break;
						}
						break;

					case "/ADR_A19/MSA":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "MSA.1": //codice AA se OK
								// The acknowledgement code is stored on the list as text without
								// being checked.
								_patientList.Hl7QueryResultOutcome = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/MSA/MSA.6":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "CE.1":
								// MSA.6/CE.1 must parse as an integer. Any other text, including
								// an empty element, stops the parse with the offending value in
								// the message.
								_valueMSA6CE1 = ReadResponseValue(xmlReaderWrapper);
								try
								{
									_patientList.Hl7QueryResultCode = Convert.ToInt32(_valueMSA6CE1);
								}
								catch
								{
									throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
										string.Format("Codice di ritorno MSA.6/CE.1 non numerico: {0}", _valueMSA6CE1));
								}
								break;
							case "CE.2":
								_patientList.Hl7QueryResultDescription = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;

					case "/ADR_A19/ADR_A19./PID":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "PID.3":
								// Opening PID.3 clears the staged CX values. An identifier
								// without, say, a CX.7 therefore does not inherit the date of the
								// previous repetition.
								_valuePID3CX1 = string.Empty;
								_valuePID3CX4HD1 = string.Empty;
								_valuePID3CX5 = string.Empty;
								_valuePID3CX7 = string.Empty;
								_valuePID3CX8 = string.Empty;
								break;
							case "PID.8":
								// Simple fields are read as soon as their element opens, with
								// ReadResponseValue consuming the text.
								_patient.Sesso = ReadResponseValue(xmlReaderWrapper);
								break;
							case "PID.11":
								_valuePID11XAD1 = string.Empty;
								_valuePID11XAD3 = string.Empty;
								_valuePID11XAD4 = string.Empty;
								_valuePID11XAD5 = string.Empty;
								_valuePID11XAD6 = string.Empty;
								_valuePID11XAD7 = string.Empty;
								_valuePID11XAD9 = string.Empty;
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.3":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "CX.1":
								// Values stay staged until PID.3 closes, because the CX.5 type
								// decides which patient field CX.1 belongs to.
								_valuePID3CX1 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "CX.5":
								_valuePID3CX5 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "CX.7":
								_valuePID3CX7 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "CX.8":
								_valuePID3CX8 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.3/CX.4":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "HD.1":
								_valuePID3CX4HD1 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.5":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "XPN.2":
								_patient.Nome = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.5/XPN.1":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "FN.1":
								_patient.Cognome = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.7":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "TS.1":
								// Dates in the reply (birth, death, GT1 and CX dates) go through
								// DataHelper.ToNullableDateTime with the yyyyMMdd pattern.
								_patient.DataNascita = DataHelper.ToNullableDateTime(ReadResponseValue(xmlReaderWrapper), "yyyyMMdd");
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.11":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "XAD.1":
								_valuePID11XAD1 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XAD.3":
								_valuePID11XAD3 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XAD.4":
								_valuePID11XAD4 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XAD.5":
								_valuePID11XAD5 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XAD.6":
								_valuePID11XAD6 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XAD.7":
								_valuePID11XAD7 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XAD.9":
								_valuePID11XAD9 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.13":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "XTN.7":
								// Each XTN.7 fills the first empty slot among Telefono1, Telefono2
								// and Telefono3, in that order. Once all three are set, further
								// numbers are not read.
								if (string.IsNullOrEmpty(_patient.Telefono1))
									_patient.Telefono1 = ReadResponseValue(xmlReaderWrapper);
								else
								{
									if (string.IsNullOrEmpty(_patient.Telefono2))
										_patient.Telefono2 = ReadResponseValue(xmlReaderWrapper);
									else
									{
										if (string.IsNullOrEmpty(_patient.Telefono3))
											_patient.Telefono3 = ReadResponseValue(xmlReaderWrapper);
									}
								}
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.26":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "CE.1":
								string valuePID26CE1 = ReadResponseValue(xmlReaderWrapper);
								try
								{
									_patient.CodiceInternoNazionalita = valuePID26CE1;
								}
								catch
								{
									throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
										"Codice interno nazionalita` non valido " + valuePID26CE1);
								}
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PID/PID.29":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "TS.1":
								_patient.DataDecesso = DataHelper.ToNullableDateTime(ReadResponseValue(xmlReaderWrapper), "yyyyMMdd");
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PV1":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "PV1.7":
								_valuePV17XCN1 = string.Empty;
								_valuePV17XCN2FN1 = string.Empty;
								_valuePV17XCN3 = string.Empty;
								_valuePV17XCN13 = string.Empty;
								_valuePV17XCN14HD1 = string.Empty;
								break;
							case "PV1.18":
								// PV1.18 is the same PosizioneAssistenziale value that
								// CreateHl7Message writes back in updates.
								_patient.PosizioneAssistenziale = ReadResponseValue(xmlReaderWrapper);
								break;
							case "PV1.20":
								// Opening PV1.20 clears the exemption parts, so each repetition
								// yields its own EsenzionePersona on close.
								_valuePV120FC1 = string.Empty;
								_valuePV120FC2TS1 = string.Empty;
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PV1/PV1.7":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "XCN.1":
								_valuePV17XCN1 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XCN.3":
								_valuePV17XCN3 = ReadResponseValue(xmlReaderWrapper);
								break;
							case "XCN.13":
								_valuePV17XCN13 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PV1/PV1.7/XCN.2":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "FN.1":
								_valuePV17XCN2FN1 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PV1/PV1.7/XCN.14":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "HD.1":
								_valuePV17XCN14HD1 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PV1/PV1.20":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "FC.1":
								_valuePV120FC1 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./PV1/PV1.20/FC.2":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "TS.1":
								_valuePV120FC2TS1 = ReadResponseValue(xmlReaderWrapper);
								break;
						}
						break;
					case "/ADR_A19/ADR_A19./GT1":
						switch (xmlReaderWrapper._xmlReader.Name)
						{
							case "GT1.13":
								// GT1.13 fills DataSceltaMedicoMMG, the field the 2.3.1 builder
								// writes there. GT1.14 fills DataTerminazioneAssistenza.
								_patient.DataSceltaMedicoMMG = DataHelper.ToNullableDateTime(ReadResponseValue(xmlReaderWrapper), "yyyyMMdd");
								break;
							case "GT1.14":
								_patient.DataTerminazioneAssistenza = DataHelper.ToNullableDateTime(ReadResponseValue(xmlReaderWrapper), "yyyyMMdd");
								break;
						}
						break;
				}

				// Every opening tag is pushed, handled or not. The path therefore mirrors the XML
				// nesting, and EndTagEvent can compare each closing tag with it.
				if (updateState)
					xmlReaderWrapper._currentState = xmlReaderWrapper._currentState + "/" + xmlReaderWrapper._xmlReader.Name;
			}
			catch (System.Exception ex)
			{
				// Any failure, including the specific errors above, is rewrapped with the current
				// path. The original exception is passed along, so the message shows both the
				// detail and the position in the document.
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
						"Errore in StartTagEvent durante il parsing del messaggio XML; stato: " + xmlReaderWrapper._currentState, ex, null);
			}
		}

		/// <summary>
		/// XmlParser calls this for each closing tag. It checks that the tag matches the last path
		/// segment, pops that segment, and then, based on the parent path, turns the values staged
		/// inside the element into patient properties. A closing tag that does not match the
		/// innermost open element throws, so unexpected nesting stops the parse.
		/// </summary>
		private void EndTagEvent(XmlReaderWrapper xmlReaderWrapper, PatientManager_MMGCodeType MMGCodeType)
		{
			try
			{
				string xmlTag;
				// The long group name is mapped back to ADR_A19., the short segment StartTagEvent
				// pushed for it, so the comparison below can match.
				if (xmlReaderWrapper._xmlReader.Name == "ADR_A19.EVNPIDPD1NK1PV1PV2DB1OBXAL1DG1DRGPR1ROLGT1IN1IN2IN3ACCUB1UB2_SUPPGRP")
					xmlTag = "ADR_A19.";
				else
					xmlTag = xmlReaderWrapper._xmlReader.Name;

				// Worked example: with path /ADR_A19/ADR_A19./PID/PID.3, the last slash precedes
				// PID.3, so stateTag is PID.3. After the pop, the parent path
				// /ADR_A19/ADR_A19./PID selects the PID.3 handling below.
				int length = xmlReaderWrapper._currentState.LastIndexOf('/');
				string stateTag = xmlReaderWrapper._currentState.Substring(length + 1);

				if (xmlTag == stateTag)
				{
					xmlReaderWrapper._currentState = xmlReaderWrapper._currentState.Substring(0, length);
					// Only these three parent paths need work on close; every other closing tag
					// just pops the path.
					switch (xmlReaderWrapper._currentState)
					{
						case "/ADR_A19":
							switch (xmlTag)
							{
								case "ADR_A19.":
									// The finished patient group is appended to the result list;
									// _patient is replaced at the next group start.
									_patientList.Add(_patient);
									break;
							}
							break;
						case "/ADR_A19/ADR_A19./PID":
							switch (xmlTag)
							{
								case "PID.3":
									// The CX.5 type chooses the target field, and unknown types
									// are ignored.
									switch (_valuePID3CX5)
									{
										case "IDAZIE":
											try
											{
												// An empty CX.1 leaves IdPersona unchanged. Text
												// that is not numeric or is out of range throws with
												// the value.
												if (!string.IsNullOrEmpty(_valuePID3CX1))
													_patient.IdPersona = Convert.ToInt64(_valuePID3CX1);
											}
											catch
											{
												throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
													string.Format("Id aziendale assistito non valido: {0}", _valuePID3CX1));
											}
											break;
										case "IDMASTER":
											_patient.IdMaster = _valuePID3CX1;
											break;
										case "IDREGI":
											_patient.IdRegionalePersona = _valuePID3CX1;
											break;
										case "CF":
											_patient.CodiceFiscale = _valuePID3CX1;
											break;
										case "CS":
											_patient.TesseraSanitaria = _valuePID3CX1;
											// HD.1 must be exactly six digits, split into a
											// three-digit region and a three-digit ASL, so 008101
											// gives region 8 and ASL 101. An empty HD.1 is allowed
											// and sets nothing; any other length is rejected.
											if (_valuePID3CX4HD1.Length == 6)
											{
												try
												{
													_patient.CodiceRegioneASLAssistenza = Convert.ToInt32(_valuePID3CX4HD1.Substring(0, 3));
													_patient.CodiceASLAssistenza = Convert.ToInt32(_valuePID3CX4HD1.Substring(3, 3));
												}
												catch
												{
													throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
														string.Format("Codice regione e ASL assistenza non valido: {0}", _valuePID3CX4HD1));
												}
											}
											else if (_valuePID3CX4HD1.Length != 0)
											{
												throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
														string.Format("Codice regione e ASL assistenza non valido: {0}", _valuePID3CX4HD1));
											}
											break;
										case "AUSLAPPART":
											// This uses the same six-digit split as CS, but fills
											// the residence region and ASL. The CX.1 of this
											// identifier is not used.
											if (_valuePID3CX4HD1.Length == 6)
											{
												try
												{
													_patient.CodiceRegioneASLResidenza = Convert.ToInt32(_valuePID3CX4HD1.Substring(0, 3));
													_patient.CodiceASLResidenza = Convert.ToInt32(_valuePID3CX4HD1.Substring(3, 3));
												}
												catch
												{
													throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
														string.Format("Codice regione e ASL residenza non valido: {0}", _valuePID3CX4HD1));
												}

											}
											else if (_valuePID3CX4HD1.Length != 0)
											{
												throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
														string.Format("Codice regione e ASL residenza non valido: {0}", _valuePID3CX4HD1));
											}
											break;
										// STP and TEAM identifiers take their two dates from the
										// CX.7 and CX.8 staged in the same PID.3 repetition.
										case "STP":
											_patient.STP_Codice = _valuePID3CX1;
											_patient.STP_DataInizioValidita = DataHelper.ToNullableDateTime(_valuePID3CX7, "yyyyMMdd");
											_patient.STP_DataFineValidita = DataHelper.ToNullableDateTime(_valuePID3CX8, "yyyyMMdd");
											break;
										case "TEAM":
											_patient.TEAM_CIN = _valuePID3CX1;
											_patient.TEAM_DataEmissione = DataHelper.ToNullableDateTime(_valuePID3CX7, "yyyyMMdd");
											_patient.TEAM_DataScadenza = DataHelper.ToNullableDateTime(_valuePID3CX8, "yyyyMMdd");
											break;
									}
									break;
								case "PID.11":
									// A new LocalCommandHelper is built for every closing PID.11,
									// using the connection and logger given to the constructor.
									LocalCommandHelper localCommandHelper = new LocalCommandHelper(ConnectionRef, _log);

									switch (_valuePID11XAD7)
									{
										// Only types BR, H and L are mapped; other XAD.7 values
										// are ignored. For BR, the comune code must be an integer
										// or the parse stops. For H and L, a bad code is silently
										// skipped, and FillData still runs with whatever code the
										// comune already had.
										case "BR":
											try
											{
												_patient.ComuneNascita.CodiceInternoComune = Convert.ToInt32(_valuePID11XAD9);
											}
											catch
											{
												throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
													string.Format("Codice interno comune nascita non valido: {0}", _valuePID11XAD9));
											}
											localCommandHelper.FillData(_patient.ComuneNascita);
											break;
										case "H":
											_patient.IndirizzoDomicilio = _valuePID11XAD1;
											try { _patient.ComuneDomicilio.CodiceInternoComune = Convert.ToInt32(_valuePID11XAD9); } catch { };
											localCommandHelper.FillData(_patient.ComuneDomicilio);
											_patient.CapDomicilio = _valuePID11XAD5;
											break;
										case "L":
											_patient.IndirizzoResidenza = _valuePID11XAD1;
											try { _patient.ComuneResidenza.CodiceInternoComune = Convert.ToInt32(_valuePID11XAD9); } catch { };
											localCommandHelper.FillData(_patient.ComuneResidenza);
											_patient.CapResidenza = _valuePID11XAD5;
											break;
									}
									break;
							}
							break;
						case "/ADR_A19/ADR_A19./PV1":
							switch (xmlTag)
							{
								case "PV1.7":
									// XCN.13 says how XCN.1 identifies the entry: CF stores it as
									// CodiceFiscaleMedicoMMG, while CODMAT stores it according to
									// MMGCodeType.
									switch (_valuePV17XCN13)
									{
										case "CF":
											_patient.CodiceFiscaleMedicoMMG = _valuePV17XCN1;
											// The name is rebuilt from FN.1 and XCN.3 joined by a
											// space and trimmed, so a missing XCN.3 leaves no
											// trailing space.
											_patient.CognomeNomeMedicoMMG = (_valuePV17XCN2FN1 + " " + _valuePV17XCN3).Trim();
											_patient.CodiceDistrettoASLResidenza = _valuePV17XCN14HD1;
											break;
										case "CODMAT":
											try
											{
												// CodiceRegionale keeps the code as text, while
												// CodiceInterno requires it to parse as an integer.
												switch (MMGCodeType)
												{
													case PatientManager_MMGCodeType.CodiceRegionale:
														_patient.CodiceRegionaleMedicoMMG = _valuePV17XCN1;
														break;
													case PatientManager_MMGCodeType.CodiceInterno:
														_patient.CodiceMedicoMMG = Convert.ToInt32(_valuePV17XCN1);
														break;
												}
											}
											catch
											{
												throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
													string.Format("Codice medico MMG non valido: {0}", _valuePV17XCN1));
											}
											break;
									}
									break;
								case "PV1.20":
									// The exemption text is split at its first dot when the dot is
									// not the first character. For example, AB.12 gives exemption
									// AB and diagnosis 12. Text without a dot, or starting with
									// one, is stored whole as CodiceEsenzione.
									EsenzionePersona esenzionePersona = new EsenzionePersona();

									int index;
									if ((index = _valuePV120FC1.IndexOf('.')) > 0)
									{
										esenzionePersona.CodiceEsenzione = _valuePV120FC1.Substring(0, index);
										esenzionePersona.CodiceDiagnosi = _valuePV120FC1.Substring(index + 1);
									}
									else
										esenzionePersona.CodiceEsenzione = _valuePV120FC1;
									// FC.2/TS.1 gives DataFineValidita. If FC.2 is absent, the
									// staged text is still the empty string set when PV1.20
									// opened.
									esenzionePersona.DataFineValidita = DataHelper.ToNullableDateTime(_valuePV120FC2TS1, "yyyyMMdd");

									_patient.EsenzioniPersona.Add(esenzionePersona);
									break;
							}
							break;
					}
				}
				else
				{
					throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
						string.Format("trovata chiusura del tag <{0}> prima della chiusura del tag <{1}>", xmlReaderWrapper._xmlReader.Name, xmlTag));
				}
			}
			catch (System.Exception ex)
			{
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
						"Errore in EndTagEvent durante il parsing del messaggio XML; stato: " + xmlReaderWrapper._currentState, ex, null);
			}
		}

		/// <summary>
		/// Reads the current element's text with XmlReader.ReadString, which stops on that
		/// element's closing tag. When the reader ends on an EndElement, _skipRead is set to mark
		/// that the reader already sits on that end tag. That closing tag must still reach
		/// EndTagEvent for the path pushed by StartTagEvent to be popped.
		/// </summary>
		private string ReadResponseValue(XmlReaderWrapper xmlReaderWrapper)
		{
			string value = xmlReaderWrapper._xmlReader.ReadString();
			if (xmlReaderWrapper._xmlReader.NodeType == System.Xml.XmlNodeType.EndElement)
				xmlReaderWrapper._skipRead = true;
			return value;
		}

		/// <summary>
		/// Loads an acknowledgement with XmlDocument, so malformed XML throws XmlException here. It
		/// returns MSA.1, or null when absent, and fills the out values. AA gives code 0 and an
		/// empty message, and the five error or reject codes take their details from MSA.6 in 2.3.1
		/// or from ERR in 2.5. Anything else, including a missing MSA.1, gives code 0 with a fixed
		/// message.
		/// </summary>
		internal static string GetACKResponse(
			string IncomingMessage, HL7Version hl7Ver, out string ErrMsg, out string ErrCode, out bool isWarning)
		{
			isWarning = false;

			XmlDocument xmlOutDoc = new XmlDocument();
			xmlOutDoc.InnerXml = IncomingMessage;

			string MSA1 = GetSingleNodeValue(xmlOutDoc.DocumentElement, "MSA/MSA.1");
			switch (MSA1)
			{
				case "AA":
					ErrMsg = string.Empty;
					ErrCode = "0";
					break;
				case "AE":
				case "AR":
				case "CA":
				case "CE":
				case "CR":
					if (hl7Ver == HL7Version.HL7v23)
					{
						// The code must be numeric, and 1 marks a warning. A missing MSA.6/CE.1
						// yields null, which Convert.ToInt32 turns into 0 without throwing, so the
						// reply counts as a non-warning error with a null ErrCode.
						ErrCode = GetSingleNodeValue(xmlOutDoc.DocumentElement, "MSA/MSA.6/CE.1");
						try
						{
							int hl7Code = Convert.ToInt32(ErrCode);
							if (hl7Code == 1) isWarning = true;
						}
						catch
						{
							throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
									string.Format("Codice di ritorno MSA.6/CE.1 non numerico: {0}", ErrCode));
						}
						ErrMsg = GetSingleNodeValue(xmlOutDoc.DocumentElement, "MSA/MSA.6/CE.2");
					}
					else
					{
						// In 2.5, the message and code come from ERR.3 and are not required to be
						// numeric.
						ErrMsg = GetSingleNodeValue(xmlOutDoc.DocumentElement, "ERR/ERR.3/CWE.2");
						ErrCode = GetSingleNodeValue(xmlOutDoc.DocumentElement, "ERR/ERR.3/CWE.1");
						string severity = GetSingleNodeValue(xmlOutDoc.DocumentElement, "ERR/ERR.4");
						// In 2.5 replies a "W" severity in ERR.4 marks the reply as a warning.
						if (string.Compare(severity, "W") == 0) isWarning = true;
					}
					break;
				default:
					ErrMsg = "ACK response non riconosciuto!";
					ErrCode = "0";
					break;
			}
			return MSA1;
		}

		/// <summary>
		/// Returns the MSA.3 value of a reply as a number. Non-numeric or out-of-range text gives
		/// null. A missing MSA.3, however, yields a null string that Convert.ToInt64 turns into 0,
		/// so the result is 0 rather than null in that case.
		/// </summary>
		public long? GetIdPersona(string IncomingMessage)
		{
			XmlDocument xmlOutDoc = new XmlDocument();
			xmlOutDoc.InnerXml = IncomingMessage;
			string strIdPati = GetSingleNodeValue(xmlOutDoc.DocumentElement, "MSA/MSA.3");
			long? retIdPati = null;
			try
			{
				retIdPati = Convert.ToInt64(strIdPati);
			}
			catch { }
			return retIdPati;
		}

		private static string GetSingleNodeValue(XmlNode ParentNode, string Path)
		{
			if (ParentNode == null)
			{
				return null;
			}
			else
			{
				string[] elementNames = Path.Split('/');
				string xpath = ".";

				foreach (string elementName in elementNames)
				{
					xpath = xpath + string.Format("//*[local-name()='{0}']", elementName);
				}

				XmlNode nd = ParentNode.SelectSingleNode(xpath);

				if (nd != null)
				{
					return nd.InnerText;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Parses an ADR_A19 reply into a new X1V1PatientList. StartTagEvent and EndTagEvent are
		/// wired to the XmlParser as callbacks and fill _patientList and _patient as tags go by,
		/// with CodiceRegionale given to the parser as the MMG code type. The parse state lives in
		/// instance fields, so one Hl7Helper should not parse two messages at the same time.
		/// </summary>
		public X1V1PatientList GetPatientList(string hl7Message)
		{
			_patientList = new X1V1PatientList();

			XmlParser xmlParser = new XmlParser(new XmlParser.TagEvent(StartTagEvent), new XmlParser.TagEvent(EndTagEvent));

			xmlParser.Parse(hl7Message, PatientManager_MMGCodeType.CodiceRegionale);

			return _patientList;
		}
	}
}
