/*
 * Sends a prescription through the PICASSO service client in place of an SMS. Init copies five
 * settings from the dictionary into fields. SendSMS packs those fields into one sendMessagesPIC
 * call, passing the message text as the NRE value. Init must run before SendSMS; otherwise the
 * fields are still null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using QuavoLio.PicassoProxyService;
using W396eDqCfbGvyLidHa1;

namespace PicassoSms
{
    internal class PicassoSmsSender : QuavoLio.ISms
    {
        private string patientID;
        private string PRCodiceNazionale;
        private string prescriptionDate;
        private string description;
        private string encodedFile;

        public void Init(Dictionary<string, string> c)
        {
            // The dictionary indexer throws KeyNotFoundException when a key is missing, so Init
            // fails instead of leaving a field null.
            patientID = c[StringLookup.GetString(762772664 ^ 762772990)];
            PRCodiceNazionale = c[StringLookup.GetString(-83667361 ^ -83667149)];
            prescriptionDate = c[StringLookup.GetString(-373336808 ^ -373336956)];
            description = c[StringLookup.GetString(-388927149 ^ -388927341)];
            encodedFile = c[StringLookup.GetString(-808841818 << 5 ^ -113134286)];
        }

        public string SendSMS(string phone, string text)
        {
            string reference = string.Empty;
            string userError = string.Empty;

            SendMessagesPICPortTypeClient l_service = new SendMessagesPICPortTypeClient();
            l_service.sendMessagesPIC(
                new Practitioner() { id = PRCodiceNazionale },
                new Patient() { id = patientID },
                new Prescription()
                {
                    date = prescriptionDate,
                    NRE = text,
                    description = description,
                    contentB64 = encodedFile
                },
                DateTime.Now, out reference, out userError);

            // Only the reference is returned; userError from the call is not passed back.
            return reference;
        }

        public void SetProxy(WebProxy c)
        {

        }
    }
}
