/*
 * Declares, with no behaviour of its own, the operations a client implementation must provide.
 * Most come as overload pairs that differ only by a leading string token, so callers either pass a
 * token on each call or use the tokenless form, which leaves any token handling to the
 * implementing class. A few members take user and pwd strings instead, and results come back as
 * DTOs or lists of them.
 */
using MyHealthBook.Web.Api.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MyHealthBook.Client
{
    public interface IHealthBookClient
    {
        /// <summary>
        /// Both methods return a plain string; the interface fixes no format for it, so anything
        /// that depends on its content relies on the implementation.
        /// </summary>
        string Authorize(string authenticationToken, string codiceFiscaleMedico);
        string JwtLogin(string username, string password, string ruolo);

        List<PendingRequestSummaryDto> CheckPendingRequests();

        List<PendingRequestSummaryDto> CheckPendingRequests(string token);

        void DeleteNotification(int id);

        void DeleteNotification(string token, int id);

        /// <summary>
        /// Unlike most neighbouring members, this one has no token overload.
        /// </summary>
        List<ConsensoDto> GetConsensiAttivi(string tipo);
        List<ConsensoRegistratoDto> GetConsent(string cf, string user, string pwd);

        DoctorDto2 GetDoctor();

        DoctorDto2 GetDoctor(string token);

        DoctorDto GetDoctorByCf(string codicefiscale, string user, string pwd);

        MisuraDto GetMeasures(string cfPaziente, bool sincronizzazione, bool nonAccettate);

        MisuraDto GetMeasures(string token, string cfPaziente, bool sincronizzazione, bool nonAccettate);

        /// <summary>
        /// The nullable flag admits three inputs (true, false and null), so every implementation
        /// must define what null means.
        /// </summary>
        List<NotificationDto2> GetNotifications(bool? activeOnly);

        List<NotificationDto2> GetNotifications(string token, bool? activeOnly);

        List<PatientDto4> GetPatientList();

        List<PatientDto4> GetPatientList(string token);

        PatientDto4 GetPatient(string cfPaziente);

        PatientDto4 GetPatient(string token, string cfPaziente);

        /// <summary>
        /// Only a token form exists here, and it returns the same PatientDto4 list type as
        /// GetPatientList.
        /// </summary>
        List<PatientDto4> GetPersonList(string token);

        PendingRequestsDto GetPendingRequests(string cfPaziente);

        PendingRequestsDto GetPendingRequests(string token, string cfPaziente);

        /// <summary>
        /// Only the day count may be omitted, since giorni is nullable while tipo is not.
        /// </summary>
        PendingRequestsDto GetRequests(string cfPaziente, int tipo, int? giorni);

        PendingRequestsDto GetRequests(string token, string cfPaziente, int tipo, int? giorni);

        void SetConsent(string cf, List<ConsensoRegistratoDetailDto> consent, string user, string pwd);

        void SetDoctor(Web.Api.Dto.DoctorDto2 doctor, string user, string pwd);

        void SetDocument(DocumentDto document);

        void SetDocument(string token, DocumentDto document);

        void SetMeasureAcceptance(MeasureAcceptanceDto measure);

        void SetMeasureAcceptance(string token, MeasureAcceptanceDto measure);

        void SetNotification(NotificationDto2 notification);

        void SetNotification(string token, NotificationDto2 notification);

        /// <summary>
        /// This is the only user/pwd member that returns a value, an OrganizationDto.
        /// </summary>
        OrganizationDto SetOrganization(OrganizationDto organization, string user, string pwd);

        void SetPatient(PatientDto3 patient);

        void SetPatient(string token, PatientDto3 patient);

        /// <summary>
        /// These two add an aggiornaValori flag to the SetPatient pair, which gives four SetPatient
        /// overloads in all.
        /// </summary>
        void SetPatient(PatientDto3 patient, bool aggiornaValori);

        void SetPatient(string token, PatientDto3 patient, bool aggiornaValori);

        void SetPerson(string token, PatientDto person);

        void SetPersonLight(string token, PatientDto person);

        void SetPatientResponse(ResponseDto response);

        void SetPatientResponse(string token, ResponseDto response);

        void UsernamePasswordForgot(UserPwdForgotDto data, string user, string pwd);

        void UpdatePassword(UsernamePasswordDto data, string user, string pwd);

        void ZapPatient(string cfPaziente);

        void ZapPatient(string token, string cfPaziente);

        void DeactivatePatient(string cfPaziente);

        void DeactivatePatient(string token, string cfPaziente);

        void ActivatePatient(string cfPaziente);

        void ActivatePatient(string token, string cfPaziente);
    }
}
