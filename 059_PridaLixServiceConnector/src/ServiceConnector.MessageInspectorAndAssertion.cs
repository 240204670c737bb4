/*
 * Records the text of each outgoing WCF client request and each incoming reply in static fields of
 * MessageInspector, and builds assertion attributes that carry a timestamp, a random nonce and a
 * hashed digest. MyEndpointBehavior, once added to a client endpoint, registers
 * MyclientMessageInspector so that every call on that endpoint passes through it. Each new message
 * overwrites the previously stored text, so only the latest request and reply are kept. The
 * parameterised AssertionAttributes constructor derives the timestamp and nonce first, then
 * computes the digest and the organization name from fields already set.
 */
using System;
using System.Text;

using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Security.Cryptography;

namespace PridaLix.ServiceConnector
{
    public partial class ServiceConnector
    {
    }

    internal class MyclientMessageInspector : IClientMessageInspector
    {
        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Overwrites the stored reply text on every call, so concurrent calls through any
            // inspector share and replace the same value.
            MessageInspector.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            MessageInspector.xmlRequest = request.ToString();
            // No correlation state is needed, so AfterReceiveReply receives null.
            return null;
        }
        #endregion
    }
    internal class MyEndpointBehavior : IEndpointBehavior
    {
        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint serviceEndpoint, ClientRuntime behavior)
        {
            // Runs when the client runtime is built, which attaches one inspector instance to this
            // endpoint.
            behavior.MessageInspectors.Add(new MyclientMessageInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint serviceEndpoint)
        {
        }
        #endregion
    }

    public class AssertionAttributes
    {
        public const String AppName = "Sylenor";
        public const String AppVendor = "Example Vendor S.R.L.";
        public const String AppVersion = "13.39";
        public const String EnvirnmentLocality = "Studio Medico";

        public String Created;
        public String Nonce;
        public String AppDigest;

        public String OperatorId;
        public String Role;
        public String OrganizationId;
        public String OrganizationName;
        public String PurposeOfUse;

        public String PatientId;

        public String ResourceAction;
        public String TypeOfCare;
        public String ResourceType;
        public bool? ConfidentialityCode;
        public bool? Consent;

        public String Permission;

        /// <summary>
        /// Sets only Created and Nonce, so AppDigest and every other field stay null until assigned
        /// by the caller.
        /// </summary>
        public AssertionAttributes()
        {
            var dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            dt = dt.AddHours(1);
            // The UTC time is shifted by one hour and a literal "+01" suffix is appended, so a UTC
            // time of 10:30:00 becomes "…T11:30:00+01".
            Created = dt.ToString("yyyy-MM-ddTHH:mm:ss+01");
            // A GUID without dashes is 32 hex characters, and the first 20 are kept.
            Nonce = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
        }
        public AssertionAttributes(string operatorId, string role, string organizationId, string patientId, enResourceAction resourceAction, string purposeOfUse, string typeOfCare, string resourceType, bool? oscuramentoFse, bool? consensoAlimentazione)
        {
            var dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            dt = dt.AddHours(1);
            Created = dt.ToString("yyyy-MM-ddTHH:mm:ss+01");
            Nonce = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
            // Must follow the Nonce and Created assignments, because the digest hashes both of
            // them.
            AppDigest = GenerateDigest();
            OperatorId = operatorId;
            Role = role;
            OrganizationId = organizationId;
            // Must follow the OrganizationId assignment, because the lookup switches on that
            // field.
            OrganizationName = GetOrganizationName();
            PatientId = patientId;
            ResourceAction = GetResourceAction(resourceAction);
            PurposeOfUse = purposeOfUse;
            TypeOfCare = typeOfCare;
            ResourceType = resourceType;
            ConfidentialityCode = oscuramentoFse;
            Consent = consensoAlimentazione;
        }
        /// <summary>
        /// Maps the four enum values to the letters C, R, U and D, and any other value to an empty
        /// string.
        /// </summary>
        private static string GetResourceAction(enResourceAction resourceAction)
        {
            switch (resourceAction)
            {
                case enResourceAction.Inserimento:
                    return "C";
                case enResourceAction.Lettura:
                    return "R";
                case enResourceAction.Aggiornamento:
                    return "U";
                case enResourceAction.Annullo:
                    return "D";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of Nonce, Created and a fixed string with SHA-1, and returns the
        /// 20-byte hash as a 28-character Base64 string.
        /// </summary>
        private String GenerateDigest()
        {
            String concat = String.Format("{0}{1}{2}", Nonce, Created, "APP_SECRET_PLACEHOLDER");
            using (var sha1 = new SHA1Managed())
            {
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(concat)));
            }
        }
        /// <summary>
        /// Only six fixed ids have a name, and any other id, including null, yields an empty
        /// string.
        /// </summary>
        private string GetOrganizationName()
        {
            switch (OrganizationId)
            {
                case "160106": return "ASL BR";
                case "160112": return "ASL TA";
                case "160113": return "ASL BT";
                case "160114": return "ASL BA";
                case "160115": return "ASL FG";
                case "160116": return "ASL LE";
                default: return "";
            }

        }
    }
}
