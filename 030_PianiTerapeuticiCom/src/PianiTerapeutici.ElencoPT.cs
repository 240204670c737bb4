/*
 * Answers a request for a patient's therapeutic plans as an XML string rooted at
 * ElencoPianiTerapeutici. It loads the user and patient from the database, loads the service
 * plugin for that user, and passes the search to the active plugin. Any failure becomes an error
 * inside the returned XML.
 */
using AssemblyUtility;
using Beans;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.CodeTables;
using Microsoft.CSharp.RuntimeBinder;
using PianiTerapeuticiCom;
using System.Net.NetworkInformation;
using PianiTerapeuticiBean_NS;

namespace PianiTerapeuticiCom
{
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        public string ElencoPT(string userId, string patientId, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA)
        {
            XmlDocument document = new XmlDocument();
            string docRootName = "ElencoPianiTerapeutici";

            document.LoadXml("<" + docRootName + " />");

            // Passed to the plugin by reference, so a true value it sets before failing is still
            // seen by the catch block, which then calls lockCredential.
            bool flgMettiUsrCodificatore = false;

            IUser user = null;
            try
            {

                // For "P" both dates are required; missing either returns error XML before any
                // database or plugin call.
                if (listaPiani.Equals("P"))
                {
                    if (!dataDa.HasValue || !dataA.HasValue)
                    {
                        SetErrorInXml(document, "Indicare il periodo in cui ricercare i piani terapeutici");
                        return document.InnerXml;
                    }
                }


                List<string> pluginParams;
                IPaziente pazienteMille;
                user = GetDataFromDB(userId, patientId, out pluginParams, out pazienteMille);

                // Must run before the plugin call, because it sets activePlugin from the user and
                // plugin parameters.
                LoadServiceAssembly(user, pluginParams);

                // The document the plugin returns replaces the local one.
                document = activePlugin.ElencoPT(document, user, pazienteMille, tipoPiano, listaPiani, dataDa, dataA, out flgMettiUsrCodificatore);
                return document.InnerXml;
            }
            catch (Exception ex)
            {

                Logger.Error(ex);

                if (flgMettiUsrCodificatore == true)
                    lockCredential(user, idCredenziali);

                // Callers get errors as XML text rather than as exceptions.
                if (document != null)
                {
                    SetErrorInXml(document, ex.Message);
                    return document.InnerXml;
                }
                else throw ex;
            }


        }
    }
}
