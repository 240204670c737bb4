/*
 * Supplies the shared plumbing for clients of the authenticated web service: subclasses store an
 * endpoint URL and an optional proxy, then call GetAuthenticatedClient for each request. That
 * method builds a new client aimed at the stored URL and attaches the caller's credentials with
 * preauthentication, plus the proxy if one is set. An empty username or password is rejected with
 * a DocumentalException.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using log4net;
using Elvetia.Log;
using CommonLib;
using System.Net;
using CommonLib.Exceptions;

namespace SharpDocumentalAuthClientLib
{
    public abstract class  BaseService
    {
        protected string _Configuration;
        protected WebProxy _proxy;

        /// <summary>
        /// Static, so one logger is shared by every instance of every derived type; it starts null
        /// and nothing in this class assigns it.
        /// </summary>
        protected static ILog Logger;

      
        public BaseService()
        {
        }

        public BaseService(string configuration)
        {
            this._Configuration = configuration;
        }

        /// <summary>
        /// A fresh client is built on each call, so credentials and proxy settings never carry over
        /// from one request to the next.
        /// </summary>
        private ReferenceToAuthenticatedService.AuthenticatedWebService getClientInstance()
        {
            return new ReferenceToAuthenticatedService.AuthenticatedWebService
            {
                Url = _Configuration
            };
        }

        protected ReferenceToAuthenticatedService.AuthenticatedWebService GetAuthenticatedClient(string username, string password)
        {
            ReferenceToAuthenticatedService.AuthenticatedWebService auth_ws = null;
            try
            {
                auth_ws = getClientInstance();
                if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(password))
                {

                    auth_ws.Credentials = new NetworkCredential(username, password);
                    auth_ws.PreAuthenticate = true;
                    if (_proxy != null)
                    {
                        auth_ws.Proxy = _proxy;

                    }
                }
                else throw new DocumentalException("Invalid User or Pass provided. username/paswor cannot be null or empty.", ErrorCodes.WEBSERVICE_INVALID_CERT);
            }
            catch (SoapException exc)
            {
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(exc);

            }
            return auth_ws;
        }

    }

    
}
