/*
 * Sets the process-wide default web proxy from saved settings, clearing it first so that a
 * disabled or blank server leaves no default proxy at all.
 */
using Beans;
using System.Net;

namespace LACN
{
  public class ProxyUtils
  {
    public static void SetCredentials(Credenziali cred)
    {
      WebRequest.DefaultWebProxy = null;
      if (!cred.ProxyEnabled || string.IsNullOrEmpty(cred.ProxyServer) || string.IsNullOrWhiteSpace(cred.ProxyServer))
        return;
      WebProxy proxyObject = new WebProxy(cred.ProxyServer, true);
      // Without a proxy username, the current user's default credentials are used instead.
      if (!string.IsNullOrEmpty(cred.ProxyUsername))
        proxyObject.Credentials = new NetworkCredential(cred.ProxyUsername, cred.ProxyPassword);
      else
        proxyObject.UseDefaultCredentials = true;
      WebRequest.DefaultWebProxy = proxyObject;
    }
  }
}
