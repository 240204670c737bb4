/*
 * Contract for invoking a service by name with parameters given as a string dictionary or an XML
 * document, returning an XmlElement and optionally a result string, plus access to the current
 * user, the INorvatec instance and type-based serialization.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Elvetia.Millewin.Contract;
using Beans;

namespace Elvetia.Millewin.Contract
{
	public interface IZalveLiaManager
	{
    	#region Servizi di WebManager

        XmlElement InvocaServizio(string nome, IDictionary<string, string> parametri);
        XmlElement InvocaServizio(string nome, IDictionary<string, string> parametri, out string risultato);
        XmlElement InvocaServizio(string nome, XmlDocument parametriXml);
        XmlElement InvocaServizio(string nome, XmlDocument parametriXml, out string risultato);

        #endregion Servizi di WebManager

        #region Proprietà

        IUser User { get; }
		INorvatec norvatec { get; }

		#endregion Proprietà

		#region Metodi per la serializzazione
		
        /// <summary>
        /// Reads objects from XML text but writes them out as bytes.
        /// </summary>
        object DeserializeObject(Type type, string xml);
        byte[] SerializeObject(Type type, object obj);
		
		#endregion Metodi per la serializzazione
	}
}
