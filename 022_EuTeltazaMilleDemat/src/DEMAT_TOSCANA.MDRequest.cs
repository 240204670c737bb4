/*
 * Builds one RCMR_IN000023UV02 message as an object graph of the ePrescriptionService proxy types.
 * The message carries a prescription identifier, a patient identifier taken from idErogante and a
 * doctor identifier taken from cfMedico. Most fields hold constant codes; only the passed-in ids,
 * the current local time and the test flag vary. The whole message is created in one initializer,
 * then a branch on whether idPrescrizione contains "tempId_" sets the parent document id, and the
 * object is returned without being sent.
 */
using Eu.Teltaza.MilleDemat.ePrescriptionService;
using System;
using System.Linq;
using System.Web;

namespace Eu.Teltaza.MilleDemat
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Returns a new request on each call and keeps no state of its own, reading only the
        /// inherited member YMN6EAQB4. idPrescrizione must not be null, because Contains is called
        /// on it in the initializer and in the branch below and would throw NullReferenceException.
        /// idErogante and cfMedico are copied into ids without any check.
        /// </summary>
        RCMR_IN000023UV02 generateMDRequest(String idPrescrizione, String idErogante, String cfMedico, Boolean test)
        {

            // creationTime is DateTime.Now in local time as 14 digits (year down to second)
            // followed by a literal "1", so it is 15 characters long. effectiveTime below reads
            // the clock again and can land in a later second.
            RCMR_IN000023UV02 request = new RCMR_IN000023UV02()
            {
                id = new II() { root = "1", extension = "1", assigningAuthorityName = "1", displayable = true },
                creationTime = new TS { value = DateTime.Now.ToString("yyyyMMddHHmmss") + "1" },
                interactionId = new II() { root = "2.16.840.1.113883.1.6", extension = "PORX_IN050021IT" },
                processingCode = new CS() { code = "P" },
                processingModeCode = new CS() { code = "T" },
                acceptAckCode = new CS() { code = "AL" },
                //identificazione del destinatario
                receiver = new MCCI_MT000100UV01Receiver[]
                {
                new MCCI_MT000100UV01Receiver()
                {
                    // Receiver and sender use the same device id root, extension and authority
                    // name; only the sender device also carries softwareName.
                    typeCode = CommunicationFunctionType.RCV,
                    device = new MCCI_MT000100UV01Device()
                    {
                        classCode = EntityClassDevice.DEV,
                        determinerCode = EntityDeterminerSpecific.INSTANCE,
                        id = new II[]
                        {
                            new II()
                            {
                                root ="2.16.840.1.113883.2.9.2.120",
                                extension = "1",
                                assigningAuthorityName = "2.16.840.1.113883.2.9.2.120.2.1",
                                displayable = true,
                            }
                        }
                    }
                }
                },
                sender = new MCCI_MT000100UV01Sender()
                {
                    typeCode = Eu.Teltaza.MilleDemat.ePrescriptionService.CommunicationFunctionType.SND,
                    device = new MCCI_MT000100UV01Device()
                    {
                        classCode = ePrescriptionService.EntityClassDevice.DEV,
                        determinerCode = ePrescriptionService.EntityDeterminerSpecific.INSTANCE,
                        id = new II[] {
                                new II()
                                {
                                    // softwareName.displayName is the inherited value YMN6EAQB4
                                    // placed between two literal "1" characters.
                                    root = "2.16.840.1.113883.2.9.2.120",
                                    extension = "1",
                                    assigningAuthorityName = "2.16.840.1.113883.2.9.2.120.2.1",
                                    displayable = true
                                } },
                        softwareName = new SC() { code = "1", codeSystemVersion = "1", codeSystemName = "1", displayName = "1" + YMN6EAQB4 + "1" }
                    }
                },
                controlActProcess = new RCMR_IN000023UV02MCAI_MT700201UV01ControlActProcess()
                {
                    classCode = ePrescriptionService.ActClassControlAct.CACT,
                    moodCode = ePrescriptionService.x_ActMoodIntentEvent.EVN,
                    subject = new RCMR_IN000023UV02MCAI_MT700201UV01Subject2[]
                    {
                        new RCMR_IN000023UV02MCAI_MT700201UV01Subject2()
                        {
                            // The clinical document's id extension is idPrescrizione itself only
                            // for temporary ids. For example, "tempId_42" is sent here unchanged,
                            // while "RX99" is replaced by "1" here and travels instead in the
                            // parent document id set after construction. The check is an ordinal,
                            // case-sensitive search anywhere in the string, so "xtempId_5" counts
                            // as temporary but "TEMPID_5" does not.
                            typeCode = ePrescriptionService.ActRelationshipHasSubject.SUBJ,
                            clinicalDocument = new RCMR_MT000001UV02ClinicalDocument()
                            {
                              id = new II() { root = "1.3.88.88", extension = idPrescrizione.Contains("tempId_")? idPrescrizione: "1" },
                              code = new CE(){code="1", codeSystem = "1", codeSystemName = "1"},
                              text = new ED() { representation = BinaryDataEncoding.TXT},
                              statusCode = new CS(){code="1"},
                              effectiveTime = new TS(){value = DateTime.Now.ToString("yyyyMMddHHmmss")},
                              confidentialityCode = new CE(){ code = "N", codeSystemName = "1"},
                              versionNumber =  new INT(){},

                              recordTarget = new RCMR_MT000001UV02RecordTarget[]
                              {
                                  new RCMR_MT000001UV02RecordTarget()
                                  {
                                      // The patient holds exactly one id, built from idErogante,
                                      // and its Person item carries only class and determiner
                                      // codes, with no name or other data.
                                      typeCode = ParticipationRecordTarget.RCT,
                                      patient = new COCT_MT050000UV01Patient()
                                      {
                                          classCode = RoleClassPatient.PAT,
                                          id = new II[]
                                          {
                                              new II()
                                              {
                                                  extension = idErogante,
                                                  root = "1",
                                                  assigningAuthorityName = "1"
                                              }
                                          },
                                          statusCode = new CS(),
                                          Item = new COCT_MT030000UV04Person()
                                          {
                                                classCode = EntityClassPerson.PSN,
                                                determinerCode = EntityDeterminerSpecific.INSTANCE

                                          }
                                      }
                                  }
                              },
                              author = new RCMR_MT000001UV02Author[]
                              {
                                  new RCMR_MT000001UV02Author()
                                  {
                                      // The author time is an empty TS, and the doctor is
                                      // identified only through cfMedico as the extension of one
                                      // id whose root and authority name are fixed.
                                      typeCode = ParticipationAuthorOriginator.AUT,
                                      time = new TS(),
                                      assignedAuthor = new RCMR_MT000001UV02AssignedAuthor()
                                      {
                                          id = new II[]
                                          {
                                              new II(){root = "2.16.840.1.113883.2.9.2.60.4.5", assigningAuthorityName = "MINISTERO DELLA SALUTE" , extension = cfMedico}
                                          }
                                      }
                                  }
                              },
                              custodian = new RCMR_MT000001UV02Custodian()
                              {
                                  typeCode = Eu.Teltaza.MilleDemat.ePrescriptionService.ParticipationCustodian.CST,
                                  assignedCustodian = new RCMR_MT000001UV02AssignedCustodian()
                                  {
                                      classCode = RoleClassAssignedEntity.ASSIGNED,
                                      representedOrganization = new COCT_MT150000UV02Organization()
                                      {
                                           classCode = EntityClassOrganization.ORG,
                                           determinerCode = EntityDeterminerSpecific.INSTANCE,
                                           id = new II[1]
                                      }
                                  }
                              },
                              relatedDocument = new RCMR_MT000001UV02RelatedDocument[]
                              {
                                  new RCMR_MT000001UV02RelatedDocument()
                                  {
                                      // The document is linked to its parent through the RPLC
                                      // relationship, and the parent's id is left unset here
                                      // because its value depends on the tempId_ check below. The
                                      // custodian organization above gets an id array of length
                                      // one whose only entry is null.
                                      typeCode = x_ActRelationshipDocument.RPLC,
                                      parentDocument = new RCMR_MT000001UV02ParentDocument()
                                      {
                                          moodCode = ActMoodEventOccurrence.EVN,
                                          classCode = ActClassClinicalDocument.DOCCLIN
                                      }
                                  }
                              }
                            }
                        }
                    }
                }
            };


            // This is the same test as in the document id above, so exactly one of the two places
            // receives idPrescrizione. The [0] indexes below rely on subject and relatedDocument
            // each holding the single element created in the initializer; removing or reordering
            // those elements breaks these paths.
            if (!idPrescrizione.Contains("tempId_"))
            {
                request.controlActProcess.subject[0].clinicalDocument.relatedDocument[0].parentDocument.id = new II[]
                {
                    new II()
                    {
                        root = (test ?"1.3.88.88" : "2.16.840.1.113883.3.5202" ),
                        extension = idPrescrizione
                    }
                };
            }
            else
            {
                // With a temporary id, the parent reference gets only constant values and
                // idPrescrizione is not sent in it. The test flag swaps both root and extension
                // here, whereas in the final-id branch it changes only the root.
                request.controlActProcess.subject[0].clinicalDocument.relatedDocument[0].parentDocument.id = new II[]
                {
                    new II()
                    {
                        root = test ? "1.3.88.88" : "2.16.840.1.113883.3.5202",
                        extension = test ? "1" : "1.3.88.88"
                    }
                };
            }


            // The request is returned as built, and test changes nothing outside the parent
            // document id; processingCode and processingModeCode stay the same constants in both
            // modes.
            return request;
        }
    }

}
