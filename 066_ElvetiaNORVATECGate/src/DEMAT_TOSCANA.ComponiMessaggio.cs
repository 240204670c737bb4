/*
 * Builds the outgoing RCMR_IN000002UV02 request object from an XML string that already holds a
 * message of that kind. The input is parsed and the header, receiver and sender devices are filled
 * with fixed identifiers, then a clinical document skeleton is laid out under controlActProcess.
 * The input's clinicalDocument element is found by XPath through a namespace manager. Its hl7:id
 * root is returned through the out parameter and its inner markup becomes the new document's text
 * body. Only the UID and that body come from the input; every other value is set in code.
 */
using Eu.Teltaza.MilleDemat;
using Elvetia.NORVATEC.Gate.ePrescriptionService;
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Compongo il messaggio con il documento clinico della ricetta
        /// </summary>
        /// <param name="pXml"></param>
        /// <param name="pPrescriptionTechnicalUID"></param>
        /// <returns></returns>
        private Elvetia.NORVATEC.Gate.ePrescriptionService.RCMR_IN000002UV02 ComponiMessaggio(string pXml, out string pPrescriptionTechnicalUID)
        {
            // An out parameter must be assigned before the method can return, so it starts empty
            // and is only overwritten near the end, after the whole object graph is built.
            pPrescriptionTechnicalUID = string.Empty;
            System.Xml.XmlNamespaceManager nsmgr;

            // LoadXml throws an XmlException on malformed input, before any part of the result
            // exists.
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.LoadXml(pXml);

            Elvetia.NORVATEC.Gate.ePrescriptionService.RCMR_IN000002UV02 retValue = new Elvetia.NORVATEC.Gate.ePrescriptionService.RCMR_IN000002UV02();
            // Header id of the message; its root is the same value later used for interactionId
            // and for the clinical document code system.
            retValue.id = new Elvetia.NORVATEC.Gate.ePrescriptionService.II
            {
                assigningAuthorityName = "2.16.840.1.113883.2.9.4.4.1",  //Object Identifier registrato
                displayable = true,
                extension = "8",  //codice identificativo del messaggio "RCMR_IN000002UV02"
                root = "2.16.840.1.113883.2.9.4.2.3.99.707"  //questo Ã¨ uguale per ogni messaggio
            };
            // Local time as 14 digits, year to second, with the fixed text .715 appended instead
            // of real milliseconds.
            retValue.creationTime = new TS { value = DateTime.Now.ToString("yyyyMMddHHmmss") + ".715" };
            retValue.interactionId = new II { extension = "RCMR_IN000002UV02", root = "2.16.840.1.113883.2.9.4.2.3.99.707" };
            // In HL7 v3, processingCode P marks production data and acceptAckCode AL asks the
            // receiver to always send an accept acknowledgement.
            retValue.processingCode = new CS { code = "P" };
            retValue.processingModeCode = new CS { code = "R" };
            retValue.acceptAckCode = new CS { code = "AL" };

            // Exactly one receiver device; the array is sized to one and its only slot is filled
            // on the next line.
            retValue.receiver = new MCCI_MT000100UV01Receiver[1];
            retValue.receiver[0] = new MCCI_MT000100UV01Receiver
            {
                typeCode = CommunicationFunctionType.RCV,
                device = new MCCI_MT000100UV01Device
                {
                    classCode = EntityClassDevice.DEV,
                    determinerCode = EntityDeterminerSpecific.INSTANCE,
                    id = new II[]
                        {
                            new II
                            {
                                assigningAuthorityName = "2.16.840.1.113883.2.9.2.5.1.1.1",
                                displayable = true,
                                extension = "EDS_FSE",
                                root = "46001000"
                            }
                        }
                }
            };

            // Sender device with a fixed id; its softwareName displayName is built by inserting
            // the value of k1dnGsDOn between fixed text, so that member must hold a value when
            // this runs.
            retValue.sender = new MCCI_MT000100UV01Sender
            {
                typeCode = CommunicationFunctionType.SND,
                device = new MCCI_MT000100UV01Device
                {
                    classCode = EntityClassDevice.DEV,
                    determinerCode = EntityDeterminerSpecific.INSTANCE,
                    id = new II[]
                        {
                            new II
                            {
                                assigningAuthorityName = "2.16.840.1.113883.2.9.2.94.1.1.1",
                                displayable = true,
                                extension = "toSCANAGW",
                                root = "3240289457"
                            }
                        },
                    softwareName = new SC { code = "toSCANA Gateway", codeSystemVersion = "20.2", codeSystemName = "Versione SAN", displayName = "PRODUCT 16.20." + k1dnGsDOn + ".0" }
                }
            };

            // The manager shares the parsed document's name table. Only the hl7 prefix is used by
            // the queries below, and it maps to the HL7 v3 namespace in which the input elements
            // must sit.
            nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("hl7", "urn:hl7-org:v3");
            nsmgr.AddNamespace("it", "http://ts-fp.isppc.it/v3");
            nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            nsmgr.AddNamespace("sdtc", "urn:hl7-org:sdtc");
            nsmgr.AddNamespace("ns5", "urn:placeholder:namespace");

            System.Xml.XPath.XPathNavigator xNav = xml.CreateNavigator();
            // The path starts at the document root, so the input's root element must be
            // hl7:RCMR_IN000002UV02. If nothing matches, xNav becomes null and the id lookup near
            // the end throws.
            xNav = xNav.SelectSingleNode("hl7:RCMR_IN000002UV02/hl7:controlActProcess/hl7:subject/hl7:clinicalDocument", nsmgr);

            // Skeleton of the control act with a single subject. Several members are set to empty
            // objects (statusCode, versionNumber, author time), and some id arrays have one slot
            // left null.
            retValue.controlActProcess = new RCMR_IN000002UV02MCAI_MT700201UV01ControlActProcess
            {
                classCode = ActClassControlAct.CACT,
                moodCode = x_ActMoodIntentEvent.EVN,
                subject = new RCMR_IN000002UV02MCAI_MT700201UV01Subject2[]
                    {
                        new RCMR_IN000002UV02MCAI_MT700201UV01Subject2
                        {
                            // effectiveTime reads DateTime.Now again without the .715 suffix, so
                            // near a second boundary it can differ from the header creationTime by
                            // one second.
                            typeCode = ActRelationshipHasSubject.SUBJ,
                            clinicalDocument = new RCMR_MT000002UV02ClinicalDocument
                            {
                                id = new II { root = "2.16.840.1.113883.2.9.2.5.8.21.7.715" },
                                code = new CE { code = "RCMR_IN000002UV02", codeSystem = "2.16.840.1.113883.2.9.4.2.3.99.707", codeSystemName = "TSR_PROFILES" },
                                text = new EDMOD { representation = BinaryDataEncodingMOD.XML },
                                statusCode = new CS(),
                                effectiveTime = new TS { value = DateTime.Now.ToString("yyyyMMddHHmmss") },
                                confidentialityCode = new CE { code = "N", codeSystemName = "Sanità_Confidenzialità" },
                                versionNumber = new INT(),
                                recordTarget = new RCMR_MT000002UV02RecordTarget[]
                                    {
                                        new RCMR_MT000002UV02RecordTarget
                                        {
                                            // The patient id array has length one but its element
                                            // stays null; no value from the input is copied here.
                                            typeCode = ParticipationRecordTarget.RCT,
                                            patient = new COCT_MT050000UV01Patient
                                            {
                                                classCode = RoleClassPatient.PAT,
                                                id = new II[1],
                                                statusCode = new CS(),
                                                Item = new COCT_MT030000UV04Person
                                                {
                                                    classCode = EntityClassPerson.PSN,
                                                    determinerCode = EntityDeterminerSpecific.INSTANCE
                                                }
                                            }
                                        }
                                    },

                                author = new RCMR_MT000002UV02Author[]
                                    {
                                        new RCMR_MT000002UV02Author
                                        {
                                            // The author and custodian ids follow the same
                                            // pattern, with a one-slot array whose element is not
                                            // filled.
                                            typeCode = ParticipationAuthorOriginator.AUT,
                                            time = new TS(),
                                            assignedAuthor = new RCMR_MT000002UV02AssignedAuthor
                                            {
                                                classCode = RoleClassAssignedEntity.ASSIGNED,
                                                id = new II[1]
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
                                            id = new II[1]
                                        }
                                    }
                                }
                            }
                        }
                    }
            };

            // Reads the root attribute of the hl7:id child of the located clinicalDocument. If
            // that attribute is absent, SelectSingleNode returns null and reading Value throws, so
            // the caller gets an exception rather than an empty UID.
            pPrescriptionTechnicalUID = xNav.SelectSingleNode("hl7:id/@root", nsmgr).Value;
            // The element is created by the parsed document, named xmlbody with prefix text in the
            // given namespace. It is not appended to that document; it only serves as the
            // container for the body.
            retValue.controlActProcess.subject[0].clinicalDocument.text.xmlbody = xml.CreateElement("text", "xmlbody", "http://www.xmlbusiness.com");
            // InnerXml of the navigator gives the children of clinicalDocument, not the element
            // itself. The body therefore holds the input document's content, wrapped in the new
            // xmlbody element.
            retValue.controlActProcess.subject[0].clinicalDocument.text.xmlbody.InnerXml = xNav.InnerXml;

            return retValue;
        }
    }
}
