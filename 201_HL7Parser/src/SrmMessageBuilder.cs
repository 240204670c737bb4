/*
 * Builds the XML transmission for an SRM_S01 scheduling request and reads the grouping server's
 * reply. SerializeNP and SerializeCR each call a Compose method, which writes into one
 * StringBuilder in a fixed order: a key block with a new GUID, Header_SRM_S01, TabRef_SRM_S01, an
 * optional or mandatory SFT_SRM_S01, PID_SRM_S01, and then the service and location blocks. The
 * prescription data arrives as an XML string. GetImpegnativaDettaglioFromString parses it into an
 * ImpegnativaSelrivo, reading each field through CampoImpegnativaSelrivo, and that object feeds
 * TabRef_SRM_S01 and PID_SRM_S01. ProcessSRM_S01_Response works the other way: it turns the reply
 * into a labeling code and a user message. Most values are passed through EscapeXml before they
 * are inserted, so the result parses as XML.
 */
using Beans;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using HL7Parser.Data;
using StringLookup = StringResolver.StringLookup;
using ImpegnativaSelrivo = HL7Parser.Data.ImpegnativaVeneto;

namespace HL7Parser
{
    /// <summary>
    /// Stateless static helper. Every method takes its data as arguments and writes into a
    /// StringBuilder it is given, so no state is shared between calls apart from the constant
    /// fields.
    /// </summary>
    public class SrmMessageBuilder
    {
        /// <summary>
        /// User message set by ProcessSRM_S01_Response when the reply has no ags2 segment and the
        /// raw text contains TRANSLATE_ERROR:3010.
        /// </summary>
        public static string MSG_SERV_NON_RAGG = "TRF NON CONFORME AI CRITERI DI RAGGRUPPABILITA'";
        /// <summary>
        /// User message set when the raw reply contains TIMEOUT. That test runs before the
        /// error-code test, so a reply containing both texts gets this message.
        /// </summary>
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "SERVER RAGGRUPPAMENTO NON RISPONDE";
        /// <summary>
        /// Holds "nomecampo" and is used in three ways. It is the text of the first NOMECAMPO
        /// element of each transmission. In CampoImpegnativaSelrivo it is both the root element
        /// name of the XPath and the attribute name that selects a campo element.
        /// </summary>
        private static readonly string NomeTag = "nomecampo";

        /// <summary>
        /// Returns the reply's labeling code, or "ERROR" when the ags2 segment cannot be extracted,
        /// and always sets app_msg to a message for the user. When the segment is missing, the raw
        /// reply text decides the message. Otherwise the code is read from AGS2_3 under AGS2_1_6,
        /// and the message depends on whether that code is "WHITE".
        /// </summary>
        public static string ProcessSRM_S01_Response(string envelope, bool phoneContact, out string app_msg)
        {
            // Keeps the raw reply, because envelope is overwritten with the extracted segment on
            // the next lines and the error branch must still search the full text.
            string sAuxHL7 = envelope;

            app_msg = string.Empty;
            // app_msg starts empty so the out parameter is assigned on every path, including paths
            // where a later call throws.
            envelope = SQR_S25_SCHEDULE.GetHL7_SEGMENT(envelope, "ags2", false);

            // A null or empty segment means the server gave no usable answer. Only substring
            // checks on the raw text pick the message, with timeout first, then error 3010, then a
            // generic text.
            if (String.IsNullOrEmpty(envelope))
            {
                if (sAuxHL7.Contains("TIMEOUT"))
                    app_msg = MSG_SERV_NON_RAGG_TIMEOUT;
                else if (sAuxHL7.Contains("TRANSLATE_ERROR:3010"))
                    app_msg = MSG_SERV_NON_RAGG;
                else
                    app_msg = "TRF NON ELABORABILE DAL SERVER DI RAGGRUPPAMENTO";

                // Callers can tell this sentinel apart from a real labeling code, since "ERROR" is
                // returned only on this branch.
                return "ERROR"; 
            }

            XmlDocument insDoc = new XmlDocument();
            // LoadXml throws XmlException if the extracted segment is not well-formed, and the
            // exception propagates to the caller.
            insDoc.LoadXml(envelope);
            XmlNode AGS2_TEXT_MESSAGE_NODE = SQR_S25_SCHEDULE.FindNodeByName(insDoc, "AGS2_1_6");
            string SwLabelingCode = SQR_S25_SCHEDULE.GetHL7_TokenValue(AGS2_TEXT_MESSAGE_NODE, "AGS2_3");

            // "WHITE" is the only code treated as conforming. Any other value, including an empty
            // one, takes the non-conforming branch.
            if (SwLabelingCode == "WHITE")
            {
                // The message shows only the priority. With phoneContact true it is "Priorità U",
                // and with false it is "Priorità Programmabile".
                app_msg = phoneContact ? "Priorità U" : "Priorità Programmabile";
                return SwLabelingCode;
            }
            else
            {
                // For a non-conforming code, the server's explanation is read from AGS2_4_res_text
                // under the same AGS2_1_6 node.
                app_msg = SQR_S25_SCHEDULE.GetHL7_TokenValue(AGS2_TEXT_MESSAGE_NODE, "AGS2_4_res_text");

                // The explanation goes on its own line under a fixed heading. For example, a
                // result text "X" gives "TRF Non Conforme", a newline, then "X".
                app_msg = "TRF Non Conforme" + Environment.NewLine + app_msg;
                return SwLabelingCode;
            }
        }

        /// <summary>
        /// Serializes a request for a single resource. The composed text is reloaded into an
        /// XmlDocument, so malformed output throws XmlException here instead of being sent.
        /// </summary>
        public static string SerializeNP(SQR_S25_HEADER headS25, SQR_S25_RESOURCES resourceList, string impegnativa, User utente, Paziente paziente, string mpi, string OIDSwLabeling)
        {
            string s = "";

            s = ComposeHL7_SRM_S01_NP(headS25, resourceList, impegnativa, utente, paziente, mpi, OIDSwLabeling);
            XmlDocument docXml = new XmlDocument();
            // XmlDocument drops whitespace-only text when loading, because PreserveWhitespace
            // defaults to false. InnerXml therefore returns the markup without the newlines that
            // AppendLine added.
            docXml.LoadXml(s);

            return docXml.InnerXml;
        }

        /// <summary>
        /// Same round trip as SerializeNP, but for a list of resources, using the CR composition.
        /// </summary>
        public static string SerializeCR(SQR_S25_HEADER headS25, List<SQR_S25_RESOURCES> resourceList, string impegnativa, User utente, Paziente paziente, string mpi, string OIDSwLabeling)
        {
            string s = ComposeHL7_SRM_S01_CR(headS25, resourceList, impegnativa, utente, paziente, mpi, OIDSwLabeling);
            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(s);

            return docXml.InnerXml;
        }
        /// <summary>
        /// Writes the MSH block and then opens the PID block. It relies on the caller having
        /// already appended an opening DB and the HEADER NOMECAMPO, and the closing lines it
        /// appends complete that part of the document.
        /// </summary>
        private static void Header_SRM_S01(StringBuilder builder, string OIDSwLabeling, SQR_S25_HEADER headS25)
        {
            builder.AppendLine("<TRASMISSIONE>");
            builder.AppendLine("<DB>");
            builder.AppendLine("<NOMECAMPO>MSH</NOMECAMPO>");
            builder.AppendLine("<HL7>");
            // The sending-application OID is inserted exactly as the caller supplied it.
            builder.AppendLine("<MSH_3_app_Sending_App>" + OIDSwLabeling + "</MSH_3_app_Sending_App>");
            builder.AppendLine("<MSH_4_fac_Sending_Facility>2.16.840.1.113883.2.9.4.4.4</MSH_4_fac_Sending_Facility>");
            builder.AppendLine("<MSH_5_app_Receiving_App>2.16.840.1.113883.2.9.4.4.8</MSH_5_app_Receiving_App>");
            builder.AppendLine("<MSH_6_fac_Receiving_App>");
            // ReceivingFacility goes on its own line between the opening and closing tags. The
            // text parses the same once whitespace is dropped on reload, unless the value itself
            // contains whitespace.
            builder.AppendLine(headS25.ReceivingFacility);
            builder.AppendLine("</MSH_6_fac_Receiving_App>");
            builder.AppendLine("<MSH_7_time_of_message>2.16.840.1.113883.2.9.4.4.4</MSH_7_time_of_message>");
            // Formats the current local time as fourteen digits: year, month, day, hour, minute
            // and second.
            builder.AppendLine("<MSH_9_type_of_message>" + DateTime.Now.ToString("yyyyMMddHHmmss") + "</MSH_9_type_of_message>");
            builder.AppendLine("</HL7>");
            builder.AppendLine("</DB>");
            builder.AppendLine("<DB>");
            builder.AppendLine("<NOMECAMPO>PID</NOMECAMPO>");
            builder.AppendLine("<HL7>");
            builder.AppendLine("<PID_1_SetId_1_Pat_ID>EXT_PID</PID_1_SetId_1_Pat_ID>");
            // A new 20-character random identifier on every call, so two serializations of the
            // same data differ here. The mpi argument is written separately, in PID_SRM_S01.
            string MPI = RandomString(20);
            builder.AppendLine("<PID_3_1_id_PID>" + MPI + "</PID_3_1_id_PID>");
            builder.AppendLine("<PID_3_2_app_PID>2.16.840.1.113883.2.9.4.3.19.1.4</PID_3_2_app_PID>");
            // These appended lines come from StringLookup and end the header section. They must
            // stay in this order after the PID identifier lines.
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-2053305054 << 3 ^ 753428436));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1471540229 ^ 1471537889));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-420058168 ^ -420059854));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1132644993 ^ 1132643727));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-261136851 ^ -261140201));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~-377628197 ^ 377629044));
        }
        /// <summary>
        /// Writes the IPC referral block and then the prescription details taken from impeExt.
        /// CUP_code chooses the IPC_10 lines. InstituteCode, CodiceRegionale, TimeRationalCode,
        /// num_cuf and ReferenceCode are placed at fixed positions between lines read from
        /// StringLookup.
        /// </summary>
        private static void TabRef_SRM_S01(StringBuilder builder, SQR_S25_HEADER headS25, ImpegnativaSelrivo impeExt, string CUP_code, string InstituteCode, string CodiceRegionale, string TimeRationalCode, string num_cuf, string ReferenceCode)
        {
            builder.AppendLine("<NOMECAMPO>IPC</NOMECAMPO>");
            builder.AppendLine("<HL7>");
            builder.AppendLine("<IPC_1_1_id_Plc_Appt_id>" + EscapeXml(headS25.IdPlacerAppointment) + "</IPC_1_1_id_Plc_Appt_id>");
            builder.AppendLine("<IPC_2_1_id_Filler_appointment_id>2.16.840.1.113883.2.9.4.3.5</IPC_2_1_id_Filler_appointment_id>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(2046999096 ^ 2046997902));
            builder.AppendLine("<IPC_3_1_id_occ_appt_sched_id>" + EscapeXml(headS25.IdFillerAppointment) + "</IPC_3_1_id_occ_appt_sched_id>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-307458092 ^ -307462116));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(939705887 >> 3 ^ 117462815));
            builder.AppendLine("<IPC_4_2_nre_acc_msg_id_type>" + EscapeXml(headS25.Nre) + "</IPC_4_2_nre_acc_msg_id_type>");
            builder.AppendLine("<IPC_4_3_assigning_auth_acc_msg_id_type>" + EscapeXml(headS25.AssigningAuthority) + "</IPC_4_3_assigning_auth_acc_msg_id_type>");
            builder.AppendLine("<IPC_5_id_type_enti>2.16.840.1.113883.2.9.4.3.5</IPC_5_id_type_enti>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1051097269 ^ -1051093121));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1216094594 >> 5 ^ 38007108));
            // Only "CUP001" and "CUP002" add IPC_10_3 and IPC_10_5 lines. Any other value adds
            // neither line, and the block still closes normally.
            if (CUP_code == "CUP001")
            {
                builder.AppendLine("<IPC_10_3_assigner_cust_id_to_capture_rules_used>IPC_10_AUTH_CUSTOM</IPC_10_3_assigner_cust_id_to_capture_rules_used>");
                builder.AppendLine("<IPC_10_5_id_type_cust_id_to_capture_rules_used>IPC_10_ID_CUSTOM</IPC_10_5_id_type_cust_id_to_capture_rules_used>");
            }
            else if (CUP_code == "CUP002")
            {
                builder.AppendLine("<IPC_10_3_assigner_cust_id_to_capture_rules_used>IPC_10_1_AUTH_CUSTOM</IPC_10_3_assigner_cust_id_to_capture_rules_used>");
                builder.AppendLine("<IPC_10_5_id_type_cust_id_to_capture_rules_used>IPC_10_1_ID_CUSTOM</IPC_10_5_id_type_cust_id_to_capture_rules_used>");
            }
            builder.AppendLine("</HL7>");
            builder.AppendLine("</DB>");
            // The compilation-date block is written only when the field is non-empty and can be
            // parsed. An unparseable value is skipped silently and does not throw.
            if (!string.IsNullOrEmpty(impeExt.dataCompilazione))
            {
                DateTime dataCompilazione;
                // DateTime.TryParse uses the current culture, so whether a day/month string is
                // accepted depends on the machine's settings.
                if (DateTime.TryParse(impeExt.dataCompilazione, out dataCompilazione))
                {
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-(-2109167965)) ^ 2109163565));
                    // The date is reformatted with a format string read from StringLookup, between
                    // an opening and a closing piece, also read from StringLookup.
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(-2005677080 ^ -2005673364) + dataCompilazione.ToString(StringLookup.wNoZ6tXdmq(2068463799 ^ 2068466989)) + StringLookup.wNoZ6tXdmq(1860672986 ^ 1860668538));
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(1933755137 ^ 1933759169));
                }
            }
            // classePriorita is set only when the prescription has it. Without it, the value is
            // whatever the ImpegnativaSelrivo constructor left, and EscapeXml turns null into an
            // empty element.
            builder.AppendLine("<PID_26_2_8>" + EscapeXml(impeExt.classePriorita) + "</PID_26_2_8>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(242201956 << 5 ^ -839467392));
            builder.AppendLine("<PID_27_3_domanda>" + EscapeXml(impeExt.cfMedico1) + "</PID_27_3_domanda>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1064235950 ^ 1064231316));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1340772892 ^ 1340773700) + InstituteCode + StringLookup.wNoZ6tXdmq(~-377628197 ^ 377627050));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(304272805 ^ 304273599));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~781943582 ^ -781947219));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(184833617 ^ 184828977));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-442240330 ^ -442244938));
            builder.AppendLine("<OBR_2_3_4_ass_rif_prescr_table_to>" + EscapeXml(CodiceRegionale) + "</OBR_2_3_4_ass_rif_prescr_table_to>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-420058168 ^ -420054542));
            builder.AppendLine("<IPC_9_custom_id_to_capture_rules_used>" + TimeRationalCode + "</IPC_9_custom_id_to_capture_rules_used>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-(-2140619522)) ^ 2140622360));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1425287783 ^ -1425291307));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-404740338 ^ -404736658));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(41965123 ^ 41960501));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1833678473 ^ 1833673731));
            // Region code and ASL code are joined with no separator. For example, "050" and "101"
            // give "050101".
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-450738350 ^ -450740158) + EscapeXml(impeExt.codRegione) + EscapeXml(impeExt.codASLAo) + StringLookup.wNoZ6tXdmq(1220245042 ^ 1220243828));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-110693057 ^ -110693785) + num_cuf + StringLookup.wNoZ6tXdmq(unchecked(1036185572 + -1674682939) ^ -638498265));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1927167785 ^ -1927164467));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-(-2109167965)) ^ 2109164487));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1927167785 ^ -1927163269));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1049273715 ^ -980879872 ^ 83738191));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~329045779 ^ -329041404));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1890992898 << 3 ^ -2051929446));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1064235950 ^ 1064236222) + EscapeXml(impeExt.codRegione) + EscapeXml(impeExt.codASLAo) + StringLookup.wNoZ6tXdmq(2068463799 ^ 2068465649));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1080536723 ^ 1080535499) + ReferenceCode + StringLookup.wNoZ6tXdmq(unchecked(1986271882 - 1815461657) ^ 170810623));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1934256560 ^ 1934255274));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-697560368 ^ -697565110));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~781943582 ^ -781947363));
            builder.AppendLine("</HL7>");
            builder.AppendLine("</DB>");
        }
        /// <summary>
        /// Writes one HL7 group carrying segmentCode and the diagnosis description. The description
        /// is escaped, and an absent description becomes an empty element.
        /// </summary>
        private static void SFT_SRM_S01(StringBuilder builder, string segmentCode, string descrizioneDiagnosi)
        {
            builder.AppendLine("<HL7>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-612736819 ^ -612732001) + segmentCode + StringLookup.wNoZ6tXdmq(unchecked(-1982531115 - -276617063) ^ -1705917864));
            builder.AppendLine("<SFT_1_1_noz_acz_noze_lob>" + EscapeXml(descrizioneDiagnosi) + "</SFT_1_1_noz_acz_noze_lob>");
            builder.AppendLine("</HL7>");
        }
        /// <summary>
        /// Writes the patient section. It writes the identifiers, fiscal code, names, birth date
        /// and sex, then one address chosen from domicile or residence, the country, a cleaned
        /// phone number and the exemption. Diagnosis lines are added only when codDiagnosi is not
        /// null. The ospite, piz, comuneres65, esenz and tipoesenzione arguments are inserted
        /// without escaping.
        /// </summary>
        private static void PID_SRM_S01(StringBuilder builder, Paziente paziente, ImpegnativaSelrivo impeExt, string mpi, string ospite, string piz, string comuneres65, string esenz, string tipoesenzione)
        {
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(1545334114 + 1114084329) ^ -1635544347));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(962430714 - 305946302) ^ 656489448));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~781943582 ^ -781947133));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1645948074 ^ -1645952862) + EscapeXml(mpi) + StringLookup.wNoZ6tXdmq(-1051097269 ^ -1051094193));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-386972297 ^ -386969247));
            builder.AppendLine("<PID_27_3_2_domanda>" + ospite + "</PID_27_3_2_domanda>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(184833617 ^ 184834891));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(1136856770 - 400193329) ^ 736658359));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(853183668 + 425389230) ^ 1278569818));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-625392301 ^ -625389297));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-2101018138 ^ -2101014012));
            builder.AppendLine("<PID_P48_codice_fiscale>" + EscapeXml(paziente.CodiceFiscale) + "</PID_P48_codice_fiscale>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1200479763 ^ 1200474629));
            builder.AppendLine("<PID_27_3_4_domanda>" + piz + "</PID_27_3_4_domanda>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1833678473 ^ 1833679763));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1934256560 ^ 1934261654));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-37997088 ^ -38002288));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1570095556 ^ 1570100632));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1340772892 ^ 1340769934));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-2004716850 ^ -2004720022));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1007067660 ^ 1007072954) + EscapeXml(paziente.Cognome) + StringLookup.wNoZ6tXdmq(-692918600 >> 4 ^ -43304275));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(117068946 ^ 117063754));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1890992898 << 3 ^ -2051928836) + EscapeXml(paziente.Nome) + StringLookup.wNoZ6tXdmq(~1624058769 ^ -1624063856));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-107391969 ^ -107396851));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1526805937 ^ -1526800535));
            // DataNascita must have a value. Reading Value on an empty nullable throws
            // InvalidOperationException and stops the whole composition.
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1257141284 ^ -1257142698) + paziente.DataNascita.Value.ToString(StringLookup.wNoZ6tXdmq(-2053305054 << 3 ^ 753433640)) + StringLookup.wNoZ6tXdmq(-750600871 ^ -750604061));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(704525717 ^ 704520409));
            // The sex is compared only against the enum's default member. Each of the two outcomes
            // writes a different fixed line, and the actual enum value is never written.
            if (paziente.Sesso == default(Eu.Teltaza.MilleCommons.Beans.Sesso))
            {
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-110693057 ^ -110698401));
            }
            else
            {
                builder.AppendLine(StringLookup.wNoZ6tXdmq(1818779536 ^ 1818774036));
            }
            builder.AppendLine(StringLookup.wNoZ6tXdmq(117068946 ^ 117063994));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-410598866 << 2 ^ -1642390268));
            bool domicilioCompleto = false;
            // The domicile counts as complete only when it exists and street, house number, postal
            // code and the municipality's ISTAT code are all non-empty.
            if (paziente.Domicilio != null && !string.IsNullOrEmpty(paziente.Domicilio.Via) && !string.IsNullOrEmpty(paziente.Domicilio.Numero) && !string.IsNullOrEmpty(paziente.Domicilio.Cap) && !string.IsNullOrEmpty(paziente.Domicilio.Comune.CodiceIstat))
            {
                domicilioCompleto = true;
            }
            // A complete domicile is always preferred. The residence is used only when the
            // domicile is incomplete, and neither is written when both are missing.
            if (domicilioCompleto)
            {
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-1787780053 >> 1 ^ -893892645) + EscapeXml(paziente.Domicilio.Via) + StringLookup.wNoZ6tXdmq(unchecked(1556374850 + 934711215) ^ -1803886319));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-1645948074 ^ -1645951326) + EscapeXml(paziente.Domicilio.Numero) + StringLookup.wNoZ6tXdmq(unchecked(-1982531115 - -276617063) ^ -1705916614));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-110693057 ^ -110697691));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-875680699 ^ -875677077) + EscapeXml(paziente.Domicilio.Comune.CodiceIstat) + StringLookup.wNoZ6tXdmq(2046999096 ^ 2046995576));
                // The ISTAT code is written in full and, when it has at least three characters,
                // also as its first three. For example, "123456" gives "123", while "12" is
                // written unchanged in both places.
                if (paziente.Domicilio.Comune.CodiceIstat.Length >= 3)
                {
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(1216094594 >> 5 ^ 38008664) + EscapeXml(paziente.Domicilio.Comune.CodiceIstat.Substring(0, 3)) + StringLookup.wNoZ6tXdmq(-1401215356 ^ -190699304 ^ 1490622522));
                }
                else
                {
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(1232021557 ^ 1232027233) + EscapeXml(paziente.Domicilio.Comune.CodiceIstat) + StringLookup.wNoZ6tXdmq(-772489810 ^ 2042242986 ^ -1471247262));
                }
                builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(1136856770 - 400193329) ^ 736657899) + EscapeXml(paziente.Domicilio.Cap) + StringLookup.wNoZ6tXdmq(-386972297 ^ -386968581));
            }
            else if (paziente.Residenza != null)
            {
                if (!string.IsNullOrEmpty(paziente.Residenza.Via))
                {
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(-749694681 ^ 589192633 ^ -263268016) + EscapeXml(paziente.Residenza.Via) + StringLookup.wNoZ6tXdmq(1550442969 ^ 1550447673));
                }
                if (!string.IsNullOrEmpty(paziente.Residenza.Numero))
                {
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-(-1598679931)) ^ 1598684815) + EscapeXml(paziente.Residenza.Numero) + StringLookup.wNoZ6tXdmq(unchecked(1036185572 + -1674682939) ^ -638493777));
                }
                builder.AppendLine(StringLookup.wNoZ6tXdmq(1980265039 ^ 1980261461));
                if (!string.IsNullOrEmpty(paziente.Residenza.Comune.CodiceIstat))
                {
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(-749694681 ^ 589192633 ^ -263267664) + EscapeXml(paziente.Residenza.Comune.CodiceIstat) + StringLookup.wNoZ6tXdmq(-354516680 ^ -354510984));
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(-611436687 ^ -611442395) + EscapeXml(paziente.Residenza.Comune.CodiceIstat.Substring(0, 3)) + StringLookup.wNoZ6tXdmq(-1215144250 ^ -1215149920));
                }
                if (!string.IsNullOrEmpty(paziente.Residenza.Cap))
                {
                    builder.AppendLine(StringLookup.wNoZ6tXdmq(926524336 ^ 926528970) + EscapeXml(paziente.Residenza.Cap) + StringLookup.wNoZ6tXdmq(~657342172 ^ -657336401));
                }
            }
            // The country starts at a default read from StringLookup and is replaced only when the
            // prescription carries a non-empty foreign state.
            string stato = StringLookup.wNoZ6tXdmq(939705887 >> 3 ^ 117460579);
            if (!string.IsNullOrEmpty(impeExt.statoEstero))
            {
                stato = impeExt.statoEstero;
            }
            builder.AppendLine(StringLookup.wNoZ6tXdmq(957252032 << 4 ^ -1863841110) + EscapeXml(stato) + StringLookup.wNoZ6tXdmq(unchecked(-(-1331410062)) ^ 1331405362));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1957611798 << 4 ^ -1257015184));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1934775989 ^ 1934770241));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(784650586 << 5 ^ -660980662));
            // Mobile is preferred over landline. An empty mobile falls back to the landline, and
            // if both are null the result is an empty string, so the Replace calls below cannot
            // see null.
            string telefono = (string.IsNullOrEmpty(paziente.Cellulare) ? paziente.Telefono : paziente.Cellulare) ?? string.Empty;
            // Six substrings read from StringLookup are removed one after another. Each removal
            // works on the output of the previous one.
            telefono = telefono.Replace(StringLookup.wNoZ6tXdmq(1007067660 ^ 1007072530), "").Replace(StringLookup.wNoZ6tXdmq(184833617 ^ 184828277), "").Replace(StringLookup.wNoZ6tXdmq(-1051097269 ^ -1051094943), "").Replace(StringLookup.wNoZ6tXdmq(-107391969 ^ -107396305), "").Replace(StringLookup.wNoZ6tXdmq(1064235950 ^ 1064232088), "").Replace(StringLookup.wNoZ6tXdmq(-326660946 ^ 127117979 ^ -350998263), "");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(942379796 ^ 942376022) + EscapeXml(telefono) + StringLookup.wNoZ6tXdmq(1550442969 ^ 1550448271));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-1982531115 - -276617063) ^ -1705916848));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-442240330 ^ -442243788));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(184833617 ^ 184828355));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-(-1598679931)) ^ 1598684379));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-(-91123933)) ^ 91121433));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(709650183 ^ 709652703) + EscapeXml(impeExt.codEsenzione) + StringLookup.wNoZ6tXdmq(-1257141284 ^ -1257137100));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~1960586105 ^ -1960590468));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(41965123 ^ 41963091));
            // The diagnosis group and the comuneres65, esenz and tipoesenzione values appear only
            // when codDiagnosi is not null. In the NP message, SFT_SRM_S01 is written exactly when
            // this group is not.
            if (impeExt.codDiagnosi != null)
            {
                builder.AppendLine(StringLookup.wNoZ6tXdmq(1195848064 ^ 1195846048));
                builder.AppendLine("<PID_27_3_5_domanda>" + comuneres65 + "</PID_27_3_5_domanda>");
                builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(1986271882 - 1815461657) ^ 170804005));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-724824283 ^ -724822189));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(1298508999 >> 4 ^ 81150532) + EscapeXml(impeExt.codDiagnosi) + StringLookup.wNoZ6tXdmq(unchecked(1091325564 - 671932873) ^ 419394603));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(1818779536 ^ 1818773306) + EscapeXml(impeExt.descrizioneDiagnosi) + StringLookup.wNoZ6tXdmq(-307458092 ^ -307456146));
                builder.AppendLine("<PID_27_3_6_domanda>" + esenz + "</PID_27_3_6_domanda>");
                builder.AppendLine(StringLookup.wNoZ6tXdmq(1715587282 >> 5 ^ 53614262));
                builder.AppendLine("<PID_22_1_cod_P22>" + tipoesenzione + "</PID_22_1_cod_P22>");
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-261136851 ^ -261142777));
            }
            builder.AppendLine(StringLookup.wNoZ6tXdmq(2036285167 << 2 ^ -444800378));
        }
        /// <summary>
        /// Writes one AIS block for a single service. The opening tags come from the caller, and
        /// the block closes its own HL7 and DB elements.
        /// </summary>
        private static void Service_SRM_S01(StringBuilder builder, SQR_S25_SERVICE service)
        {
            builder.AppendLine("<NOMECAMPO>AIS</NOMECAMPO>");
            builder.AppendLine("<HL7>");
            builder.AppendLine("<AIS_1_set_id_AIS_serv>" + EscapeXml(service.ID) + "</AIS_1_set_id_AIS_serv>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(799784271 >> 6 ^ 12498761));
            builder.AppendLine("<AIS_3_1_cod_tck_serv>" + EscapeXml(service.CVPcode) + "</AIS_3_1_cod_tck_serv>");
            builder.AppendLine("<AIS_3_2_testo_in_chiaro_tck_serv>" + EscapeXml(service.CVPdescription) + "</AIS_3_2_testo_in_chiaro_tck_serv>");
            builder.AppendLine("<AIS_3_4_table_tck_serv>0</AIS_3_4_table_tck_serv>");
            builder.AppendLine("<AIS_4_2_testo_in_chiaro_serv>" + EscapeXml(service.PRESTAZIONE_CODICE) + "</AIS_4_2_testo_in_chiaro_serv>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~1960586105 ^ -1960587604) + EscapeXml(service.PRESTAZIONE_DESCRIZIONE) + StringLookup.wNoZ6tXdmq(48345343 ^ 48343749));
            // AIS_4_5 is "Y" only when both the service code and the description are empty. If
            // either is present it is "N".
            if (string.IsNullOrEmpty(service.PRESTAZIONE_CODICE) && string.IsNullOrEmpty(service.PRESTAZIONE_DESCRIZIONE))
            {
                builder.AppendLine("<AIS_4_5_cms_id_tck_serv>Y</AIS_4_5_cms_id_tck_serv>");
            }
            else
            {
                builder.AppendLine("<AIS_4_5_cms_id_tck_serv>N</AIS_4_5_cms_id_tck_serv>");
            }
            builder.AppendLine("<AIS_5_tstamp_date_appt>1</AIS_5_tstamp_date_appt>");
            builder.AppendLine("<AIS_6_tstamp_param3>21.500</AIS_6_tstamp_param3>");
            // The service date is written as eight digits (year, month, day), with no time part.
            string data_prestazione_crm = service.PRESTAZIONE_DATA.ToString("yyyyMMdd");
            builder.AppendLine("<AIS_7_tstamp_settore_rif>" + data_prestazione_crm + "</AIS_7_tstamp_settore_rif>");
            builder.AppendLine("<AIS_9_etichetta_struttura>99</AIS_9_etichetta_struttura>");
            builder.AppendLine("<AIS_10_etichetta_area>5</AIS_10_etichetta_area>");
            builder.AppendLine("</HL7>");
            builder.AppendLine("</DB>");
        }
        /// <summary>
        /// Writes the RGS and AIL lines for one location and closes them. The final line, read from
        /// StringLookup, comes after the closing DB.
        /// </summary>
        private static void Location_SRM_S01(StringBuilder builder, SQR_S25_LOCATION_RESOURCE location)
        {
            builder.AppendLine("<NOMECAMPO>RGS</NOMECAMPO>");
            builder.AppendLine("<HL7>");
            builder.AppendLine("<RGS_1_set_id_RGS_key_resource>" + EscapeXml(location.ID) + "</RGS_1_set_id_RGS_key_resource>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1585699077 ^ -1585693361));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-478589971 ^ -1639652863 ^ 2101197670));
            builder.AppendLine("<AIL_1_1_LPLOC_1_Pres_ALC_int_id_num_comp>" + EscapeXml(location.PRESIDIO_ID) + "</AIL_1_1_LPLOC_1_Pres_ALC_int_id_num_comp>");
            builder.AppendLine("<AIL_1_2_28_LPLOC_Pres_ALC_Codice>" + EscapeXml(location.OID_STRUTTURE) + "</AIL_1_2_28_LPLOC_Pres_ALC_Codice>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-(862828768)) ^ -862827974));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1800130803 ^ 1800127081));
            builder.AppendLine("<AIL_1_3_85_LPLOC_Pres_ALC_denomin>" + EscapeXml(location.PRESIDIO_DESCRIZIONE) + "</AIL_1_3_85_LPLOC_Pres_ALC_denomin>");
            builder.AppendLine("</HL7>");
            builder.AppendLine("</DB>");
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1800130803 ^ 1800129791));
        }
        /// <summary>
        /// Writes the practice-location name from the first resource, then one AIS block per
        /// distinct service code across all resources.
        /// </summary>
        private static void Resources_SRM_S01(StringBuilder builder, List<SQR_S25_RESOURCES> resourceList)
        {
            builder.AppendLine("<HL7>");
            // Only the first resource's ID is used. An empty list throws
            // ArgumentOutOfRangeException here.
            builder.AppendLine("<PRACTICE_LOCATION_12_12_name_pl_Act_name>" + EscapeXml(resourceList[0].ID) + "</PRACTICE_LOCATION_12_12_name_pl_Act_name>");
            builder.AppendLine("</HL7>");

            // Records the service codes already written, so that a code repeated in several
            // resources produces one block.
            List<string> PrestatoreList = new List<string>();

            foreach (SQR_S25_RESOURCES resource in resourceList)
            {
                foreach (SQR_S25_SERVICE service in resource.SERVICES.Values)
                {
                    // The first occurrence wins. For example, resources holding X,Y and Y,Z write
                    // X, Y, Z. Services with a null code are also deduplicated, so only the first
                    // of them is written.
                    if (!PrestatoreList.Contains(service.PRESTAZIONE_CODICE))
                    {
                        builder.AppendLine("<NOMECAMPO>AIS</NOMECAMPO>");
                        builder.AppendLine("<HL7>");
                        builder.AppendLine("<AIS_1_set_id_AIS_appt_info>" + EscapeXml(service.ID) + "</AIS_1_set_id_AIS_appt_info>");
                        builder.AppendLine(StringLookup.wNoZ6tXdmq(1551677746 << 4 ^ -942962020));
                        builder.AppendLine("<AIS_3_ident_code_tck_serv>" + EscapeXml(service.CVPcode) + "</AIS_3_ident_code_tck_serv>");
                        builder.AppendLine("<AIS_3_2_text_tck_serv>" + EscapeXml(service.CVPdescription) + "</AIS_3_2_text_tck_serv>");
                        builder.AppendLine(StringLookup.wNoZ6tXdmq(1340772892 ^ 1340771324));
                        builder.AppendLine("<AIS_4_2_text_tck_serv>" + EscapeXml(service.PRESTAZIONE_CODICE) + "</AIS_4_2_text_tck_serv>");
                        builder.AppendLine(StringLookup.wNoZ6tXdmq(-2112572390 ^ -2112573904) + EscapeXml(service.PRESTAZIONE_DESCRIZIONE) + StringLookup.wNoZ6tXdmq(-354516680 ^ -354510078));
                        if (string.IsNullOrEmpty(service.PRESTAZIONE_CODICE) && string.IsNullOrEmpty(service.PRESTAZIONE_DESCRIZIONE))
                        {
                            builder.AppendLine("<AIS_4_5_cms_id_tck_serv>Y</AIS_4_5_cms_id_tck_serv>");
                        }
                        else
                        {
                            builder.AppendLine("<AIS_4_5_cms_id_tck_serv>N</AIS_4_5_cms_id_tck_serv>");
                        }
                        builder.AppendLine("<AIS_5_tstamp_date_appt>1</AIS_5_tstamp_date_appt>"); 
                        builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-1982531115 - -276617063) ^ -1705915494));
                        builder.AppendLine("<AIS_9_etichetta_struttura>99</AIS_9_etichetta_struttura>");
                        builder.AppendLine("<AIS_10_etichetta_area>5</AIS_10_etichetta_area>");
                        builder.AppendLine("</HL7>");
                        builder.AppendLine("</DB>");
                        PrestatoreList.Add(service.PRESTAZIONE_CODICE);
                    }
                }
            }
        }
        /// <summary>
        /// Composes the single-resource (NP) transmission. It writes the key block, header,
        /// referral, the SFT block only when there is no diagnosis code, the patient, then every
        /// service of the resource followed by every location. It throws when the two collections
        /// differ in size.
        /// </summary>
        private static string ComposeHL7_SRM_S01_NP(SQR_S25_HEADER headS25, SQR_S25_RESOURCES resourceList, string impegnativa, User utente, Paziente paziente, string mpi, string OIDSwLabeling)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(1154435014 - 1664416283) ^ -509973129));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1080705718 << 5 ^ 222853100));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(1818779536 ^ 1818787086));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1645948074 ^ -1645940532));
            builder.AppendLine("<DB>");
            builder.AppendLine("<NOMECAMPO>" + NomeTag + "</NOMECAMPO>");
            builder.AppendLine("<HL7>");
            // A new GUID is the transmission key, so each call produces a different key. A GUID
            // string never contains the CDATA terminator.
            builder.AppendLine("<AGS0_1_key_ags><![CDATA[" + System.Guid.NewGuid().ToString() + "]]></AGS0_1_key_ags>");
            builder.AppendLine("</HL7>");
            builder.AppendLine("</DB>");
            builder.AppendLine("<DB>"); 
            builder.AppendLine("<NOMECAMPO>HEADER</NOMECAMPO>");
            // Header_SRM_S01 continues inside the DB opened by the two lines above, so those lines
            // must stay before this call.
            Header_SRM_S01(builder, OIDSwLabeling, headS25);

            // The prescription text must be XML whose root is named after NomeTag. Otherwise
            // LoadXml or the field lookups return nothing or throw.
            ImpegnativaSelrivo impeExt = GetImpegnativaDettaglioFromString(impegnativa);

            // The 2nd, 4th and 6th arguments below are read from StringLookup, and the same OID
            // literal is given for both InstituteCode and TimeRationalCode.
            TabRef_SRM_S01(builder, headS25, impeExt, StringLookup.wNoZ6tXdmq(1715587282 >> 5 ^ 53616156), "2.16.840.1.113883.2.9.4.3.18.5.3", utente.CodiceRegionale, "2.16.840.1.113883.2.9.4.3.18.5.3", StringLookup.wNoZ6tXdmq(1080536723 ^ 1080527253), StringLookup.wNoZ6tXdmq(~1960586105 ^ -1960578176));

            // Here the free-text diagnosis goes into an SFT block only when no coded diagnosis
            // exists. The coded case is written by PID_SRM_S01.
            if (impeExt.codDiagnosi == null)
            {
                SFT_SRM_S01(builder, StringLookup.wNoZ6tXdmq(-386972297 ^ -386964937), impeExt.descrizioneDiagnosi);
            }

            // The literals fill ospite, piz, comuneres65, esenz and tipoesenzione in that order.
            // The CR composition passes the same values.
            PID_SRM_S01(builder, paziente, impeExt, mpi, "2.16.840.1.113883.2.9.4.4.17", "ITA", "2.16.840.1.113883.2.9.4.3.20", "P02", "G302");

            int servicesCount = resourceList.SERVICES.Count;
            int locationsCount = resourceList.LOCATIONS.Count;
            // Equal counts are required because every service is paired with a location. Equal
            // sizes do not ensure the key sets match, and the location lookup below relies on
            // every service key being present in LOCATIONS.
            if (servicesCount == locationsCount)
            {
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-2112572390 ^ -2112580648));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-2053305054 << 3 ^ 753431896));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(1545334114 + 1114084329) ^ -1635541731) + EscapeXml(resourceList.ID) + StringLookup.wNoZ6tXdmq(unchecked(1556374850 + 934711215) ^ -1803884391));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(~1960586105 ^ -1960578198));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(1064235950 ^ 1064233766) + EscapeXml(resourceList.codiceProposta) + StringLookup.wNoZ6tXdmq(1890992898 << 3 ^ -2051932024));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(2046999096 ^ 2046991814));
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-2004716850 ^ -2004717902));
                // All services are written first, then all locations in the same key order, so the
                // Nth location block belongs to the Nth service block.
                foreach (string serviceKey in resourceList.SERVICES.Keys)
                {
                    Service_SRM_S01(builder, resourceList.SERVICES[serviceKey]);
                }
                foreach (string serviceKey in resourceList.SERVICES.Keys)
                {
                    Location_SRM_S01(builder, resourceList.LOCATIONS[serviceKey]);
                }
                builder.AppendLine(StringLookup.wNoZ6tXdmq(-724824283 ^ -724818121));
            }
            else
            {
                // Unequal counts stop the whole composition, and the exception propagates through
                // SerializeNP to its caller.
                throw new Exception("Incongruenza dati CRM");
            }

            builder.AppendLine(StringLookup.wNoZ6tXdmq(1934775989 ^ 1934786063));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-404740338 ^ -404746276));
            builder.AppendLine("</TRASMISSIONE>");

            return builder.ToString();
        }
        /// <summary>
        /// Composes the multi-resource (CR) transmission. It differs from NP in that the SFT block
        /// is always written and the service blocks come from Resources_SRM_S01, deduplicated
        /// across all resources, with no location blocks and no count check.
        /// </summary>
        private static string ComposeHL7_SRM_S01_CR(SQR_S25_HEADER headS25, List<SQR_S25_RESOURCES> resourceList, string impegnativa, User utente, Paziente paziente, string mpi, string OIDSwLabeling)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(StringLookup.wNoZ6tXdmq(unchecked(-1601320822 + 892964174) ^ -708348668));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-107391969 ^ -107383501));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(~-377628197 ^ 377622326));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-2004716850 ^ -2004723520));
            builder.AppendLine("<DB>"); 
            builder.AppendLine("<NOMECAMPO>" + NomeTag + "</NOMECAMPO>");
            builder.AppendLine("<HL7>");
            builder.AppendLine("<AGS0_1_key_ags><![CDATA[" + System.Guid.NewGuid().ToString() + "]]></AGS0_1_key_ags>");
            builder.AppendLine("</HL7>");
            builder.AppendLine("</DB>");
            builder.AppendLine("<DB>"); 
            builder.AppendLine("<NOMECAMPO>HEADER</NOMECAMPO>");
            Header_SRM_S01(builder, OIDSwLabeling, headS25);

            ImpegnativaSelrivo impeExt = GetImpegnativaDettaglioFromString(impegnativa);

            TabRef_SRM_S01(builder, headS25, impeExt, StringLookup.wNoZ6tXdmq(-442240330 ^ -442244496), "2.16.840.1.113883.2.9.4.3.18.5.3", utente.CodiceRegionale, "2.16.840.1.113883.2.9.4.3.18.5.3", StringLookup.wNoZ6tXdmq(1801365526 ^ 1801359120), StringLookup.wNoZ6tXdmq(1449797443 ^ 1449787461));

            // Unlike NP, the SFT block is written unconditionally here, so when a diagnosis code
            // exists the description appears both here and in the patient section.
            SFT_SRM_S01(builder, StringLookup.wNoZ6tXdmq(unchecked(-1882789934 + -272043204) ^ 2140142670), impeExt.descrizioneDiagnosi);

            PID_SRM_S01(builder, paziente, impeExt, mpi, "2.16.840.1.113883.2.9.4.4.17", "ITA", "2.16.840.1.113883.2.9.4.3.20", "P02", "G302");

            // Throws on an empty resource list, because Resources_SRM_S01 reads element zero.
            Resources_SRM_S01(builder, resourceList);

            builder.AppendLine(StringLookup.wNoZ6tXdmq(1132644993 ^ 1132651067));
            builder.AppendLine(StringLookup.wNoZ6tXdmq(-1177214094 << 1 ^ 1940549174));
            builder.AppendLine("</TRASMISSIONE>");
            return builder.ToString();
        }

        /// <summary>
        /// Parses the prescription XML and copies named fields into a new ImpegnativaSelrivo. Field
        /// names are looked up in lowercase by CampoImpegnativaSelrivo, and every missing field
        /// yields an empty string.
        /// </summary>
        private static ImpegnativaSelrivo GetImpegnativaDettaglioFromString(string _dati)
        {
            ImpegnativaSelrivo impegnativa = new ImpegnativaSelrivo();
            XmlDocument document = new XmlDocument();
            document.LoadXml(_dati);
            // These fields, together with tipoPrescrizione, dataCompilazione and tipoVisita below,
            // are assigned unconditionally, so a missing field becomes an empty string rather than
            // keeping the constructor's value.
            impegnativa.cfMedico1 = CampoImpegnativaSelrivo(document, NomeTag, "cfMedico1");
            impegnativa.codRegione = CampoImpegnativaSelrivo(document, NomeTag, "codRegione");
            impegnativa.codASLAo = CampoImpegnativaSelrivo(document, NomeTag, "codASLAo");
            impegnativa.codSpecializzazione = CampoImpegnativaSelrivo(document, NomeTag, "codSpecializzazione");

            string appoggio = string.Empty;
            // The remaining fields use assign-if-non-empty. A missing field keeps the
            // ImpegnativaSelrivo constructor's initial value, which determines what the
            // codDiagnosi null checks in the composition see.
            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "cfMedico2")))
            {
                impegnativa.cfMedico2 = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "codStruttura")))
            {
                impegnativa.codStruttura = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "testata1")))
            {
                impegnativa.testata1 = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "testata2")))
            {
                impegnativa.testata2 = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "nre")))
            {
                impegnativa.nre = appoggio;
            }

            impegnativa.tipoPrescrizione = CampoImpegnativaSelrivo(document, NomeTag, "tipoPrescrizione");
            impegnativa.dataCompilazione = CampoImpegnativaSelrivo(document, NomeTag, "dataCompilazione");
            impegnativa.tipoVisita = CampoImpegnativaSelrivo(document, NomeTag, "tipoVisita");

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "tipoRic")))
            {
                impegnativa.tipoRic = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "codiceAss")))
            {
                impegnativa.codiceAss = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "cognNome")))
            {
                impegnativa.cognNome = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "indirizzo")))
            {
                impegnativa.indirizzo = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "oscuramDati")))
            {
                impegnativa.oscuramDati = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "numTessSasn")))
            {
                impegnativa.numTessSasn = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "socNavigaz")))
            {
                impegnativa.socNavigaz = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "ricettaInterna")))
            {
                impegnativa.ricettaInterna = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "codEsenzione")))
            {
                impegnativa.codEsenzione = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "nonEsente")))
            {
                impegnativa.nonEsente = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "reddito")))
            {
                impegnativa.reddito = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "codDiagnosi")))
            {
                impegnativa.codDiagnosi = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "descrizioneDiagnosi")))
            {
                impegnativa.descrizioneDiagnosi = appoggio;
            }

            // dispReg is not read from the XML and is always set to an empty string.
            impegnativa.dispReg = "";

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "provAssistito")))
            {
                impegnativa.provAssistito = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "aslAssistito")))
            {
                impegnativa.aslAssistito = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "indicazionePrescr")))
            {
                impegnativa.indicazionePrescr = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "altro")))
            {
                impegnativa.altro = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "classePriorita")))
            {
                impegnativa.classePriorita = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "statoEstero")))
            {
                impegnativa.statoEstero = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "istituzCompetente")))
            {
                impegnativa.istituzCompetente = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "numIdentPers")))
            {
                impegnativa.numIdentPers = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "numIdentTess")))
            {
                impegnativa.numIdentTess = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "dataNascitaEstero")))
            {
                impegnativa.dataNascitaEstero = appoggio;
            }

            if (!string.IsNullOrEmpty(appoggio = CampoImpegnativaSelrivo(document, NomeTag, "dataScadTessera")))
            {
                impegnativa.dataScadTessera = appoggio;
            }

            return impegnativa;
        }
        /// <summary>
        /// Returns the inner text of the campo element whose NomeTag attribute equals the
        /// lowercased field name, or an empty string when the element is absent or its text is
        /// empty.
        /// </summary>
        private static string CampoImpegnativaSelrivo(XmlDocument document, string nomeTagR, string campo)
        {
            string valore = string.Empty;
            XmlNode nodoEl = null;
            // For campo "codRegione" this builds nomecampo/campo[@nomecampo="codregione"].
            // Evaluated from the document node, this path matches only when the root element is
            // named nomecampo.
            string nomeTag = nomeTagR + "/campo[@" + NomeTag + "=\"" + campo.ToLower() + "\"]";
            XmlNode nodo = document.SelectSingleNode(nomeTag);
            nodoEl = nodo;
            // Both a missing node and an empty text leave valore as string.Empty, so callers never
            // receive null.
            if (nodo != null && !string.IsNullOrEmpty(nodoEl.InnerText))
            {
                valore = nodoEl.InnerText;
            }

            return valore;
        }
        /// <summary>
        /// Convert.ToString turns a null object into an empty string. SecurityElement.Escape then
        /// replaces &lt;, &gt;, &amp;, " and ' with entities, so the value cannot break the
        /// surrounding tags.
        /// </summary>
        private static string EscapeXml(object value)
        {
            return SecurityElement.Escape(Convert.ToString(value));
        }
        /// <summary>
        /// Returns length characters, each picked uniformly from the 62 letters and digits. A
        /// length of 0 gives an empty string.
        /// </summary>
        private static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            char[] stringChars = new char[length];
            // Random is created without an explicit seed on each call, so it uses the runtime's
            // default seeding.
            Random random = new Random();

            for (int i = 0; i < stringChars.Length; i++)
            {
                stringChars[i] = chars[random.Next(chars.Length)];
            }

            return new String(stringChars);
        }
    }
}
