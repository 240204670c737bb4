/*
 * Translates pipe-separated print instructions into an XML tree rooted at informazioniStampa.
 * avviaTraduzione parses newline-separated records. FONT records add font elements to the shared
 * listaFont, and TESTO records add testo elements to the current contenuto. At the end, the
 * contenuto is wrapped in a stampa element with device and printer-setting attributes, so repeated
 * calls give one stampa group each. closeAndGetOutput marks the instance closed, which stops later
 * translation, and returns the tree with listaErrori appended.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO.Ports;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge.Queue;
using Elvetia.NORVATEC.Contract;
using Beans.Commons;
using Utility;
using Elvetia.NORVATEC.DematClient;

namespace Elvetia.NORVATEC.Gate
{
	public class ProcessoreInformazioniStampaBase
	{
		/// <summary>
		/// Once true, avviaTraduzione ignores input; only closeAndGetOutput sets it.
		/// </summary>
		private bool closed = false;
		private XmlDocument doc;
		private XmlElement _listaErrori;
		private XmlElement _listaFont;
		/// <summary>
		/// Collects testo elements for the device being processed; postLavorazione moves it into a
		/// stampa group and creates a fresh one.
		/// </summary>
		private XmlElement _contenuto;
		private XmlElement _informazioniStampa;
		/// <summary>
		/// Device set by preLavorazione; when null or empty the stampa group gets no attributes.
		/// </summary>
		string sDeviceCorrente;
		
		public ProcessoreInformazioniStampaBase(){
			this.doc = new XmlDocument();
			this._listaErrori = doc.CreateElement("listaErrori");
			this.closed = false;
			
			this._informazioniStampa = doc.CreateElement("informazioniStampa");
			this._contenuto      = doc.CreateElement("contenuto");
			this._listaFont      = doc.CreateElement("listaFont");
			

			// listaFont is the first child, so fonts come before every stampa group; listaErrori
			// is added only when the output is taken.
			this._informazioniStampa.AppendChild(this._listaFont);
		}
		
		
		/// <summary>
		/// Returns the live informazioniStampa element, not a copy.
		/// </summary>
		public XmlElement closeAndGetOutput(){
			if(!closed){
				this.closed = true;
			}
			return this.getOutputStampa();
		}
		
		
		public void avviaTraduzione(string sDevice, string informazioniStampa, PrintersSettings[] ps){
			if(!closed){				
				this.processaIstruzioniStampa(sDevice, informazioniStampa, ps);				
			}
		}

		/// <summary>
		/// Each printer setting becomes an attribute named by its Id, so the Ids must be valid XML
		/// names; settings are written only when a device is set.
		/// </summary>
		protected void postLavorazione(PrintersSettings[] ps)
		{
			XmlElement xeDeviceGroup = this.doc.CreateElement("stampa");
			if (this.sDeviceCorrente != null && sDeviceCorrente.Length>0)
			{
				xeDeviceGroup.SetAttribute("device", sDeviceCorrente);
				foreach (var item in ps)
				{
					xeDeviceGroup.SetAttribute(item.Id, item.Value);
				}
			}
			xeDeviceGroup.AppendChild(this._contenuto);
			this._contenuto = doc.CreateElement("contenuto");
			
			this._informazioniStampa.AppendChild(xeDeviceGroup);
		}
		
		private void aggiungiErrore(string errore){
		}
		
		protected XmlElement getListaErrori(){
			return this._listaErrori;
		}
		
		/// <summary>
		/// Example: true becomes "1", false becomes "0".
		/// </summary>
		private static string logic2string(bool value){
			return value?"1":"0";
		}
		protected void gestisciRecordFont(string record,
		                                string id,
		                                string facename,
		                                int height,
		                                int weigth,
		                                bool italic,
		                                bool underline,
		                                bool strict){

			// Fonts go to the shared listaFont rather than the current contenuto, so every stampa
			// group sees them.
			XmlElement xeFont = doc.CreateElement("font");
			xeFont.SetAttribute("id",id);
			xeFont.SetAttribute("facename",facename);
			xeFont.SetAttribute("height",height.ToString());
			xeFont.SetAttribute("weight",weigth.ToString());
			xeFont.SetAttribute("italic",logic2string(italic));
			xeFont.SetAttribute("underline",logic2string(underline));
			xeFont.SetAttribute("strict",logic2string(strict));
			this._listaFont.AppendChild(xeFont);
		}
		protected void gestisciRecordTesto( string record,
		                                  int x,
		                                  int y,
		                                  int interspazio_eventuale,
		                                  int larghezza,
		                                  int altezza_dalla_baseline,
		                                  string idFont,
		                                  string pContenuto){

			XmlElement xeTesto = doc.CreateElement("testo");
			xeTesto.SetAttribute("x",x.ToString());
			xeTesto.SetAttribute("y",y.ToString());
			xeTesto.SetAttribute("interspazio_eventuale",interspazio_eventuale.ToString());
			xeTesto.SetAttribute("larghezza",larghezza.ToString());
			xeTesto.SetAttribute("altezza_dalla_baseline",altezza_dalla_baseline.ToString());
			xeTesto.SetAttribute("id_font",idFont);
			//PDFMARK
			if (idFont == "font_8" && pContenuto != null && pContenuto.Length > 3)
			{
				string pdfmark = pContenuto.esa2string();
				// Example: "*ABC*" loses both asterisks and encodes "ABC"; without both asterisks,
				// the first character and the last two are dropped.
				if (pdfmark.Substring(0, 1) == "*" && pdfmark.Substring(pdfmark.Length - 1) == "*")
				{
					pdfmark = MilleUtils.Code128(pdfmark.Substring(1, pdfmark.Length - 2), MilleUtils.C128StartType.C128_START_B);
				}
				else
				{
					pdfmark = MilleUtils.Code128(pdfmark.Substring(1, pdfmark.Length - 3), MilleUtils.C128StartType.C128_START_B);
				}
				pContenuto = pdfmark.StringToHex().ToUpper();
			}
			xeTesto.SetAttribute("contenuto",pContenuto);
			
			this._contenuto.AppendChild(xeTesto);
		}
		
		protected XmlElement getOutputStampa(){
			this._informazioniStampa.AppendChild(this.getListaErrori());
			
			return this._informazioniStampa;
		}
		
		protected void preLavorazione(string sDevice){
			this.sDeviceCorrente = sDevice;
		}
		private void processaIstruzioniStampa(string sDevice, string datiStampa, PrintersSettings[] ps)
		{
			preLavorazione(sDevice);
			// Empty lines are dropped, a trailing carriage return is trimmed, and empty pipe
			// fields are removed, so an empty field shifts later fields and changes the count
			// checked below.
			string[] intestazioni = datiStampa.Split(new string[]{"\n"},StringSplitOptions.RemoveEmptyEntries);
			for (int j = 0; j <= intestazioni.Length-1; j ++){
				string record = intestazioni[j].TrimEnd(new char[] {'\r', '\n'});
				string[] datis  = record.Split(new char[] {'|'},StringSplitOptions.RemoveEmptyEntries);
				//dati stampa
				
				if (datis.Length != 0){
					if (datis[0].Equals("FONT")){
						// 0 - FONT
						// 1 - id
						// 2 - facename
						// 3 - height
						// 4 - weight
						// 5 - italic
						// 6 - underline
						// 7 - strict underline
						if (datis.Length != 8){
							this.aggiungiErrore("record font di lunghezza errata: \"" + record  + "\"");
						}else{
							// TESTO records use the same font_ prefix, so their id_font matches a
							// declared font id.
							string      tId           = "font_" + datis[1];
							string      tFacename     = ((string)datis[2]).esa2string();
							int         tHeight       = GenericUtils.string2integer(datis[3]);
							int         tWeigth       = GenericUtils.string2integer(datis[4]);
							bool        tItalic       = GenericUtils.string2logic(datis[5]);
							bool        tUnderline    = GenericUtils.string2logic(datis[6]);
							bool        tStricUnderl  = GenericUtils.string2logic(datis[7]);
							
							this.gestisciRecordFont(record,tId,tFacename,tHeight,tWeigth,tItalic,tUnderline,tStricUnderl);		
						}						
					} else if (datis[0].Equals("TESTO")){
						// 0 - TESTO
						// 1 - X
						// 2 - Y
						// 3 - Interspazio
						// 4 - Larghezza
						// 5 - altezza_dalla_baseline
						// 6 - id_font
						// 7 - contenuto
						if (datis.Length != 8){
							this.aggiungiErrore("record testo di lunghezza errata: \"" + record + "\"");
						}else{
							int      tX           = GenericUtils.string2integer(datis[1]);
							int      tY           = GenericUtils.string2integer(datis[2]);
							// Y 1200 becomes 1500 when the third printer setting is "1" or "True";
							// ps needs at least three entries for this check.
							if ((tY == 1200 & (ps[2].Value== "1" || ps[2].Value == "True")) ) tY = 1500;
							int      tInterspazio = GenericUtils.string2integer(datis[3]);
							int      tLarghezza   = GenericUtils.string2integer(datis[4]);
							int      tAltezza     = GenericUtils.string2integer(datis[5]);							
							string   tId_font     = "font_" + datis[6];
							string   tContenuto   = datis[7];
							// Font 6 text that starts and ends with "2A" is moved to fixed
							// coordinates and switched to font_8, so gestisciRecordTesto encodes
							// it as a barcode.
							if (tId_font == "font_6" && tContenuto.Substring(0,2) == "2A" && tContenuto.Substring(tContenuto.Length - 2) == "2A")
							{
								//ricetta elettronica	
								tX = 4500;
								tY = 3950;
								tId_font = "font_8";
							}
							this.gestisciRecordTesto(record,tX,tY,tInterspazio,tLarghezza,tAltezza,tId_font,tContenuto);
						}						
					} else {
						this.aggiungiErrore("Record di tipo non conosciuto: \"" + record + "\"");						
					}
				}else {
					this.aggiungiErrore("Trovato record vuoto");
				}				
			}			
			// Runs once per call, so each call yields one stampa group even when no record was
			// valid.
			postLavorazione(ps);
		}	
		
	}
}
