/*
 * Forwards each log call unchanged to a LogFunction delegate supplied by the caller. GetLogManager
 * is only a factory over the constructor.
 */
using System;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Implementa la logica di logging delegandola a una funzione del chiamante
    /// </summary>
    [Serializable]
    class DelegateLogManager : LogManager
    {
        private LogFunction logDelegate;


        public static LogManager GetLogManager(LogFunction logCallFunName)
        {
            return new DelegateLogManager(logCallFunName);
        }


       public DelegateLogManager(LogFunction logCallFunName)
        {
            logDelegate = logCallFunName;
        }

        public override void Log(string Message, string Category, string FunctContext, LoggingLevel Level, string[] MoreParams)
        {
                // Neither the constructor nor this call checks the delegate for null, so a null
                // delegate fails here and the exception reaches the caller.
                logDelegate.Invoke(Message, Category, FunctContext, Level, MoreParams);
        }
    }
}
