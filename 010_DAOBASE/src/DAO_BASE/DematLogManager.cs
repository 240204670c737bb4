/*
 * Static forwarders to the DebugLogManager held by ManagerProxy that turn a unique-filename flag
 * into that manager's overwrite flag.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.Log;
using Elvetia.Millewin.Contract;
using System;


namespace DAO_BASE
{
    public static class DematLogManager
    {
        [Obsolete("Funzione provvisoria -> salva solo lato millewin! Implementare log4net per salvataggio anche su milleLight", false)]
        public static void LogRequest(string logString, string project, string service, bool bGetUniqueFilename, string fileExt = ".xml")
        {
            // bGetUniqueFilename true becomes bOverwriteMode false, which keeps earlier files;
            // false overwrites.
            ManagerProxy.getInstance().DebugLogManager.LogRequest(logString, project, service, fileExt, !bGetUniqueFilename);
        }

        [Obsolete("Funzione provvisoria -> salva solo lato millewin! Implementare log4net per salvataggio anche su milleLight", false)]
        public static void LogResponse(string logString, string project, string service, bool bGetUniqueFilename, string fileExt = ".xml")
        {
            ManagerProxy.getInstance().DebugLogManager.LogResponse(logString, project, service, fileExt, !bGetUniqueFilename);
        }
    }
}
