using System;

namespace Eu.Teltaza.X1V1Gateway
{
	/// <summary>
	/// Classe base per i log manager da implementare per la gestione del
	/// logging nel chiamante e in grado, tramite polimorfismo, di tradurre
	/// i parametri di un'operazione di logging di tipo Log di questa API nella 
	/// specifica operazione di log (es. su DB) del chiamante. 
	/// Un'applicazione che usa questa API se vuole può implementare
	/// un log manager subclass di LogManager e poi assegnarlo alla proprietà
	/// statica LogManager.CustomLogManager prima di chiamare ogni altra
	/// operazione di questa API. Tutti i log nelle operazioni dell'API
	/// saranno gestiti tramite quel log manager invece che quello di default di sistema.
	/// </summary>
	[Serializable]
    internal abstract class LogManager : IDisposable
    {
        /// <summary>
        /// Subclasses must map these parameters onto their own log sink; Dispose below does
        /// nothing, so subclasses holding resources must release them elsewhere.
        /// </summary>
        public abstract void Log(string Msg, string Categ, string FunctContext, LoggingLevel Lev, string[] MoreParams);

        public void Dispose()
        {
            
        }
    }
}
