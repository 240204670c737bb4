using CyriVan.RiceviPipWebReference;
using System;

namespace CyriVan.RiceviOperazioni
{
    internal class RiceviPipClient : RiceviPipService
    {
        public string UserName;
        public string Password;

        protected override System.Net.WebRequest GetWebRequest(Uri uri)
        {
            // The cast assumes an HTTP or HTTPS URL; any other scheme throws InvalidCastException.
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)base.GetWebRequest(uri);

            // Basic credentials are "user:password" in UTF-8, then Base64. A null UserName or
            // Password concatenates as empty.
            byte[] credentials = System.Text.Encoding.UTF8.GetBytes(this.UserName + ":" + this.Password);
            request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(credentials));

            return request;

        }


    }
}
