/*
 * Returns one therapeutic plan, chosen by its protocol, as an XML string: it loads the user and
 * patient from the database, loads the service assembly, then hands the request to the active
 * plugin. Failures are logged and written into the XML as an error where a document exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Beans;
using DAO;
using Bean = Beans.Constants;
using P = Beans.ParametriRicerca;
using System.Runtime.InteropServices.ComTypes;


namespace PianiTerapeuticiCom
{
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        public string VisualizzaPT(string userId, string patientId, string protocollo)
        {
            var nodeName = "ElencoPianiTerapeutici";
            IUser user = null;
            bool lockApplicato = false;
            var parServizio = new XmlDocument();
            // The empty root exists before any work, so a missing protocol or a later failure can
            // still be reported inside it.
            parServizio.LoadXml("<" + nodeName + " />");

            try
            {
                if (string.IsNullOrEmpty(protocollo))
                {
                    SetErrorInXml(parServizio, "Indicare il protocollo de PT da recuperare");
                    return parServizio.InnerXml;
                }

                List<string> messageBox;
                IPaziente patient;

                user = GetDataFromDB(userId, patientId, out messageBox, out patient);

                this.LoadServiceAssembly(user, messageBox);

                // The plugin returns the document that replaces the first one. The lock flag is an
                // out parameter, so a value it sets before throwing is still seen in the catch.
                parServizio = activePlugin.VisualizzaPT(parServizio, user, patient, protocollo, out lockApplicato);
                return parServizio.InnerXml;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // A lock the plugin reported is passed to lockCredential with idCredenziali before
                // the error is returned.
                if (lockApplicato)
                {
                    this.lockCredential(user, idCredenziali);
                }

                // This is null only if the plugin returned null, which makes reading InnerXml
                // throw.
                if (parServizio != null)
                {
                    SetErrorInXml(parServizio, ex.Message);
                    return parServizio.InnerXml;
                }
                else
                {
                    throw ex;
                }
            }
        }
    }
}
