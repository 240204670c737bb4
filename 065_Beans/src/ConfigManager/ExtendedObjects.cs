/*
 * Parses a configuration XML document into a Configurazione with a timestamp, users, roles and
 * printer settings. Deserialize loads the text and reads the optional header date. It decodes each
 * UTENTE and FIGURE node through DecodeUtente and DecodeFigura. It then hands the Elenco_stampanti
 * node to DecodeStampanti, which splits its children into STAMPANTE entries and name/text
 * properties. Figura, Stampante and Utente are the plain records these decoders fill.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Beans;
using Beans.Interface;
using System.Linq;
using System.Globalization;

namespace Beans.ConfigManager
{
	public class Configurazione
	{
		private List<Utente> _utenti = new List<Utente>();
		private List<Figura> _figure = new List<Figura>();

		public DateTime Data { get; set; }
		public List<Utente> Utenti { get { return _utenti; } set { _utenti = value; } }
		public List<Figura> Figure { get { return _figure; } set { _figure = value; } }
		public ConfigStampanti Stampanti { get; set; }


		public static Configurazione Deserialize (string Xml)
		{
			XmlDocument doc = new XmlDocument ();
			doc.LoadXml (Xml);

			Configurazione configurazione = new Configurazione ();

			XmlNode intestazione = doc.SelectSingleNode ("//Configurazione/Intestazione/data");
			if (intestazione != null) {
				// The text must match two-digit day and month, four-digit year and 24-hour time
				// exactly, or ParseExact throws FormatException. A missing node leaves Data at
				// DateTime.MinValue.
				DateTime dt = DateTime.ParseExact (intestazione.InnerText, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None);
				configurazione.Data = dt;
			}

			// Absent lists leave Utenti and Figure empty, because SelectNodes returns an empty
			// list rather than null.
			XmlNodeList utenti = doc.SelectNodes ("//Configurazione/Elenco_utenti/UTENTE");
			foreach (XmlNode nodo in utenti) {
				Utente u = DecodeUtente (nodo);
				configurazione.Utenti.Add (u);
			}

			XmlNodeList figure = doc.SelectNodes ("//Configurazione/Elenco_figure/FIGURE");
			foreach (XmlNode nodo in figure) {
				Figura f = DecodeFigura (nodo);
				configurazione.Figure.Add (f);
			}

			XmlNode stampanti = doc.SelectSingleNode("//Configurazione/Elenco_stampanti");
			// Elenco_stampanti must be present: SelectSingleNode returns null when it is missing,
			// and DecodeStampanti then throws when it iterates that null.
			configurazione.Stampanti = DecodeStampanti(stampanti);

			return configurazione;
		}

		private static ConfigStampanti DecodeStampanti(XmlNode nodo)
		{
			var cs = new ConfigStampanti();
			
			// Iterates all child nodes; anything not named STAMPANTE is stored under its node Name
			// with its inner text.
			foreach (XmlNode subNodo in nodo)
			{
				if (subNodo.Name == "STAMPANTE")
				{
					var stampante = DecodeStampante(subNodo);
					cs.Stampanti.Add(stampante);
				}
				else
				{
					cs.Properties.Add(subNodo.Name, subNodo.InnerText);
				}
			}

			return cs;
		}

		private static Stampante DecodeStampante(XmlNode subNodo)
		{
			var stampante = new Stampante();
			// Every child element read below must exist, since SelectSingleNode returns null for a
			// missing one and reading InnerText then throws.
			stampante.Nome = subNodo.SelectSingleNode("nome").InnerText;
			stampante.FormatoInternoML = subNodo.SelectSingleNode("formato_interno_ML").InnerText;
			stampante.FormatoInternoMT = subNodo.SelectSingleNode("formato_interno_MT").InnerText;
			string mc = subNodo.SelectSingleNode("modulo_continuo").InnerText == "" ? "f" : subNodo.SelectSingleNode("modulo_continuo").InnerText;
			// Tests whether the value is a substring of "1|+|s|t". So "1", "+", "s" and "t" read
			// true, and an empty value, mapped to "f", reads false. Because it is an ordinal
			// substring test, "T" reads false while "s|t" reads true.
			stampante.ModuloContinuo = "1|+|s|t".Contains(mc) ? true : false;
			string mco = subNodo.SelectSingleNode("modulo_corto").InnerText == "" ? "f" : subNodo.SelectSingleNode("modulo_corto").InnerText;
			stampante.ModuloCorto = "1|+|s|t".Contains(mco) ? true : false;
			string mns = subNodo.SelectSingleNode("modulo_nopapersize").InnerText == "" ? "f" : subNodo.SelectSingleNode("modulo_nopapersize").InnerText;
			stampante.ModuloNopapersize = "1|+|s|t".Contains(mns) ? true : false;
			string snc = subNodo.SelectSingleNode("stampa_noclip").InnerText == "" ? "f" : subNodo.SelectSingleNode("stampa_noclip").InnerText;
			stampante.StampaNoclip = "1|+|s|t".Contains(snc) ? true : false;
			string snb = subNodo.SelectSingleNode("stampa_nome_basso").InnerText == "" ? "f" : subNodo.SelectSingleNode("stampa_nome_basso").InnerText;
			stampante.StampaNomeBasso = "1|+|s|t".Contains(snb) ? true : false;
			return stampante;
		}

		private static Figura DecodeFigura (XmlNode nodo)
		{
			// ut_code and fi_medi are turned into IdMwUser values through IdMwUser.GetIdMw. All
			// three elements are required.
			Figura f = new Figura {
				UtCode = IdMwUser.GetIdMw(nodo.SelectSingleNode ("ut_code").InnerText),	
				FiMedi = IdMwUser.GetIdMw(nodo.SelectSingleNode ("fi_medi").InnerText),
				FiFunz = nodo.SelectSingleNode ("fi_funz").InnerText
			};
			return f;
		}

		private static Utente DecodeUtente (XmlNode nodo)
		{
			// All six child elements are required; any missing one throws when its InnerText is
			// read.
			Utente u = new Utente {
				UserIdMw = IdMwUser.GetIdMw(nodo.SelectSingleNode("userid").InnerText),
				Nomepass = nodo.SelectSingleNode ("nomepass").InnerText,
				Nome = nodo.SelectSingleNode ("nome").InnerText,
				Cognome = nodo.SelectSingleNode ("cognome").InnerText,
				TipoUtente = nodo.SelectSingleNode ("tipo_utente").InnerText,
				CodiceFiscale = nodo.SelectSingleNode ("codice_fiscale").InnerText
			};

			return u;
		}
	}

	public class Figura
	{
		public IdMwUser UtCode { get; set; }
		public IdMwUser FiMedi { get; set; }
		public string FiFunz { get; set; }
	}

	public class Stampante
	{
		public string Nome { get; set; }
		public string FormatoInternoML { get; set; }
		public string FormatoInternoMT { get; set; }
		public bool ModuloContinuo { get; set; }
		public bool ModuloCorto { get; set; }
		public bool ModuloNopapersize { get; set; }
		public bool StampaNoclip { get; set; }
		public bool StampaNomeBasso { get; set; }
	}

	public class UserExtraInfo
	{
		public string defaultprinter { get; set; }
		public string defaultprinter_nossn { get; set; }
		public string defaultprinter_demat { get; set; }
		public string defaultprinter_demat_coll { get; set; }
		public string substitute { get; set; }
		public bool stampadiretta { get; set; }
		public string flussiStore { get; set; }
	}

	public class Utente
	{
		public IdMwUser UserIdMw { get; set; }
		public string Nomepass { get; set; }
		public string Nome { get; set; }
		public string Cognome { get; set; }
		public string TipoUtente { get; set; }
		public string CodiceFiscale { get; set; }
	}
}
