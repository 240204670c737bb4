/*
 * Builds an HL7 RCMR_IN000002UV02 message that wraps a received SOAP envelope. The header, the
 * sender and receiver devices and the clinical document skeleton are filled from fixed values and
 * the current clock. The SOAP text passed in is then parsed, its subject value is returned through
 * the out parameter, and the envelope's children are copied into the document's XML body. No state
 * is kept between calls: the only inputs are the string argument, the clock and the member
 * YMN6EAQB4.
 */
using System;
using System.Web.Services;
using System.Xml;
using System.Diagnostics;

using Microsoft.Win32;
using Eu.Teltaza.MilleDemat;
using Model = Eu.Teltaza.MilleCommons.Beans.Prescrizione;
using System.Web.Services.Protocols;
using Eu.Teltaza.MilleCommons.Utility;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleDemat.BaseOLDService;
using Eu.Teltaza.MilleCommons.Utility.MultiThreading;
using Eu.Teltaza.MilleDemat.ePrescriptionService;
using DEMATLogger = Eu.Teltaza.MilleCommons.Utility.Logger<Eu.Teltaza.MilleDemat.DEMAT_TOSCANA>;

using ePrescriptionService115 = Eu.Teltaza.MilleDemat.ePrescriptionService115;

namespace Eu.Teltaza.MilleDemat
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Costruisce l'header del messaggio HL7 che incapsula l'envelope SOAP ricevuto
        /// </summary>
        /// <param name="strFilename"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        private ePrescriptionService.RCMR_IN000002UV02 createMessageQueryHeader(string strFilename, out string subject)
        {
            // An out parameter must be assigned before any normal return, so it starts empty; the
            // real value is read from the envelope further down.
            subject = String.Empty;

            // Every header value set below is fixed in code, so each call produces the same
            // identifiers apart from the timestamps and the wrapped envelope.
            RCMR_IN000002UV02 head = new RCMR_IN000002UV02();
            head.id = new ePrescriptionService.II
            {
                root = "2.16.756.5.30.1.127.3.10.3",
                assigningAuthorityName = "MinisteroSalute",
                displayable = true,
                extension = "MessageId"
            };
            ePrescriptionService.TS ts = new ePrescriptionService.TS();
            DateTime tsNow = DateTime.Now;
            // The clock is formatted to the second and a literal digit is appended, so 15 March
            // 2024 18:23:18 gives "202403151823185".
            ts.value = tsNow.ToString("yyyyMMddHHmmss") + "5";
            head.creationTime = ts;
            head.interactionId = new ePrescriptionService.II
            {
                root = "2.16.756.5.30.1.127.3.10",
                extension = "RCMR_IN002101_SS"
            };

            // Codice processing: T = test, D = Debug, P = Produzione
            head.processingCode = new ePrescriptionService.CS { code = "P" };

            // Codice che specifica se il componente e' in esecuzione in Debug o Produzione
            head.processingModeCode = new ePrescriptionService.CS { code = "T" };

            // Codice che indica se e' richiesto un ack per il messaggio
            head.acceptAckCode = new ePrescriptionService.CS { code = "AL" };

            // The receiver array is sized for exactly one entry, which is filled on the next
            // statement.
            head.receiver = new ePrescriptionService.MCCI_MT000100UV01Receiver[1];

            // The receiver device carries a single fixed identifier, and sender and receiver use
            // the same root and assigning authority.
            head.receiver[0] = new ePrescriptionService.MCCI_MT000100UV01Receiver
            {
                typeCode = ePrescriptionService.CommunicationFunctionType.RCV,
                device = new ePrescriptionService.MCCI_MT000100UV01Device
                {
                    classCode = ePrescriptionService.EntityClassDevice.DEV,
                    determinerCode = ePrescriptionService.EntityDeterminerSpecific.INSTANCE,
                    id = new ePrescriptionService.II[]{
                                      new ePrescriptionService.II
                        {
                            assigningAuthorityName = "2.16.756.5.30.1",
                            displayable = true,
                            extension = "80003670481",
                            root ="10.2.1.13"
                            }}
                }
            };

            // The sender's software displayName joins a fixed prefix, the member YMN6EAQB4 and a
            // fixed suffix, so it changes only with that member.
            head.sender = new MCCI_MT000100UV01Sender
            {
                typeCode = CommunicationFunctionType.SND,
                device = new MCCI_MT000100UV01Device
                {
                    classCode = EntityClassDevice.DEV,
                    determinerCode = EntityDeterminerSpecific.INSTANCE,

                    id = new ePrescriptionService.II[]{
                                      new ePrescriptionService.II
                        {
                            assigningAuthorityName = "2.16.756.5.30.1",
                            displayable = true,
                            extension = "APT001",
                            root ="10.2.1.13"
                            }
                        },
                    softwareName = new ePrescriptionService.SC
                    {
                        code = "E000143955",
                        codeSystemVersion = "3.6.86",
                        codeSystemName = "3.6.80",
                        displayName = "Demat_" + YMN6EAQB4 + "T-20240315182318767"
                    }

                }


            };

            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml parses the string as XML content, so the argument must hold the envelope
            // text itself rather than a file path. Malformed text throws an XmlException before
            // any subject is read.
            xmlDoc.LoadXml(strFilename);
            XmlNamespaceManager nss = new XmlNamespaceManager(xmlDoc.NameTable);

            // These prefixes are used only by the XPath queries below. Each one matches a node by
            // its namespace URI, whatever prefix the incoming document uses.
            nss.AddNamespace("rnr", "urn:hl7-org:v3");
            nss.AddNamespace("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            nss.AddNamespace("hl7ws", "http://sanita.finanze.it/");
            nss.AddNamespace("a", "http://www.w3.org/2005/08/addressing");
            nss.AddNamespace("ins0", "http://webservice.frontend.multiclient.teltaza.eu/");

            var nav = xmlDoc.CreateNavigator();
            // The navigator is narrowed to the root Envelope element. If the document has no such
            // root, nav becomes null and the subject lookup further down throws.
            nav = nav.SelectSingleNode("soap-env:Envelope", nss);
            // The clinical document skeleton is built here. The patient, author and organization
            // id arrays each hold a single null entry, and the document text is declared as XML so
            // it can carry the envelope.
            head.controlActProcess = new RCMR_IN000002UV02MCAI_MT700201UV01ControlActProcess
            {
                classCode = ActClassControlAct.CACT,
                moodCode = x_ActMoodIntentEvent.EVN,
                subject = new RCMR_IN000002UV02MCAI_MT700201UV01Subject2[]{
                            new RCMR_IN000002UV02MCAI_MT700201UV01Subject2
                        {
                            // effectiveTime reads the clock a second time and has no appended
                            // digit, so it can differ from creationTime when a second boundary
                            // falls between the two reads.
                            typeCode = ActRelationshipHasSubject.SUBJ,
                            clinicalDocument = new RCMR_MT000002UV02ClinicalDocument
                            {
                                id = new ePrescriptionService.II
                                {
                                    root = "DocumentId"
                                },
                                code = new ePrescriptionService.CE
                                {
                                    code = "33",
                                    codeSystem = "2.16.840.1.113883.2.9.6.2.7",
                                    codeSystemName = "LOINC"
                                },
                                text = new EDMOD { representation = BinaryDataEncodingMOD.XML },
                                statusCode = new ePrescriptionService.CS(),
                                effectiveTime = new ePrescriptionService.TS { value = DateTime.Now.ToString("yyyyMMddHHmmss") },
                                confidentialityCode = new CE { code = "N", codeSystemName = "HL7 BORDERLINE CODE" },
                                versionNumber = new INT(),
                                recordTarget = new RCMR_MT000002UV02RecordTarget[]{
                                    new RCMR_MT000002UV02RecordTarget
                                    {
                                        typeCode = ParticipationRecordTarget.RCT,
                                        patient = new COCT_MT050000UV01Patient
                                        {
                                            classCode = RoleClassPatient.PAT,
                                            id = new ePrescriptionService.II[1],
                                            statusCode = new CS(),
                                            Item = new COCT_MT030000UV04Person
                                            {
                                                classCode = EntityClassPerson.PSN,
                                                determinerCode = EntityDeterminerSpecific.INSTANCE
                                            }
                                        }
                                    }
                                },
                                author = new RCMR_MT000002UV02Author[]{
                                    new RCMR_MT000002UV02Author
                                    {
                                        typeCode = ParticipationAuthorOriginator.AUT,
                                        time = new ePrescriptionService.TS(),
                                        assignedAuthor = new RCMR_MT000002UV02AssignedAuthor
                                        {
                                            classCode = RoleClassAssignedEntity.ASSIGNED,
                                            id = new ePrescriptionService.II[1]
                                        }
                                    }
                                },
                                custodian = new RCMR_MT000002UV02Custodian
                                {
                                    typeCode = ParticipationCustodian.CST,
                                    assignedCustodian = new RCMR_MT000002UV02AssignedCustodian
                                    {
                                        classCode = RoleClassAssignedEntity.ASSIGNED,
                                        representedOrganization = new COCT_MT150000UV02Organization
                                        {
                                            classCode = EntityClassOrganization.ORG,
                                            determinerCode = EntityDeterminerSpecific.INSTANCE,
                                            id = new ePrescriptionService.II[1]
                                        }
                                    }
                                }
                            }
                        }
                            }
            };
            // The path starts with "//", so sendEncodedMessage0 is found at any depth. Its arg0
            // and subject children are unprefixed, so they must be in no namespace. If the node is
            // missing, SelectSingleNode returns null and reading Value throws.
            subject = (string)nav.SelectSingleNode("//ins0:sendEncodedMessage0/arg0/subject", nss).Value;
            // The element is created by the parsed document, with prefix wsns0 in the HL7 v3
            // namespace, and becomes the container for the wrapped content.
            head.controlActProcess.subject[0].clinicalDocument.text.xmlbody = xmlDoc.CreateElement("wsns0", "xmlBody", "urn:hl7-org:v3");
            // InnerXml of the Envelope covers its children, such as the Header and Body, but not
            // the Envelope tag itself. Assigning it to the new element re-parses that text into
            // child nodes.
            head.controlActProcess.subject[0].clinicalDocument.text.xmlbody.InnerXml = nav.InnerXml;

            // The caller receives the fully populated message, with the subject already set
            // through the out parameter.
            return head;
        }
    }
}
