/*
 * Signs a user in to the X1V1 security service for a fixed region and project. The constructors
 * call the base gateway, then set the region and project fields to fixed values.
 * CallSecurityTokenClient reads those fields to get a SAML cohesion token and to pick the security
 * endpoint. It then gives the decoded token to a new XDSb manager and asks that endpoint for an
 * attribute-authority token.
 */
using Eu.Teltaza.X1V1Gateway;
using log4net;
using Calsavio.FSE.DLL_Deposit;
using Millewin.FSE.Contract;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net;
using System.Text;
using System.Web;
using X1V1Gateway;
using X1V1Gateway.Model.Attributes;
using X1V1Gateway.Model.Engine;
using X1V1Gateway.Model.Engine.Results;
using X1V1Gateway.Proxy;
using X1V1Gateway.Proxy.Interface;

namespace Calsavio.FSE
{
    public class CustomX1V1Gateway : X1V1ConnectionGateway
    {
        private static readonly ILog Log = log4net.LogManager.GetLogger(typeof(CustomX1V1Gateway));

        /// <summary>
        /// The arguments go only to the base constructor; the fields set afterwards are the ones
        /// CallSecurityTokenClient reads.
        /// </summary>
        public CustomX1V1Gateway(string projectId, string regionCode)
            : base(projectId, regionCode)
        {
            _regionCode = "Calsavio";
            _projectId = "FedCohesionTest";
        }

        public CustomX1V1Gateway()
            : base()
        {
            _regionCode = "Calsavio";
            _projectId = "FedCohesionTest";
        }

        public override void CallSecurityTokenClient(string username, string password, SAMLVersion securitySAMLVersion)
        {
            string selectedRole = "";
            // Returns the cohesion token as Base64 text, which is decoded further down.
            string cohesionToken = Security.GetFedCohesionToken(username, password, selectedRole, _projectId, _regionCode, CohesionType.SAML);
            Security.GetAttributeAssertion(cohesionToken, username, _projectId, _regionCode);

            #region setto endpoint di sicurezza

            string x1v1SecurityEndpointRaw = string.Empty;

            // The default endpoint is the project and region base address with the
            // SecurityEngine.svc path added.
            x1v1SecurityEndpointRaw = X1V1GatewayUtils.GetEndpointBaseForSecurity(_projectId, _regionCode) + "/SecurityEngine.svc";

            //override endpoint
            string endpointSecurityKey = "X1Security";
            
            // A non-empty value under EndPoint/X1Security replaces the default; a null or empty
            // value keeps it.
            string endPointSecValueFromConfig = X1V1GatewayUtils.GetX1V1Resource<string>("EndPoint", endpointSecurityKey, _projectId, _regionCode);

            if (!string.IsNullOrEmpty(endPointSecValueFromConfig))
            {
                x1v1SecurityEndpointRaw = endPointSecValueFromConfig;
            }

            #endregion
            X1V1XDSbManager x1v1XdsbManager = new X1V1XDSbManager();

            //--- SAMLV1.1 ---//
            x1v1XdsbManager.SecurityEndpoint.Url = x1v1SecurityEndpointRaw;
            x1v1XdsbManager.SecurityEndpoint.Version = SoapVersion.Soap11;
            x1v1XdsbManager.SecurityEndpoint.SendTimeout = 60000;

            // FromBase64String throws FormatException if the token is not valid Base64; the bytes
            // are read as UTF-8 to get the token text.
            byte[] cohesionTokenFileBytes = System.Convert.FromBase64String(cohesionToken);
            string cohesionTokenFile = System.Text.Encoding.UTF8.GetString(cohesionTokenFileBytes);

            //--- SAMLV1.1 ---//
            x1v1XdsbManager.AuthenticationToken = new X1V1SecurityToken(cohesionTokenFile);
            x1v1XdsbManager.AuthenticationToken = new X1V1SecurityToken(cohesionTokenFile);

            //configurazione accesso
            string selectedRoleTassonomie = "";
            // Uses the endpoint and authentication token set above, so it must come after them.
            x1v1XdsbManager.AttributeAuthorityToken = x1v1XdsbManager.SecurityEndpoint.AttributeAuthorityQuery(username, selectedRoleTassonomie);

            return;
        }
    }
}
