/*
 * Extends the generated SOAP client so each outgoing request carries a header built from Username
 * and Password, which must be set before calling the service.
 */
using System;
using System.Net;
using System.Text;
using CyriVan.RiceviPipWebReference;
namespace CyriVan.Client
{
    internal class AuthenticatedRiceviPipService : RiceviPipService
    {
        public string Username;
        public string Password;
        protected override WebRequest GetWebRequest(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);
            // The two fields are joined around a fixed separator as UTF-8; a null field joins as
            // empty.
            byte[] credentials = Encoding.UTF8.GetBytes(Username + KbunWTFBIKxAmA2uFSv.lQajhhFsitL8tnpX7Ba.zHXFYJFsji(-1376341166 ^ -1376326820) + Password);
            // The header value is a fixed prefix plus the Base64 of those bytes.
            request.Headers.Add(KbunWTFBIKxAmA2uFSv.lQajhhFsitL8tnpX7Ba.zHXFYJFsji(-1376341166 ^ -1376339462), KbunWTFBIKxAmA2uFSv.lQajhhFsitL8tnpX7Ba.zHXFYJFsji(-1697160161 ^ 1146993007 ^ -561347228) + Convert.ToBase64String(credentials));
            return request;
        }
        public AuthenticatedRiceviPipService()
        {
            tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
        }
    }
}
