namespace RuntimeSupport 
{
    internal class ModuleInitializer
    {
        private static bool initialized;

        internal static void Initialize()
        {
        }
    }
}
namespace BrabeVio
{
    /// <remarks/>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ICyvinia {
        
        string AcquisizioneLotti(string CFMedico, string CodRegione, string IdentificativoLotto, string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword);
            
        string ElencoAnaliticoEsitoRicette(string protocollo, string dataDa, string dataA, string username, string password, string pin, string ProxyServer, string ProxyUsername, string ProxyPassword);
            
        string ElencoSintenticoStatoInvii(string protocollo, string dataDa, string dataA, string username, string password, string pin, string ProxyServer, string ProxyUsername, string ProxyPassword);
        /// <summary>
        /// La funzione ListaAssistitiEsenti restituisce la cornice contente i dati dei pazienti esenti.
        /// </summary>
        /// <param name="username">Identificativo utente</param>
        /// <param name="password">Password utente</param>
        /// <param name="ProxyServer">Nome/IP del proxy (non obbligatorio)</param>
        /// <param name="ProxyUsername">utente per l'accesso al proxy (non obbligatorio)</param>
        /// <param name="ProxyPassword">password per l'accesso al proxy (non obbligatorio)</param>
        /// <param name="idMedico">Identificativo del medico</param>
        /// <returns>La funzione restituisce il risultato dell’interrogazione.</returns>
        string ListaAssistitiEsenti(string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword, string idMedico);
        
        string EsenzioniPerPaziente(string username, string password, string ProxyServer, string ProxyUsername, string ProxyPassword, string idMedico, string cfPaziente);
    }
}
namespace BrabeVio.RichiestaLottoServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void richiestaLottoCompletedEventHandler(object sender, richiestaLottoCompletedEventArgs e);
}
namespace BrabeVio.ElencoAnaliticoServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void visualizzaElencoStatoRicetteCompletedEventHandler(object sender, visualizzaElencoStatoRicetteCompletedEventArgs e);
}
namespace BrabeVio.ElencoSinteticoServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void visualizzaElencoStatoInviiCompletedEventHandler(object sender, visualizzaElencoStatoInviiCompletedEventArgs e);
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    /// <remarks/>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it", ConfigurationName="ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ListaAssistitiEsentiSoap {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it/AURA.WS.ListaAssistitiE" +
            "senti.ListaAssistitiEsenti", ReplyAction="*")]
        BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiResponse ListaAssistitiEsenti(BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiRequest request);
    }
}
namespace BrabeVio.EsenzioniRedditoServiceReference {
    /// <remarks/>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it", ConfigurationName="EsenzioniRedditoServiceReference.RicercaEsenzioniRedSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface RicercaEsenzioniRedSoap {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it/AURA.WS.RicercaEsenzio" +
            "niRed.RicercaEsenzioniRed", ReplyAction="*")]
        BrabeVio.EsenzioniRedditoServiceReference.RicercaEsenzioniRedResponse RicercaEsenzioniRed(BrabeVio.EsenzioniRedditoServiceReference.RicercaEsenzioniRedRequest request);
    }
}
namespace BrabeVio.EsenzioniPatologiaServiceReference {
    /// <remarks/>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it", ConfigurationName="EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface RicercaEsenzioniPatoSoap {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it/AURA.WS.RicercaEsenzio" +
            "niPato.RicercaEsenzioniPato", ReplyAction="*")]
        BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoResponse RicercaEsenzioniPato(BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoRequest request);
    }
}
