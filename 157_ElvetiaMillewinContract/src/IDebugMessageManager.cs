using Eu.Teltaza.MilleCommons.Beans;
using System.Runtime.CompilerServices;

namespace Elvetia.Millewin.Contract
{
    /// <summary>
    /// Interfaccia utilizzata per la realizzazione del gestore delle finestre di messaggio di Debug.
    /// </summary>
    public interface IDebugMessageManager
    {
        /// <summary>
        /// Metodo principale di stampa dei messaggi di debug.
        /// </summary>
        /// <param name="functionName">Nome della Funzione o Metodo</param>
        /// <param name="message">Stringa descrittiva del messaggio</param>
        /// <param name="logLevel">Tipo di messaggio con Enumerator LogLevel</param>
        void MsgDbg(string functionName, string message, LogLevel logLevel);

        /// <summary>
        /// Metodo principale di stampa dei messaggi di debug aggiungendo oltre alla descrizione anche i dati di File e Linea.
        /// </summary>
        /// <param name="message">Stringa descrittiva del messaggio</param>
        /// <param name="logLevel">Tipo di messaggio con Enumerator LogLevel</param>
        /// <param name="functionName">Nome della Funzione o Metodo</param>
        /// <param name="sourceFilePath">Nome del File di sorgente</param>
        /// <param name="sourceLineNumber">Nomero della linea di sorgente</param>
        void MsgDbg(string message, LogLevel logLevel, [CallerMemberName] string functionName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
        
        /// <summary>
        /// Mostra un messaggio di Warning con possibilità di sospendere o fermare l'esecuzione.
        /// </summary>
        /// <param name="messageHeader">Messaggio o Intestazione iniziale</param>
        /// <param name="messageBody">Corpo del messaggio</param>
        /// <param name="title">Titolo della finestra</param>
        /// <param name="isDebugMessage">Se è un messaggio di debug o di applicazione</param>
        bool ShowWarningAndAskConfirmationToExit(string messageHeader, string messageBody, string title, bool isDebugMessage);

        /// <summary>
        /// Metodo per la restituzione del textarea contenente i dati di un messaggio in trasmissione.
        /// </summary>
        /// <param name="projectId">Codice progetto</param>
        /// <param name="servizio">Codice servizio</param>
        /// <param name="getResponseType">Richiede il messaggio di risposta?</param>
        /// <param name="filterIndex">Codice tipo di messaggio</param>
        string GetForcedExchangeFile(string projectId, string servizio, bool getResponseType = true, int filterIndex = 2);

        /// <summary>
        /// Verifica se si è in debug/developer mode.
        /// </summary>
        bool IsMwDebugging();

        /// <summary>
        /// Verifica se è attiva la stampa delle trasmissioni verso il GATE/HUB
        /// (Flag di stampa o modalità di lavoro "Development").
        /// </summary>
        bool IsGateDebugging();

        /// <summary>
        /// Verifica se è attiva la modalità di lavoro è impostata in Development.
        /// </summary>
        bool IsGateDeveloping();

        /// <summary>
        /// Verifica se è attiva la modalità di lavoro è impostata in Logging.
        /// </summary>
        bool IsGateLogging();
    }
}
