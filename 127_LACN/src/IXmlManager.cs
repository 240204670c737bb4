using System;
using System.Xml;
using Beans;
using System.Collections.Generic;

namespace LACN
{
    /// <summary>
    /// Questa interfaccia contiene le funzioni per la manipolazione dell'asset XML ver 1.0
    /// </summary>
    public interface IXmlManager
    {
        /// <summary>
        /// Crea l'XML da trasmettere all'ASL
        /// </summary>
        XmlDocument CreateXml(ACNUser User, DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti);

        /// <summary>
        /// The Millewin PPIP codes the flow carries (the screens keep only those PPIPs)
        /// </summary>
        List<string> RequiredPpip();

    }

}
