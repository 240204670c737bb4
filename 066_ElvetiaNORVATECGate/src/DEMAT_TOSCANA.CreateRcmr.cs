/*
 * Builds an RCMR_IN000023UV02 request object in memory, filling fixed header, receiver, sender and
 * clinical document fields from literals and from the caller's idCode, cf and SenderCode. The
 * method only returns the object graph; it does not serialize or send it. The parent document id
 * is assigned after the initializer, because its shape depends on whether idCode contains a
 * particular OID substring.
 */
using System;
using System.Linq;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.NORVATEC.Gate.ePrescriptionService;
using System.Xml.Serialization;
using System.Web.Services.Protocols;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        #region Standard API
        /// <summary>
        /// idCode must not be null, because both the initializer and the later branch call Contains
        /// on it. cf and SenderCode go into identifier extensions unchecked, so null or empty
        /// values pass through as they are. isdismissal changes only the parent document id: its
        /// root when idCode lacks the substring, and its extension text otherwise.
        /// </summary>
        private RCMR_IN000023UV02 createRCMR(string idCode, string cf, string SenderCode, bool isdismissal = false)
        {
            // The creation time takes local clock digits and appends a fixed "+0100" suffix, so
            // the offset is not read from the machine's time zone; effectiveTime below has no
            // suffix, and the two separate DateTime.Now reads can differ across a second boundary.
            RCMR_IN000023UV02 extractPatientDataRequest = new RCMR_IN000023UV02
            {
                id = new II { assigningAuthorityName = "aut_univoco_richiesta", displayable = true, extension = "pes_patient", root = "2.16.840.1.113883.2.9.11.1.1" },
                creationTime = new TS { value = DateTime.Now.ToString("yyyyMMddHHmmss") + "+0100" },
                interactionId = new II { extension = "RCMR_IN000023UV02", root = "2.16.840.1.113883.1.6" },
                processingCode = new CS { code = "T" },
                processingModeCode = new CS { code = "T" },
                acceptAckCode = new CS { code = "AL" },
                receiver = new MCCI_MT000100UV01Receiver[] { new MCCI_MT000100UV01Receiver
                    { typeCode = CommunicationFunctionType.RCV, device = new MCCI_MT000100UV01Device { classCode = EntityClassDevice.DEV, determinerCode= EntityDeterminerSpecific.INSTANCE ,
                    id = new II[] { new II { assigningAuthorityName= "aut_univoco_richiesta", displayable=true, extension="SAC", root= "2.16.840.1.113883.2.9.10.1.1"} } } } },
                sender = new MCCI_MT000100UV01Sender
                {
                    typeCode = CommunicationFunctionType.SND,
                    device = new MCCI_MT000100UV01Device
                        {
                            classCode = EntityClassDevice.DEV,
                            determinerCode = EntityDeterminerSpecific.INSTANCE,
                            id = new II[] { new II { assigningAuthorityName = "aut_univoco_agg_code", displayable = true, extension = "000234117683", root = "2.16.840.1.113883.2.9.4.3.7.4.1.20"} },
                            softwareName = new SC{ code = "SISS-MMG-WEB", codeSystemVersion = "PROD", codeSystemName = "H137234", displayName = "M-MW 20 - " + k1dnGsDOn +" (CPSI)" }
                        }
                },
                controlActProcess = new RCMR_IN000023UV02MCAI_MT700201UV01ControlActProcess
                {
                    classCode = ActClassControlAct.CACT,
                    moodCode = x_ActMoodIntentEvent.EVN,
                    subject = new RCMR_IN000023UV02MCAI_MT700201UV01Subject2[] {
                        new RCMR_IN000023UV02MCAI_MT700201UV01Subject2
                        {
                            // When idCode contains the OID substring it becomes the whole document
                            // id extension; otherwise a fixed literal extension is used and idCode
                            // moves to the parent document id instead. The single recordTarget
                            // carries cf, the single author carries SenderCode, and the custodian
                            // organization gets a one-slot id array whose element stays null.
                            typeCode = ActRelationshipHasSubject.SUBJ,
                            clinicalDocument = new RCMR_MT000001UV02ClinicalDocument
                            {
                                id = new II {root = "2.16.840.1.113883.2.9.10.2.29",
                                    extension = idCode.Contains("2.16.840.1.113883.2.9.10.2.29") ? idCode : "d15e168574"},
                                code = new CE { code = "SE-CODE", codeSystem="1.3.6.1.4.1.19376.1.5.3.1.1.1", codeSystemName="IHE_XDS"},
                                text = new ED { representation = BinaryDataEncoding.TXT },
                                statusCode = new CS{ code = "COMPLETED"},
                                effectiveTime= new TS { value = DateTime.Now.ToString("yyyyMMddHHmmss") },
                                confidentialityCode= new CE { code="N", codeSystemName="Confidentiality"},
                                versionNumber = new INT(),
                                recordTarget = new RCMR_MT000001UV02RecordTarget[] { 
                                    new RCMR_MT000001UV02RecordTarget  {typeCode = ParticipationRecordTarget.RCT,
                                        patient = new COCT_MT050000UV01Patient{ classCode = RoleClassPatient.PAT, id = new II[] { new II { extension=cf, root="2.16.840.1.113883.2.9.4.3.2", assigningAuthorityName="CF"}},
                                            statusCode=new CS(), Item = new COCT_MT030000UV04Person { classCode= EntityClassPerson.PSN, determinerCode =EntityDeterminerSpecific.INSTANCE } } } },
                                author = new RCMR_MT000001UV02Author[] { 
                                    new RCMR_MT000001UV02Author { typeCode = ParticipationAuthorOriginator.AUT, time = new TS(),
                                        assignedAuthor = new RCMR_MT000001UV02AssignedAuthor{ id = new II[] {
                                            new II { root="2.16.840.1.113883.2.9.4.3.7", assigningAuthorityName="CF/PIVA", extension=SenderCode
                                        }}}}},
                                custodian = new RCMR_MT000001UV02Custodian { typeCode = ParticipationCustodian.CST,
                                    assignedCustodian = new RCMR_MT000001UV02AssignedCustodian{ classCode = RoleClassAssignedEntity.ASSIGNED,
                                        representedOrganization = new COCT_MT150000UV02Organization { classCode = EntityClassOrganization.ORG,
                                            determinerCode = EntityDeterminerSpecific.INSTANCE, id = new II[1] }}},
                                relatedDocument = new RCMR_MT000001UV02RelatedDocument[] { new RCMR_MT000001UV02RelatedDocument {
                                    // The parent document is created here without an id; the
                                    // branch below fills it, relying on subject and
                                    // relatedDocument each holding exactly one element so that
                                    // index 0 exists.
                                    typeCode = x_ActRelationshipDocument.RPLC, parentDocument = new RCMR_MT000001UV02ParentDocument { moodCode = ActMoodEventOccurrence.EVN, classCode = ActClassClinicalDocument.DOCCLIN } } }
                            }
                        }
                    }
                }
            };
            // For example, idCode "ABC123" lacks the substring, so the first branch runs and keeps
            // "ABC123" as the parent id extension; an idCode that embeds the OID takes the second
            // branch instead.
            if (!idCode.Contains("2.16.840.1.113883.2.9.10.2.29"))
            {
                // isdismissal true selects the first root and false the second, while idCode is
                // stored verbatim as the extension.
                extractPatientDataRequest.controlActProcess.subject[0].clinicalDocument.relatedDocument[0].parentDocument.id = new II[] { new II { root = isdismissal ? "2.16.840.1.113883.2.9.10.2.7" : "2.16.840.1.113883.2.9.10.2.10", extension = idCode } };
            }
            else
            {
                // Here idCode already serves as the document's own id, so the parent id carries
                // only a fixed root and the extension "dismissione" or "issue" chosen by
                // isdismissal.
                extractPatientDataRequest.controlActProcess.subject[0].clinicalDocument.relatedDocument[0].parentDocument.id = new II[] { new II { root = isdismissal ? "2.16.840.1.113883.2.9.4.3.7.1" : "2.16.840.1.113883.2.9.4.3.7.1", extension = isdismissal ? "dismissione" : "issue" } };
            }
            // Each call builds a new graph. Besides its arguments, it reads only the member
            // k1dnGsDOn, for the sender software display name.
            return extractPatientDataRequest;
        }
        #endregion
    }
}
