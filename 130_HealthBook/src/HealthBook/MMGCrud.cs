/*
 * Gives the application one entry point for MyHealthBook operations: patient registration and
 * sync, doctor data, notifications, measures and organizations. Most methods get an
 * IHealthBookClient from mmgAuth.SetHealthBookClient(mmgAuth, 15000) and pass mmgAuth.JwtToken on
 * each call. The doctor, password and organization methods instead build a HealthBookClient
 * directly with account credentials and client id/secret strings. Patient sync is a chain:
 * setPatient converts the local patient, setPatientWithCheckLastSend asks GenericUtility whether
 * the data differs from the last send, and setPatientAndStoreData sends it and records what was
 * sent. The class has no instance state, and client exceptions mostly reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using System.Collections.Generic;
using Beans;
using Eu.Teltaza.MilleCommons.Utility;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Cryptography;
using DradeVia;
using HealthBook.Utility;
using MyHealthBook.Client;
using MyHealthBook.Web.Api.Dto;
using Utility;
using Indirizzo = MyHealthBook.Web.Api.Dto.Indirizzo;

namespace HealthBook
{
    public class MMGCrud
    {
        public enum StatoAutoRilevazioni
        {
            Tutte = 0,
            EffettuateDalPziente = 1,
            EffettuateDalMedico = 2
        }
        public enum StatoSincronizzazione
        {
            Tutte = 0,
            GiaImportate = 1,
            DaImportare = 2
        }
        public enum StatoNotifica
        {
            Tutte = 0,
            GiaLette = 1,
            DaLeggere = 2
        }
        /// <summary>
        /// Values are numeric codes that PermessoCustomCode turns into permission strings.
        /// </summary>
        public enum PermessiCustom
        {
            AllowCollabsToInvitePatients = 0x01
        }

        /// <summary>
        /// Static logger shared with the other HealthBook classes through the same
        /// "MilleHealthBook" name.
        /// </summary>
        private static ILog Logger = LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");

        /// <summary>
        /// Formats the enum's integer value, so AllowCollabsToInvitePatients (0x01) becomes
        /// "CUSTOM_1".
        /// </summary>
        public static string PermessoCustomCode(PermessiCustom permesso)
        {
            return String.Format("CUSTOM_{0}", (int)permesso);
        }

        /// <summary>
        /// Sends only name, fiscal code, birth date and sex. Email, permissions and addresses stay
        /// unset, unlike setPersonAndSendMail.
        /// </summary>
        public void setPerson(MMGAuthentication mmgAuth, PazientePerRegistrazione paziente)
        {
            PatientDto patientDto = new PatientDto();
            PazienteMW pazienteMW = paziente.Paziente;
            patientDto.Cognome = pazienteMW.Cognome;
            patientDto.Nome = pazienteMW.Nome;
            patientDto.CodiceFiscale = pazienteMW.CodiceFiscale;
            // The birth date is converted only when present, so a missing value leaves Datanascita
            // at its default.
            if (pazienteMW.DataNascita != null)
                patientDto.Datanascita = Convert.ToDateTime(pazienteMW.DataNascita);
            // Any value other than Sesso.M is sent as "F".
            patientDto.Sesso = pazienteMW.Sesso == Sesso.M ? "M" : "F";
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetPerson(mmgAuth.JwtToken, patientDto);
        }
        
        /// <summary>
        /// Builds a fuller PatientDto than setPerson, adding email, the given permissions and the
        /// residence address, and sends it through the same SetPerson call.
        /// </summary>
        public void setPersonAndSendMail(MMGAuthentication mmgAuth, PazientePerRegistrazione paziente, List<Permesso> permessi)
        {
            PatientDto patientDto = new PatientDto();
            PazienteMW pazienteMW = paziente.Paziente;
            patientDto.Cognome = pazienteMW.Cognome;
            patientDto.Nome = pazienteMW.Nome;
            patientDto.CodiceFiscale = pazienteMW.CodiceFiscale;
            if (pazienteMW.DataNascita != null)
                patientDto.Datanascita = Convert.ToDateTime(pazienteMW.DataNascita);
            patientDto.Sesso = pazienteMW.Sesso == Sesso.M ? "M" : "F";
            patientDto.EMail = pazienteMW.Email;
            patientDto.Permessi = permessi;

            patientDto.Indirizzi = new List<Indirizzo>();
            // Residenza must not be null because it is dereferenced directly; only Comune is
            // null-checked. The address is added, with type "R", only when the municipality name
            // is not empty.
            if (!string.IsNullOrEmpty(pazienteMW.Residenza.Comune?.Nome))
            {
                patientDto.Indirizzi.Add(new Indirizzo(pazienteMW.Residenza.Via, pazienteMW.Residenza.Numero,
                    pazienteMW.Residenza.Comune.Nome, pazienteMW.Residenza.Cap, pazienteMW.Residenza.Provincia, "R",
                    pazienteMW.Residenza.Comune.CodiceIstat));
            }
            
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetPerson(mmgAuth.JwtToken, patientDto);
        }

        /// <summary>
        /// Converts the registration patient to a PatientDto4 and sends it only if it changed. The
        /// DTO is returned whether or not it was sent. The doctor's and patient's IdMw.IdStr values
        /// identify the stored snapshot.
        /// </summary>
        public PatientDto4 setPatient(MMGAuthentication mmgAuth, PazientePerRegistrazione paziente, DBConnectionParams connectionParams, bool aggiornaValori = true)
        {
            var patientDto = GenericUtility.convertPatientToPridaDex(paziente);
            setPatientWithCheckLastSend(mmgAuth, patientDto, connectionParams, mmgAuth.MMGUser.IdMw.IdStr, paziente.Paziente.IdMw.IdStr, aggiornaValori);
            return patientDto;
        }

        public void SetPersonLight(MMGAuthentication mmgAuth, PatientDto paziente)
        {
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetPersonLight(mmgAuth.JwtToken, paziente);
        }

        public void setPatientToChangePermessi(MMGAuthentication mmgAuth, PatientDto4 pazienteDto)
        {
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetPatient(mmgAuth.JwtToken, pazienteDto);
        }

        public void setDocument(MMGAuthentication mmgAuth, DocumentDto documentDto)
        {
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetDocument(mmgAuth.JwtToken, documentDto);
        }

        /// <summary>
        /// esegue l'invio del paziente a MH solo se i dati sono cambiati rispetto all'ultimo invio
        /// </summary>
        /// <param name="mmgAuth"></param>
        /// <param name="aggiornaValori"></param>
        /// <param name="pazienteDto"></param>
        public void setPatientWithCheckLastSend(MMGAuthentication mmgAuth, PatientDto4 pazienteDto, DBConnectionParams connectionParams, string userId, string patientId, bool aggiornaValori = true)
        {
            // The aggiornaValori flag is passed to both the check and the later store, and it
            // appears in the logs as "F" (true) or "L" (false).
            bool isThisDataToBeSend = GenericUtility.isThisPatientDataToBeSend(pazienteDto, connectionParams, userId, patientId, aggiornaValori, Logger);

            if (isThisDataToBeSend)
            {
                Logger.Debug("setPatient: chiamo setPatient di tipo " + (aggiornaValori ? "F" : "L") + " per il paziente: " + pazienteDto.CodiceFiscale);
                setPatientAndStoreData(mmgAuth, pazienteDto, connectionParams, userId, patientId, aggiornaValori);
            }
            else
                Logger.Debug("setPatient: NON chiamo setPatient " + (aggiornaValori ? "F" : "L") +" dati non modificati per il paziente: " + pazienteDto.CodiceFiscale);
        }

        /// <summary>
        /// Usare questo metodo per inviare i dati del paziente a MH e contestualmente memorizzare i dati inviati su DB MMG
        /// </summary>
        /// <param name="mmgAuth"></param>
        /// <param name="pazienteDto"></param>
        /// <param name="connectionParams"></param>
        /// <param name="userId"></param>
        /// <param name="patientId"></param>
        /// <param name="aggiornaValori"></param>
        public void setPatientAndStoreData(MMGAuthentication mmgAuth, PatientDto4 pazienteDto, DBConnectionParams connectionParams, string userId, string patientId, bool aggiornaValori = true)
        {
            // The send comes first and is not caught, so if it throws nothing is stored and the
            // exception reaches the caller.
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetPatient(mmgAuth.JwtToken, pazienteDto, aggiornaValori);
            //memorizzazione dei dati inviati
            try
            {
                Logger.Debug("setPatient: salvo i dati inviati di tipo " + (aggiornaValori ? "F" : "L") + " per il paziente: " + pazienteDto.CodiceFiscale);
                // A storage failure is only logged: the data has reached the service, but the
                // stored snapshot is not updated.
                GenericUtility.StoreSendedPatientData(pazienteDto, connectionParams, userId, patientId, aggiornaValori);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns null when the client returns null or a patient with an empty fiscal code;
        /// otherwise the fiscal code is trimmed before returning.
        /// </summary>
        public PatientDto4 getPaziente(MMGAuthentication mmgAuth, string codiceFiscale)
        {
            var p = mmgAuth.SetHealthBookClient(mmgAuth, 15000).GetPatient(mmgAuth.JwtToken, codiceFiscale);
            if (p == null) return p;

            if (string.IsNullOrEmpty(p.CodiceFiscale)) return null;
            p.CodiceFiscale = p.CodiceFiscale.Trim();

            return p;
        }

        public void setDatiMedico(MMGAuthentication mmgAuth, DoctorDto doctorDto)
        {
            // Applies a 60-second minimum: a Timeout of 30000 becomes 60000, while 90000 is kept.
            int timeout = mmgAuth.Timeout < 60000 ? 60000 : mmgAuth.Timeout;
            // Authenticates with the account's username and password, not with the JWT used by the
            // other calls.
            HealthBookClient healthBookClient = new HealthBookClient(mmgAuth.Url, mmgAuth.UserAccount.UserName, mmgAuth.UserAccount.Password, timeout, mmgAuth.Proxy);
            // Converts the older DTO to DoctorDto2 so both overloads send the same type.
            DoctorDto2 doc2 = GenericUtility.DocToDto2(doctorDto);
            healthBookClient.SetDoctor(doc2, "CLIENT_ID_PLACEHOLDER", "CLIENT_SECRET_PLACEHOLDER");
        }

        public void setDatiMedico(MMGAuthentication mmgAuth, DoctorDto2 doctorDto)
        {
            int timeout = mmgAuth.Timeout < 60000 ? 60000 : mmgAuth.Timeout;
            HealthBookClient healthBookClient = new HealthBookClient(mmgAuth.Url, mmgAuth.UserAccount.UserName, mmgAuth.UserAccount.Password, timeout, mmgAuth.Proxy);
            // TipoUtente defaults to "T" when the caller left it null; a set value is kept.
            if (doctorDto.TipoUtente == null) doctorDto.TipoUtente = "T";
            healthBookClient.SetDoctor(doctorDto, "CLIENT_ID_PLACEHOLDER", "CLIENT_SECRET_PLACEHOLDER");
        }

        public void DeactivatePatient(MMGAuthentication mmgAuth, string cfPaziente)
        {
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).DeactivatePatient(mmgAuth.JwtToken, cfPaziente);
        }

        public void ActivatePatient(MMGAuthentication mmgAuth, string cfPaziente)
        {
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).ActivatePatient(mmgAuth.JwtToken, cfPaziente);
        }

        public void UpdatePassword(MMGAuthentication mmgAuth, UsernamePasswordDto credenzialiDto, string password)
        {

            try
            {
                // Uses mmgAuth.Timeout as it is, without the 60-second minimum that setDatiMedico
                // applies.
                HealthBookClient healthBookClient = new HealthBookClient(mmgAuth.Url, mmgAuth.UserAccount.UserName, mmgAuth.UserAccount.Password, mmgAuth.Timeout, mmgAuth.Proxy);
                healthBookClient.UpdatePassword(credenzialiDto, "CLIENT_ID_PLACEHOLDER", "CLIENT_SECRET_PLACEHOLDER");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UsernamePasswordForgot(MMGAuthentication mmgAuth, UserPwdForgotDto credenzialiDto)
        {

            try
            {
                // Built like UpdatePassword, with the account credentials and the unadjusted
                // timeout.
                HealthBookClient healthBookClient = new HealthBookClient(mmgAuth.Url, mmgAuth.UserAccount.UserName, mmgAuth.UserAccount.Password, mmgAuth.Timeout, mmgAuth.Proxy);
                healthBookClient.UsernamePasswordForgot(credenzialiDto, "CLIENT_ID_PLACEHOLDER", "CLIENT_SECRET_PLACEHOLDER");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the text and the validity window into a new notification; it sets no recipient.
        /// </summary>
        private NotificationDto2 retrieveInsertMessage(string messaggio, DateTime data_inizio, DateTime data_fine)
        {
            NotificationDto2 notificationDto2 = new NotificationDto2();
            notificationDto2.Message = messaggio;
            notificationDto2.StartDate = data_inizio;
            notificationDto2.EndDate = data_fine;
            return notificationDto2;
        }

        /// <summary>
        /// Sends a notification that carries only a message and a start and end date, with no
        /// fiscal code.
        /// </summary>
        public void InsertMessaggioATutti(MMGAuthentication mmgAuth, string messaggio, DateTime data_inizio, DateTime data_fine)
        {
            IHealthBookClient client = mmgAuth.SetHealthBookClient(mmgAuth, 15000);
            NotificationDto2 notificationDto = retrieveInsertMessage(messaggio, data_inizio, data_fine);
            client.SetNotification(mmgAuth.JwtToken, notificationDto);
        }

        /// <summary>
        /// Sends a notification to one patient, identified by the value placed in CodiceFiscale. It
        /// starts now and has no end date set.
        /// </summary>
        public void InsertMessaggioAPaziente(MMGAuthentication mmgAuth, string messaggio, string idPaziente, string filename, string doc)
        {
            IHealthBookClient client = mmgAuth.SetHealthBookClient(mmgAuth, 15000);

            NotificationDtoWithAttachment notificationDtoWithAttachment = new NotificationDtoWithAttachment();
            notificationDtoWithAttachment.Message = messaggio;
            notificationDtoWithAttachment.StartDate = DateTime.Now;
            notificationDtoWithAttachment.CodiceFiscale = idPaziente;

            // doc is attached only when a file name is given; with an empty filename the
            // attachment is dropped.
            if (!string.IsNullOrEmpty(filename))
            {
                notificationDtoWithAttachment.FileName = filename;
                notificationDtoWithAttachment.Attachment = doc;
            }
            
            client.SetNotification(mmgAuth.JwtToken, notificationDtoWithAttachment);
        }

        public void DeleteMessaggioATutti(MMGAuthentication mmgAuth, int idMessaggio)
        {
            // Removes a notification by its numeric id.
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).DeleteNotification(mmgAuth.JwtToken, idMessaggio);
        }

        /// <summary>
        /// Both getDoctor and getDoctorDto2 call the same client GetDoctor method and differ only
        /// in the declared return type.
        /// </summary>
        public DoctorDto getDoctor(MMGAuthentication mmgAuth)
        {
            try
            {
                return mmgAuth.SetHealthBookClient(mmgAuth, 15000).GetDoctor(mmgAuth.JwtToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DoctorDto2 getDoctorDto2(MMGAuthentication mmgAuth)
        {
            try
            {
                return mmgAuth.SetHealthBookClient(mmgAuth, 15000).GetDoctor(mmgAuth.JwtToken);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public OrganizationDto setOrganization(MMGAuthentication mmgAuth, string name)
        {
            try
            {
                OrganizationDto org = new OrganizationDto();
                org.Name = name;
                // Passes empty username and password, so this call authenticates only with the
                // client id and secret strings.
                HealthBookClient healthBookClient = new HealthBookClient(mmgAuth.Url, "", "", mmgAuth.Timeout, mmgAuth.Proxy);

                return healthBookClient.SetOrganization(org, "CLIENT_ID_PLACEHOLDER", "CLIENT_SECRET_PLACEHOLDER");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the two flags straight through to the client's GetMeasures.
        /// </summary>
        public MisuraDto GetMeasures(MMGAuthentication mmgAuth, string cfPaziente, Boolean sincronizzazione, Boolean nonAccettate)
        {
            try
            {
                return mmgAuth.SetHealthBookClient(mmgAuth, 15000).GetMeasures(mmgAuth.JwtToken, cfPaziente, sincronizzazione, nonAccettate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// activeonly is forwarded as given to the client's GetNotifications.
        /// </summary>
        public List<NotificationDto2> GetNotifications(MMGAuthentication mmgAuth, bool activeonly)
        {
            try
            {
                return mmgAuth.SetHealthBookClient(mmgAuth, 15000).GetNotifications(mmgAuth.JwtToken, activeonly);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void SetPatientResponse(MMGAuthentication mmgAuth, ResponseDto risposta)
        {
            // Forwards the patient response DTO with the current JWT; nothing is checked locally.
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetPatientResponse(mmgAuth.JwtToken, risposta);
        }

        public void SetMeasureAcceptance(MMGAuthentication mmgAuth, MeasureAcceptanceDto risposta)
        {
            // Forwards the measure acceptance DTO the same way and returns nothing.
            mmgAuth.SetHealthBookClient(mmgAuth, 15000).SetMeasureAcceptance(mmgAuth.JwtToken, risposta);
        }
    }
}
