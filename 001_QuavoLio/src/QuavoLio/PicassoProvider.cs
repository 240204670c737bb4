/*
 * Implements ISms over a generated SOAP client. Init copies five prescription fields; it reads
 * neither regionCode nor credentials, and any missing key throws. SendSMS sends the practitioner,
 * the patient, the prescription and the current time in one call, passing the SMS text as the NRE.
 * SetProxy is empty, so the client uses its own configured settings.
 */
using QuavoLio.PicassoProxyService;
using System;
using System.Collections.Generic;
using System.Net;

namespace QuavoLio
{
    class PicassoProvider : ISms
    {

        private string PatientFiscalCode;
        private string PractitioneFiscalCode;
        private string PrescriptionDate;
        private string PrescriptionDescription;
        private string PrescriptionXml;

        public void Init(Dictionary<string, string> parameters)
        {
            PatientFiscalCode = parameters["patientFiscalCode"];
            PractitioneFiscalCode = parameters["practitionerFiscalCode"];
            PrescriptionDate = parameters["prescriptionDate"];
            PrescriptionDescription = parameters["prescriptionDescription"];
            PrescriptionXml = parameters["prescriptionXml"];
           
        }

        public string SendSMS(string phone, string text)
        {
            string uid = string.Empty;
            string sentDate = string.Empty;
            // The client is created with its default configuration, so the endpoint and binding
            // come from the application's configuration.
            SendMessagesPICPortTypeClient proxy = new SendMessagesPICPortTypeClient();
               // The call's sentDate output is discarded; the uid is returned as the status.
               proxy.sendMessagesPIC(
                   new Practitioner() { id = PractitioneFiscalCode },
                   new Patient() { id = PatientFiscalCode },
                   new Prescription() { date = PrescriptionDate, NRE = text, description = PrescriptionDescription, contentB64 = PrescriptionXml },
                   DateTime.Now,
                   out uid,
                   out sentDate
                );
            // The uid starts empty, but the out parameter overwrites it with the service's value.
            return uid;
        }

        public void SetProxy(WebProxy proxy)
        {
        }
    }
}
