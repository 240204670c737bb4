using Eu.Teltaza.MilleCommons.Beans;
using System.Xml;

using Elvetia.Log;

namespace Elvetia.Millewin.Contract
{
    /// <summary>
    /// Interfaccia utilizzata per la realizzazione del gestore dei log dell'applicazione.
    /// </summary>
    public interface IDebugLogManager
    {
        /// <summary>
        /// Metodi standard di scrittura del log su un file.
        /// </summary>
        /// <param name="logString">Stringa di Log</param>
        /// <param name="relFileName">Nome del file</param>
        /// <param name="bOverwriteMode">Se True, il file viene cancellato all'inizio</param>
        void LogFile(string logString, string relFileName, bool bOverwriteMode);

        /// <summary>
        /// Metodo di Log che scrive su file un oggetto di tipo XmlDocument
        /// </summary>
        /// <param name="logXmlDocument">Xml Document da stampare sul file</param>
        /// <param name="relFileName">Nome del file</param>
        /// <param name="bOverwriteMode">Se True, il file viene cancellato all'inizio</param>
        void LogFile(XmlDocument logXmlDocument, string relFileName, bool bOverwriteMode);

        /// <summary>
        /// Metodo di Log che scrive su file un array di tipo byte[]
        /// </summary>
        /// <param name="logByteArray">Byte Array da stampare sul file</param>
        /// <param name="relFileName">Nome del file</param>
        /// <param name="bOverwriteMode">Se True, il file viene cancellato all'inizio</param>
        void LogFile(byte[] logByteArray, string relFileName, bool bOverwriteMode);

        /// <summary>
        /// Log di tipo Request verso la piattaforma Centrale (Hub).
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="project">Progetto a cui si riferisce la chiamata</param>
        /// <param name="service">Servizio a cui si riferisce la chiamata</param>
        /// <param name="fileExt">Estensione del file di log, di default impostato a ".xml"</param>
        /// <param name="bOverwriteMode">Se True, il file viene cancellato all'inizio</param>
        void LogRequest(string logString, string project, string service, string fileExt = ".xml", bool bOverwriteMode = false);

        /// <summary>
        /// Log di tipo Response dalla piattaforma Centrale (Hub).
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="project">Progetto a cui si riferisce la chiamata</param>
        /// <param name="service">Servizio a cui si riferisce la chiamata</param>
        /// <param name="fileExt">Estensione del file di log, di default impostato a ".xml"</param>
        /// <param name="bOverwriteMode">Se True, il file viene cancellato all'inizio</param>
        void LogResponse(string logString, string project, string service, string fileExt = ".xml", bool bOverwriteMode = false);

        /// <summary>
        /// Metodi di Log sempre attivo, indipendentemente dalla presenza o meno del relativo flag di log.
        /// </summary>
        /// <param name="logString">Stringa di Log</param>
        /// <param name="relFileName">Nome del file</param>
        /// <param name="bOverwriteMode">Se True, il file viene cancellato all'inizio</param>
        void LogFileForced(string logString, string relFileName, bool bOverwriteMode);

        /// <summary>
        /// Log di tipo Debug
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="repoName">Nome del Repository</param>
        /// <param name="loggerName">Nome del Logger</param>
        void Debug(string logString, string repoName, string loggerName);

        /// <summary>
        /// Log di tipo Info
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="repoName">Nome del Repository</param>
        /// <param name="loggerName">Nome del Logger</param>
        void Info(string logString, string repoName, string loggerName);

        /// <summary>
        /// Log di tipo Warn
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="repoName">Nome del Repository</param>
        /// <param name="loggerName">Nome del Logger</param>
        void Warn(string logString, string repoName, string loggerName);

        /// <summary>
        /// Log di tipo Error
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="repoName">Nome del Repository</param>
        /// <param name="loggerName">Nome del Logger</param>
        void Error(string logString, string repoName, string loggerName);

        /// <summary>
        /// Log di tipo Fatal
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="repoName">Nome del Repository</param>
        /// <param name="loggerName">Nome del Logger</param>
        void Fatal(string logString, string repoName, string loggerName);

        /// <summary>
        /// Log con il livello indicato
        /// </summary>
        /// <param name="logString">Stringa di log</param>
        /// <param name="logLevel">Livello di log</param>
        /// <param name="repoName">Nome del Repository</param>
        /// <param name="loggerName">Nome del Logger</param>
        void Log(string logString, LogLevel logLevel, string repoName, string loggerName);

        /// <summary>
        /// Log con LoggerObject
        /// </summary>
        /// <param name="loggerObject">Oggetto di stampa</param>
        /// <param name="logLevel">Livello di log</param>
        /// <param name="repoName">Nome del Repository</param>
        /// <param name="loggerName">Nome del Logger</param>
        void Log(LoggerObject loggerObject, LogLevel logLevel, string repoName, string loggerName);
    }
}
