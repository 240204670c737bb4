/*
 * Finds the holders linked to a collaborator code, reads a user's type, and searches patients on a
 * remote cloud server. A patient search first checks that the request carries credential data. It
 * then builds the endpoint from the cloud properties plus a resource path chosen by credential
 * type, and fails if cloud is not enabled for the user. It posts the request as JSON with an
 * authentication header and reads the patient list from the response's compressed data. When the
 * server's error text marks the credential as invalid, the stored credential is cleared, along
 * with the request's copy, before the error is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SyncMLContract;
using MilleBridge;
using Beans;
using Utility;
using Eu.Teltaza.MilleCommons.Utility;
using System.Net;
using System.Windows.Forms;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Beans.Interface;
using Newtonsoft.Json;

namespace SyncCom.VelneVel
{
    public class NetSearch
    {
        private static log4net.ILog logger = log4net.LogManager.GetLogger("SincronizzazioneCollaboratori");
        /// <summary>
        /// Static, so every instance sends its HTTP posts through this one object.
        /// </summary>
        private static BReq breq = new BReq();

        /// <summary>
        /// Connection parameters passed to each adapter and storage object this class creates, and
        /// each call creates its own.
        /// </summary>
        private Utility.DBConnectionParams _mwPars;
        public NetSearch(Utility.DBConnectionParams par)
        {
            _mwPars = par;
        }

        #region Search
        public List<IUser> GetUtentiTitolariFromCollaboratore(string codiceCollaboratore)
        {
            List<IUser> ret = new List<IUser>();            
            IUserAdapter<IUser> adapter = new UserAdapter(_mwPars);
            // The raw collaborator code is wrapped in IdMwUser, and its IdStr form is what the
            // adapter queries with.
            List<IUser> users = adapter.GetTitolariACuiSonoAssociato(new IdMwUser(codiceCollaboratore).IdStr);
            foreach(IUser u in users)
            {
                // A user is returned only when all three hold: doctor type, not a guest, and
                // collaborators allowed to download. The cast assumes every doctor returned also
                // implements INorvatecUser, otherwise it throws InvalidCastException.
                if ((u.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico) && (!((INorvatecUser)u).SonoOspite) && (u.CollaboratoriAbilitatiAScarico))
                {
                    ret.Add(u);
                }
            }
            return ret;
        }

        public Eu.Teltaza.MilleCommons.Beans.TipoUtente GetTipo(string userid)
        {
            IUserAdapter<IUser> adapter = new UserAdapter(_mwPars);
            // A fresh adapter is built on every call, so nothing is cached between lookups.
            return adapter.GetUserFromId(userid).Tipo;
        }

        public List<PazienteNet> SearchPatientOnRemoteServer(SyncMLNetPatientRequestSearch req, string userid, WebProxy proxy)
        {
            try
            {                
                // Checked before any database or network work, so a request with no credential
                // data fails immediately with a resource message.
                if (String.IsNullOrEmpty(req.Header.Credential.Data))
                {
                    throw new Exception(Resk.GenericHRNCredMissing);
                }
                // HRN credentials select the HRN search path and every other credential type
                // selects the OAuth one. GetResourceURL throws if cloud is disabled for this user.
                string resource = GetResourceURL(req.Header.Credential.Type == SyncMLHCredType.HRN ? Constants.request_type.GET_SEARCH_NET_PATIENT_RESOURCE_URI_HRN : Constants.request_type.GET_SEARCH_NET_PATIENT_RESOURCE_URI_OAUTH, userid);
                string data = JsonConvert.SerializeObject(req);
                SyncMLResponse resp = SendCloudRequest(resource, req.Header, req, proxy);
                // A response with null Data yields an empty list rather than null, so callers can
                // always iterate the result.
                if (resp.Data != null)
                    return JsonConvert.DeserializeObject<List<PazienteNet>>(resp.Data.UncompressedString());
                else
                    return new List<PazienteNet>();
            }
            catch (Exception ex)
            {
                //Se la J o l'HR non sono valide resetto il dato
                if ((ex.Message.ToLower().Contains(@"shared hrn not valid")) ||
                    (ex.Message.ToLower().Contains(@"hrn cloud cod fisc")) ||
                    (ex.Message.ToLower().Contains(@"j pin has not been validated yet")))
                {  
                    // The message is lowercased first, so the match ignores case. Only the text
                    // before the first colon is kept. For example "abc:xyz" gives "abc", which is
                    // passed as the middle argument while the other two are emptied.
                    string[] parametri = req.Header.Credential.Data.Split(':');
                    if (parametri.Length > 0)
                    {
                        using (var ricDbStorage = new MilleDbStorage(_mwPars))
                        {
                            /// metodo semplificato rispetto a ClearCredenzialiRRSNet
                            ricDbStorage.SetCredenzialiRRSNet(string.Empty, parametri[0], string.Empty);
                        }
                    }
                    // Clears the credential on the caller's request object too, so a later retry
                    // with the same object fails at the empty-credential check instead of
                    // resending a rejected value.
                    req.Header.Credential.Data = string.Empty;
                }
                
                // Every failure is logged and then rethrown, whether or not it cleared the
                // credential.
                logger.Error(this, ex);
                throw ex;                
            }
        }
        #endregion

        #region Private
        private string GetResourceURL(string resource, string userid)
        { 
            string cloud_server = string.Empty;
            string server_name = string.Empty;
            bool port = true;

            // The port flag, server and name read here are combined by GetCloudUrl into the base
            // address, and the resource path is appended to it.
            DAO.Millewin.CloudUtility.ReadCloudProperties(out cloud_server, out server_name, out port);

            if (!IsCloudEnabled(userid))
            {
                throw new Exception(Resk.CloudDisabilitato);
            }
            return DAO.Millewin.CloudUtility.GetCloudUrl(port, cloud_server, server_name) + resource;            
        }

        private bool IsCloudEnabled(string userid)
        {
            using (MilleDbStorage safetyStorage = new MilleDbStorage(_mwPars))
            {
                bool milleCloudEnabled = DAO.Millewin.CloudUtility.ReadCloudEnabled();
                // Enablement depends on both the global cloud setting and the per-user check done
                // by the storage object.
                return safetyStorage.IsCloudEnabled(userid, milleCloudEnabled);
            }
        }

        private SyncMLResponse SendCloudRequest(String url, SyncMLHdr cred, Object requestData, System.Net.WebProxy proxy)
        {
            string headerS = string.Empty;
            // HRN data is sent as is after the XSHARE header prefix.
            if (cred.Credential.Type == SyncMLHCredType.HRN)
            {
                headerS = Constants.Header.XSHARE + cred.Credential.Data;
            }
            else
            {
                // Other credential types are UTF-8 encoded and then Base64 encoded after the XUTTA
                // prefix; for example "ab" becomes "YWI=".
                headerS = Constants.Header.XUTTA + Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes(cred.Credential.Data), Base64FormattingOptions.None);
            }
            // TypeNameHandling.All writes .NET type names into the JSON ($type), so the payload
            // records the concrete request type.
            var jsonSerializerSetting = new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.All };
            string jsonObj = JsonConvert.SerializeObject(requestData, jsonSerializerSetting);
            // The HTTP response body is parsed straight into a SyncMLResponse, whose Data the
            // caller decompresses.
            return JsonConvert.DeserializeObject<SyncMLResponse>(breq.HttpPost(url, jsonObj, Constants.Http.CONTENT_TYPE, headerS, null, 120000, proxy));
        }
        #endregion
    }
}
