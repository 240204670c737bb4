// Missing from the part: the Lazio MESIR (regional FSE) client the plug-in calls (LazioCom.LazioMesirCom), which no
// part declares and 088/107 (LazioCom) hold under no other name. Written from its one call: InviaDocumento posts the
// CDA XML with Basic credentials to the address "LazioMesirUrl" of LazioCom.dll.config (as 088/107 read theirs) and
// returns the service's answer.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace LazioCom
{
    public class LazioMesirCom
    {
        public string InviaDocumento(string documento, string username, string password)
        {
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LazioCom.dll.config") }, ConfigurationUserLevel.None);
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
                return client.UploadString(config.AppSettings.Settings["LazioMesirUrl"].Value, documento);
            }
        }
    }
}
