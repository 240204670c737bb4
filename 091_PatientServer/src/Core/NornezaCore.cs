/*
 * Reads the Norneza patient endpoint from the "030.patients" app setting and fetches patient lists
 * over SOAP through the inherited SOAPManager. It picks the request helper according to whether
 * lastDigits is supplied.
 */
using CommonUtils.Utils.SOAP;
using log4net;
using PatientServer.Core.Utils.SOAP;
using PatientServer.Entities;
using RemoteServicesCommons.Exceptions.ErrorMappers;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Responses.Anag;
using System.Collections.Generic;
using System.Configuration;

namespace PatientServer.Core
{
    public partial class NornezaCore : AbstractCore
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(NornezaCore));

        internal override string GetPatientUrl()
        {
            return ConfigurationManager.AppSettings["030.patients"];
        }

        internal override CorePatientResponseData GetAllPatients(string url, Practitioner practitioner, List<string> ids, List<string> dbIds, bool fullDetails, int? elementsPerPage, int? pageNumber, bool getNew, bool getCurrent, bool getRevoked, string accessToken, string lastDigits, RemoteServicesCommons.Models.Patient patient)
        {
            ICCEIdentificaCittadinoSISSXmlSOAPHelper helper = null;

            // A null lastDigits selects the plain identification helper; any other value, even an
            // empty one, selects the substitute variant, which also receives those digits. Both
            // helpers get the same ids, patient and new/current/revoked flags.
            if (lastDigits == null)
            {
                helper = new ICCEIdentificaCittadinoSISSXmlSOAPHelper(ids, patient, getNew, getCurrent, getRevoked);                
            }
            else
            {
                helper = new ICCEIdentificaCittadinoSostitutoSISSXmlSOAPHelper(ids, lastDigits, patient, getNew, getCurrent, getRevoked);
            }
            
            // The SOAP operation name comes from whichever helper was chosen, and accessToken is
            // forwarded with the call.
            return soapManager.CallSOAPWebService<CorePatientResponseData>(url, helper.GetMethodName(), helper, accessToken);
        }
    }
}
