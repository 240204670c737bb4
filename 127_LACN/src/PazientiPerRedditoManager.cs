/*
 * Downloads a list of income-based exemption holders from a SOAP service and writes them into
 * patient records through the IMillewin object given to the constructor.
 * GetListaPazientiPerReddito runs the whole flow: it sends the request, parses the reply, keeps a
 * raw copy in the log folder and checks the error code. It then calls AccorpaEsenti, TrattaEsenti
 * and SalvaEsenti in that order, and DisattivaNonInMelsarix if asked, raising Progress events
 * along the way. SalvaEsenti fills the `importate` list and DisattivaNonInMelsarix reads it, so
 * deactivation depends on a save having run first on the same instance. StampaListaSconosciuti
 * turns a returned list into an HTML table in the temp folder.
 */
using System;
using System.Xml;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Elvetia.Log;
using Elvetia.Millewin.Contract;

using Beans;

using Utility;



namespace LACN
{

		/// <summary>
		/// Instances hold only the millewin reference and the importate list, which is only ever
		/// added to, so keys from an earlier download on the same instance are still present in
		/// later runs.
		/// </summary>
		public class PazientiPerRedditoManager : IDisposable
    {

				/// <summary>
				/// Handlers receive a Step and a number: 0 for SendRequest, the merged row count
				/// for ReceivedData, and a 1-based row index for FillData and SaveData.
				/// </summary>
				public delegate void ProgressEventHandler(object sender, ProgressArgs pa);

				public event ProgressEventHandler Progress;

				private IMillewin millewin;

				/// <summary>
				/// The null check lets the manager run with no subscribers; handlers run
				/// synchronously on the calling thread, so a slow handler slows the import.
				/// </summary>
				protected virtual void OnProgress(ProgressArgs pa)
				{
					if (Progress != null)
					{
						Progress(this, pa);
					}
				}

				/// <summary>
				/// The stored object supplies configuration, patient lookup and exemption reads and
				/// writes; it is not checked for null here, so a null only fails on first use.
				/// </summary>
				public PazientiPerRedditoManager (IMillewin Millewin)
        {
						this.millewin = Millewin;
        }

        /// <summary>
        /// Nothing is released because the class owns no unmanaged or disposable resources.
        /// </summary>
        public void Dispose()
        {

        }

				/// <summary>
				/// Downloads the list with the credentials of the holder the form chose. The list
				/// service takes user name and password only, so pin comes back as it went in. With
				/// disattivaNonInMelsarix, DisattivaNonInMelsarix runs after the save.
				/// </summary>
				public List<PazienteEsenteReddito> GetListaPazientiPerReddito (Credenziali cred, bool disattivaNonInMelsarix, ref string pin)
				{
					
					// Endpoint
					string url = millewin.GetOpzione (TipoOpzione.Configurazione, "mw_acn\\SOGEI_urltest_esenti_reddito");
					// A null or empty configuration value falls back to the fixed endpoint below.
					if (String.IsNullOrEmpty (url)) {
						url = "https://mirservice.sanita.finanze.it/ListaEsentiRedditoWeb/services/ListaEsentiReddito";
					}

					// The proxy values stay null unless the credentials enable a proxy, and they
					// are passed to HttpSendHelper as they are.
					string proxyServer = null;
					string proxyUsername = null;
					string proxyPassword = null;
					if (cred.ProxyEnabled) {
						proxyServer = cred.ProxyServer;
						proxyUsername = cred.ProxyUsername;
						proxyPassword = cred.ProxyPassword;
					}	
					// The operation element has no children, so the caller is identified only by
					// the HTTP credentials.
					string request = "";
					request += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
						"<soapenv:Envelope " +
	            "xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
	            "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
	            "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
	          "<soapenv:Body>" +
	            "<listaEsentiPerReddito xmlns=\"http://ejbs\"/>" +
	          "</soapenv:Body>" +
	        "</soapenv:Envelope>";

					OnProgress (new ProgressArgs (Step.SendRequest, 0));

					// The Basic header is built by hand from the UTF-8 bytes of "user:password";
					// for example "a:b" gives "Basic YTpi". User name and password are also passed
					// to Send separately.
					List<Header> headers = new List<Header> ();
					Header h = new Header ();
					h.Name = "Authorization";
					string credentials = "Basic " + Convert.ToBase64String (new UTF8Encoding ().GetBytes (cred.Username + ":" + cred.Password), Base64FormattingOptions.None);
					h.Value = credentials;
					headers.Add (h);
					// Sends the envelope with the SOAP action "listaEsentiPerReddito" and a
					// timeout argument of 240000.
					string res = HttpSendHelper.Send (url, cred.Username, cred.Password, proxyServer, proxyUsername, proxyPassword, 
                                    "text/xml; charset=utf-8", "listaEsentiPerReddito", headers, request, 240000);

					// Parsing happens before the raw copy is saved, so a reply without the
					// expected nodes, such as a SOAP fault, throws a NullReferenceException and no
					// log file is written.
					ListaPazientiPerRedditoResponse r = ParseListaPazientiPerRedditoResponse(res);

					// External resources are not resolved. The file always has the same name under
					// the application's log folder, so each run overwrites the previous copy, and
					// Save throws if that folder does not exist.
					XmlDocument doc = new XmlDocument ();
					doc.XmlResolver = null;
					doc.LoadXml (res);
					string full_filename = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "log", "EsentiPerReddito.xml");
					doc.Save (full_filename);

					// Only the exact string "7099" lets the import go on; any other code throws an
					// exception whose message is "[code] description", and no Progress event
					// reports the failure.
					if (!"7099".Equals (r.CodiceErrore)) {
						throw new Exception("[" + r.CodiceErrore + "] " + r.DescrizioneErrore);
					} else {

						// Rows are merged first, so the ReceivedData count is the merged count.
						// TrattaEsenti must set the patient ids before SalvaEsenti, which skips
						// rows without one.
						List<PazienteEsenteReddito> esenti = AccorpaEsenti(r.Assistiti);

						OnProgress (new ProgressArgs (Step.ReceivedData, esenti.Count));

						// TrattaEsenti changes the rows in place and returns the same list
						// instance.
						esenti = TrattaEsenti (esenti);
						SalvaEsenti (esenti);
						if (disattivaNonInMelsarix)
							DisattivaNonInMelsarix ();

						return esenti;
					}

				}

				// "<patient IdStr>|<regional code>" of each exemption SalvaEsenti met in the list.
				private List<string> importate = new List<string>();

				/// <summary>
				/// Deactivates (sigla 'b') the active exemptions this import writes (sigla 'B') on the
				/// user's patients that SalvaEsenti did not meet in the list. DisattivaEsenzioni with
				/// an empty list would deactivate them all, so it is called only with some.
				/// </summary>
				private void DisattivaNonInMelsarix ()
				{
					// Keys are compared as IdPazienteMw.IdStr plus "|" plus Codice, so this string
					// must be built exactly as the one SalvaEsenti builds through
					// IdMwPatient(...).IdStr. The case-sensitive "B" test leaves exemptions that
					// are already deactivated ('b') out.
					List<Esenzione> daDisattivare = millewin.GetListaEsenzioniSuPazientiPerUtente (millewin.User.IdMw.IdStr)
						.FindAll (es => "B".Equals (es.Sigla) && !importate.Contains (es.IdPazienteMw.IdStr + "|" + es.Codice));
					if (daDisattivare.Count > 0)
						millewin.DisattivaEsenzioni (millewin.User.IdMw.IdStr, daDisattivare);
				}

				/// <summary>
				/// For each row with a patient id, this maps the list's exemption code to a local
				/// code and name by region. It then either widens the dates of the matching active
				/// exemption or creates a new exemption.
				/// </summary>
				private void SalvaEsenti(List<PazienteEsenteReddito> esenti) 
				{
					for (int i = 0; i < esenti.Count; i++) {
                        PazienteEsenteReddito e = esenti[i];
						// Progress is raised for every row, including rows that are skipped
						// because no patient was found.
						OnProgress (new ProgressArgs (Step.SaveData, i + 1));
                        if (!String.IsNullOrEmpty(e.IdPaziente))
                        {
                            Logger.Debug(this, "-----------------------------------------------------");
                            Logger.Debug(this, "-----------------------------------------------------");
                            Logger.Debug(this, "-----------------------------------------------------");
                            Logger.Debug(this, "PAZIENTE: " + e.Cognome + ' ' + e.Nome + ' ' + e.CodiceFiscale);
                            Logger.Debug(this, "ESENZIONE: " + e.CodiceEsenzione);

                            // Existing exemptions are read again for every row, so a patient with
                            // two merged rows is read twice.
                            List<Esenzione> esenzioni = millewin.GetListaEsenzioni(e.IdPaziente);
                            Logger.Debug(this, "lette esenzioni da db millewin");
                            Logger.Debug(this, "trovate " + esenzioni.Count + " esenzioni in millewin");
                         

                            // If no mapping below matches, the code stays empty: no exemption is
                            // created, but a key ending in "|" is still added to importate.
                            string codice_esenzione = "";
                            string nome_esenzione = "";


                            // TELBELIA uses only this table, so a code such as "AL" or "ERA" stays
                            // unmapped there. All other regions use the shared table in the else
                            // branch.
                            if (millewin.User.CodiceRegione.Equals(Regione.TELBELIA))
                            {
                                if (e.CodiceEsenzione.Equals("E01")) { codice_esenzione = "RE1"; nome_esenzione = "Esenzione reddito ed eta'"; }
                                if (e.CodiceEsenzione.Equals("E02")) { codice_esenzione = "RE2"; nome_esenzione = "Esenzione reddito disoccupati"; }
                                if (e.CodiceEsenzione.Equals("E03")) { codice_esenzione = "RE3"; nome_esenzione = "Esenzione reddito sociale"; }
                                if (e.CodiceEsenzione.Equals("E04")) { codice_esenzione = "RE4"; nome_esenzione = "Esenzione reddito pensione minima"; }
                                if (e.CodiceEsenzione.Equals("E94")) { codice_esenzione = "RE22"; nome_esenzione = "Esenzione reddito < 18.000 euro"; }
                                if (e.CodiceEsenzione.Equals("E95")) { codice_esenzione = "RE23"; nome_esenzione = "Esenzione reddito < 36.151,98 euro ed eta' >65 anni"; }
                                if (e.CodiceEsenzione.Equals("E96")) { codice_esenzione = "RE24"; nome_esenzione = "Esenzione reddito < 23.000 euro"; }
                                
                            }
                            else
                            {

                                // The ifs are independent and later ones override earlier ones.
                                // Several source codes end up as the same local code; for example
                                // E01, E11 and 7R2 all become RE1.
                                if (e.CodiceEsenzione.Equals("E01")) { codice_esenzione = "RE1"; nome_esenzione = "Esenzione reddito ed eta'"; }
                                if (e.CodiceEsenzione.Equals("E02")) { codice_esenzione = "RE2"; nome_esenzione = "Esenzione reddito disoccupati"; }
                                if (e.CodiceEsenzione.Equals("E03")) { codice_esenzione = "RE3"; nome_esenzione = "Esenzione reddito pensione sociale"; }
                                if (e.CodiceEsenzione.Equals("E04")) { codice_esenzione = "RE4"; nome_esenzione = "Esenzione reddito pensione minima"; }
                                if (e.CodiceEsenzione.Equals("E11")) { codice_esenzione = "RE1"; nome_esenzione = "Esenzione reddito ed eta'"; }
                                if (e.CodiceEsenzione.Equals("E22")) { codice_esenzione = "RE2"; nome_esenzione = "Esenzione reddito disoccupati"; }
                                if (e.CodiceEsenzione.Equals("AL")) { codice_esenzione = "RE2"; nome_esenzione = "Esenzione reddito disoccupati"; }
                                if (e.CodiceEsenzione.Equals("SR")) { codice_esenzione = "RE3"; nome_esenzione = "Esenzione reddito pensione sociale"; }
                                if (e.CodiceEsenzione.Equals("MI")) { codice_esenzione = "RE4"; nome_esenzione = "Esenzione reddito pensione minima"; }

                                // For Evralia this overrides the generic E22 → RE2 mapping set
                                // just above.
                                if (e.CodiceEsenzione.Equals("E22") && (millewin.User.CodiceRegione.Equals(Regione.EVRALIA)))
                                {
                                    codice_esenzione = "FCB"; nome_esenzione = "Figlie e figli a carico";
                                } 
                                // E21 is mapped only for EVRALIA; in every other region it stays
                                // unmapped.
                                if (e.CodiceEsenzione.Equals("E21") && (millewin.User.CodiceRegione.Equals(Regione.EVRALIA)))
                                {
                                    codice_esenzione = "RE44"; nome_esenzione = "Esenzione reddito ed età (>6 e <14 anni)";
                                }

                                if (e.CodiceEsenzione.Equals("7R2")) { codice_esenzione = "RE1"; nome_esenzione = "Esenzione reddito ed eta'"; }
                                if (e.CodiceEsenzione.Equals("7R3")) { codice_esenzione = "RE2"; nome_esenzione = "Esenzione reddito disoccupati"; }
                                if (e.CodiceEsenzione.Equals("7R4")) { codice_esenzione = "RE3"; nome_esenzione = "Esenzione reddito pensione sociale"; }
                                if (e.CodiceEsenzione.Equals("7R5")) { codice_esenzione = "RE4"; nome_esenzione = "Esenzione reddito pensione minima"; }
                                if (e.CodiceEsenzione.Equals("7RQ")) { codice_esenzione = "RE29"; nome_esenzione = "Esenzione reddito < 29.000 euro"; }
                                // For E05, CYVINIA gets RE35 and other regions keep E05 as it is.
                                // For BASILICATA that value is then replaced by the check further
                                // down, so E05 becomes RE45.
                                if (e.CodiceEsenzione.Equals("E05"))
                                {
                                    if (millewin.User.CodiceRegione.Equals(Regione.CYVINIA))
                                    {
                                        codice_esenzione = "RE35"; nome_esenzione = "Esenzione reddito ed età (>6 e <65 anni)";
                                    }
                                    else
                                    {
                                        codice_esenzione = "E05"; nome_esenzione = "Esenzione reddito familiare inferiore a 10.000 euro";
                                    }
                                }

                                // For GALVEVIA, E10 and E18 keep their own codes, and E00 maps to
                                // the same RE34 that ERA gives.
                                if (millewin.User.CodiceRegione.Equals(Regione.GALVEVIA))
                                {
                                    if (e.CodiceEsenzione.Equals("E10")) { codice_esenzione = "E10"; nome_esenzione = "Esenzione reddito familiare < 13.000 euro"; }
                                    if (e.CodiceEsenzione.Equals("E18")) { codice_esenzione = "E18"; nome_esenzione = "Esenzione reddito (fam. < 36.152 euro) trap. D'organo (solo terapie)"; }
                                    if (e.CodiceEsenzione.Equals("E00")) { codice_esenzione = "RE34"; nome_esenzione = "Esenzione reddito complessivo < 36.152 euro"; }
                                }

                                if (millewin.User.CodiceRegione.Equals(Regione.BASILICATA) && e.CodiceEsenzione.Equals("E05"))
                                {
                                    codice_esenzione = "RE45"; nome_esenzione = "Esenzione reddito minimo regionale";
                                }

                                // These three mappings apply in every region except TELBELIA.
                                if (e.CodiceEsenzione.Equals("ERA")) { codice_esenzione = "RE34"; nome_esenzione = "Esenzione reddito complessivo < 36.152 euro"; }
                                if (e.CodiceEsenzione.Equals("ERB")) { codice_esenzione = "RE37"; nome_esenzione = "Esenzione reddito complessivo > 36.152 e <= 70.000 euro"; }
                                if (e.CodiceEsenzione.Equals("ERC")) { codice_esenzione = "RE38"; nome_esenzione = "Esenzione reddito complessivo > 70.000 e <= 100.000 euro"; }

                            }



                            // The key is recorded before it is known whether anything is saved, so
                            // an unchanged exemption is still kept safe from
                            // DisattivaNonInMelsarix.
                            importate.Add(new IdMwPatient(e.IdPaziente).IdStr + "|" + codice_esenzione);
                            Esenzione esenzione_determinata = null;
                            bool isModified = false;

                                // Only exemptions with the same local code that are not
                                // deactivated ('b') count as a match; a deactivated one is left as
                                // it is, and a new one is created instead.
                                foreach (Esenzione esenzione in esenzioni)
                                {

                                    if (codice_esenzione.Equals(esenzione.Codice) && !"b".Equals(esenzione.Sigla))
                                    {
                                        // The start date can only move earlier: a stored 01/03
                                        // with a list date of 01/01 becomes 01/01, while a list
                                        // date of 01/05 leaves 01/03.
                                        if (esenzione.DataRilascio == null)
                                        {
                                            Logger.Debug(this, "DataRilascio non trovata la valorizzo con : " + e.DataDa);
                                            esenzione.DataRilascio = e.DataDa;
                                            isModified = true;
                                        }
                                        else
                                        {
                                            Logger.Debug(this, "DataRilascio valorizzata con:");
                                            Logger.Debug(this, esenzione.DataRilascio.Value.ToString());                                            
                                            if (e.DataDa < esenzione.DataRilascio.Value)
                                            {
                                                Logger.Debug(this, "Da sostituire con: " + e.DataDa);
                                                esenzione.DataRilascio = e.DataDa;
                                                isModified = true;
                                            }
                                        }

                                        
                                        
                                        // The end date can only move later: a stored 31/12/2023
                                        // with a list date of 31/12/2024 is replaced, while an
                                        // equal or earlier list date leaves it as it is.
                                        if (esenzione.DataScadenza == null)
                                        {
                                            Logger.Debug(this, "DataScadenza non trovata la valorizzo con : " + e.DataA);
                                            esenzione.DataScadenza= e.DataA;
                                            isModified = true;
                                        }
                                        else
                                        {
                                            Logger.Debug(this, "DataScadenza DB valorizzata con:");
                                            Logger.Debug(this, esenzione.DataScadenza.Value.ToString());
                                            Logger.Debug(this, "DataScadenza XML valorizzata con:" + e.DataA);
                                            Logger.Debug(this, e.DataA.ToString());
                                            if (e.DataA <= esenzione.DataScadenza.Value)
                                            {
                                                Logger.Debug(this, "DataScadenza nn deve essere modificata");
                                            }
                                            if (e.DataA > esenzione.DataScadenza.Value)
                                            {
                                                Logger.Debug(this, "Da sostituire con: " + e.DataA);
                                                esenzione.DataScadenza = e.DataA;
                                                isModified = true;
                                            }

                                        }
                                        // Definisco esenzione da salvare
                                        esenzione_determinata = esenzione;
                                        // Only the first match is updated; further records with
                                        // the same code are not touched.
                                        break;
                                    }
                                }

                                // Se non ha trovato esenzione che corrisponde al xml ne aggiungo un altra
                                if (esenzione_determinata == null)
                                {
                                    // A new exemption is created only when the code was mapped.
                                    // The "B" sigla marks it as one that DisattivaNonInMelsarix
                                    // may later deactivate.
                                    if (!String.IsNullOrEmpty(codice_esenzione))
                                    {
                                        esenzione_determinata = new Esenzione();
                                        esenzione_determinata.Codice = codice_esenzione;
                                        esenzione_determinata.Nome = nome_esenzione;
                                        esenzione_determinata.DataRilascio = e.DataDa;
                                        esenzione_determinata.DataScadenza = e.DataA;
                                        esenzione_determinata.IdPaziente = e.IdPaziente;
                                        esenzione_determinata.Sigla = "B";
                                        millewin.SalvaEsenzione(esenzione_determinata);
                                    }
                                }
                                else // Lancio modifica
                                {
                                    // A write happens only when a date changed, so unchanged
                                    // records cause no write.
                                    if (!isModified)
                                    {
                                       Logger.Debug(this, "ESENZIONE DA NON MODIFICARE");
                                    }
                                      if (isModified == true)
                                      {
                                         millewin.SalvaEsenzione(esenzione_determinata);
                                      }
                                }


                            

                        }

					}



				}

				/// <summary>
				/// Rows with the same tax code and the same source exemption code are merged into
				/// one with the widest date range; for example 01/01–30/06 and 01/03–31/12 become
				/// 01/01–31/12.
				/// </summary>
				private List<PazienteEsenteReddito> AccorpaEsenti (List<PazienteEsenteReddito> list) 
				{

					List<PazienteEsenteReddito> esenti = new List<PazienteEsenteReddito>();
			
					foreach (PazienteEsenteReddito a in list) {
					
						// The first row found is kept and changed in place, so the objects of the
						// input list are modified. Rows with the same tax code but different codes
						// stay separate.
						PazienteEsenteReddito p = TrovaPaziente(esenti, a.CodiceFiscale, a.CodiceEsenzione);
						if (p == null) {
					
							p = a;
							esenti.Add(p);
					
						} else {
					
							if (a.DataA > p.DataA) {
							
								p.DataA = a.DataA;
							
							}
							
							if (a.DataDa < p.DataDa) {
							
								p.DataDa = a.DataDa;
							
							}
						
						}
						 
					}

					return esenti;

				}

				/// <summary>
				/// Gives each row a patient id, either by reusing the id of another row with the
				/// same tax code or by asking millewin with Globals.User as the holder.
				/// </summary>
				private List<PazienteEsenteReddito> TrattaEsenti (List<PazienteEsenteReddito> esenti) 
				{
					List<PazienteEsenteReddito> sconosciuti = new List<PazienteEsenteReddito>();

					for (int i = 0; i < esenti.Count; i++) {
						PazienteEsenteReddito assistito = esenti[i];
						OnProgress (new ProgressArgs (Step.FillData, i + 1));

						// Parsed rows start with no id, so this only finds rows that were resolved
						// earlier in the loop; for example, a tax code with rows for E01 and E02
						// costs a single lookup.
						PazienteEsenteReddito q = TrovaPazienteConId(esenti, assistito.CodiceFiscale);
						if (q == null) {
					
							// cerco anche tra gli sconosciuti
							q = TrovaPazienteConId(sconosciuti, assistito.CodiceFiscale);
							if (q == null) {
								// An empty result means the patient is unknown; the row stays in
								// the list with no id, SalvaEsenti skips it and
								// StampaListaSconosciuti shows it in red.
								assistito.IdPaziente = millewin.GetIdPazienteByCodiceFiscaleAndTitolare(assistito.CodiceFiscale, Globals.User.IdMw);
					
								if (String.IsNullOrEmpty(assistito.IdPaziente)) {
									sconosciuti.Add(assistito);
								}
					
							}
				
						} else {
							assistito.IdPaziente = q.IdPaziente;
						}
					
					}

					return esenti;

				}

				/// <summary>
				/// Returns the first row whose tax code matches exactly (ordinal, case-sensitive)
				/// and that already has an id, or null if there is none.
				/// </summary>
				private PazienteEsenteReddito TrovaPazienteConId (List<PazienteEsenteReddito> esenti, String CodiceFiscale)
				{
					
					PazienteEsenteReddito risultato = null;
					
					foreach(PazienteEsenteReddito a in esenti) {
						
						if (a.CodiceFiscale.Equals(CodiceFiscale) && !String.IsNullOrEmpty(a.IdPaziente)) {							
							risultato = a;
							break;
						}
						
					}
					
					return risultato;
					
				}

				/// <summary>
				/// Returns the first row matching both the tax code and the source exemption code
				/// exactly, or null; that pair is the merge key used by AccorpaEsenti.
				/// </summary>
				private PazienteEsenteReddito TrovaPaziente (List<PazienteEsenteReddito> esenti, String CodiceFiscale, String CodiceEsenzione)
				{
					
					PazienteEsenteReddito risultato = null;
					
					foreach(PazienteEsenteReddito a in esenti) {
						
						if (a.CodiceFiscale.Equals(CodiceFiscale) && a.CodiceEsenzione.Equals (CodiceEsenzione)) {							
							risultato = a;
							break;
						}
						
					}
					
					return risultato;

				}

				/// <summary>
				/// The response element is looked up in the namespace bound to the p728 prefix,
				/// while its children are selected without a prefix, so they must be in no
				/// namespace. A missing child makes InnerText throw a NullReferenceException.
				/// </summary>
				private ListaPazientiPerRedditoResponse ParseListaPazientiPerRedditoResponse (String res)
        {
					
					XmlDocument doc = new XmlDocument ();
					doc.XmlResolver = null;
					doc.LoadXml (res);
					
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
					// Add some namespaces used in the file
					nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
					nsmgr.AddNamespace("p728", "http://ejbs");
					
					// This path has to match the reply exactly; any other body makes the node
					// null, and the next line throws.
					XmlNode listaEsentiPerRedditoReturn = doc.DocumentElement.SelectSingleNode("soapenv:Body/p728:listaEsentiPerRedditoResponse/listaEsentiPerRedditoReturn", nsmgr);
					
					ListaPazientiPerRedditoResponse r = new ListaPazientiPerRedditoResponse ();
					r.CodiceAsl = listaEsentiPerRedditoReturn.SelectSingleNode("codiceAsl").InnerText;
					r.CodiceErrore = listaEsentiPerRedditoReturn.SelectSingleNode ("codiceErrore").InnerText;
					r.CodiceRegione = listaEsentiPerRedditoReturn.SelectSingleNode ("codiceRegione").InnerText;
					r.DescrizioneErrore = listaEsentiPerRedditoReturn.SelectSingleNode ("descrizioneErrore").InnerText;
					r.CodiceFiscaleMedico = listaEsentiPerRedditoReturn.SelectSingleNode ("codiceFiscaleMedico").InnerText;
					r.UserId = listaEsentiPerRedditoReturn.SelectSingleNode ("userId").InnerText;
					
					// If the element is missing, the node is null and ParseAssistitiEsenti throws
					// on ChildNodes.
					XmlNode assistitiEsenti = listaEsentiPerRedditoReturn.SelectSingleNode("assistitiEsenti", nsmgr);
					
					r.Assistiti = ParseAssistitiEsenti(assistitiEsenti);

					return r;
        }

				/// <summary>
				/// Every child node of assistitiEsenti becomes one row, and each must have all the
				/// fields read below. By default XmlDocument drops insignificant whitespace, so
				/// indentation does not produce extra children.
				/// </summary>
				private List<PazienteEsenteReddito> ParseAssistitiEsenti (XmlNode assistitiEsenti)
				{
					List<PazienteEsenteReddito> a = new List<PazienteEsenteReddito>();
					
					foreach (XmlNode node in assistitiEsenti.ChildNodes) {
						
						PazienteEsenteReddito assistito = new PazienteEsenteReddito();
						assistito.CodiceAsl = node.SelectSingleNode("codiceAsl").InnerText;
						// Trailing spaces are removed because the code is later compared exactly
						// with literals such as "AL"; "AL " would match none of them.
						assistito.CodiceEsenzione = node.SelectSingleNode("codiceEsenzione").InnerText.TrimEnd();
						assistito.CodiceFiscale = node.SelectSingleNode("codiceFiscaleAss").InnerText;
						assistito.CodiceRegione = node.SelectSingleNode("codiceRegione").InnerText;
						assistito.Cognome = node.SelectSingleNode("cognome").InnerText;
						
						String dataA = node.SelectSingleNode("dataA").InnerText;					
						// Convert.ToDateTime parses using the current culture and throws a
						// FormatException on text it cannot read, which stops the whole import.
						assistito.DataA = Convert.ToDateTime(dataA);
						
						String dataDa = node.SelectSingleNode("dataDa").InnerText;
						assistito.DataDa = Convert.ToDateTime(dataDa);
						
						assistito.Nome = node.SelectSingleNode("nome").InnerText;

						a.Add(assistito);
						
					}
					
					return a;

				}

				/// <summary>
				/// Writes the file to a fixed name in the temp folder, overwriting any earlier
				/// copy, and returns its path. Each row of the list becomes a table row, and rows
				/// without a patient id get a red background.
				/// </summary>
				public string StampaListaSconosciuti(List<PazienteEsenteReddito> assistiti, bool StampaSoloSconosciuti)
				{
					string tempPath = System.IO.Path.GetTempPath();
					string fileName = Path.Combine (tempPath, "sconosciutireddito.html");
					// create a writer and open the file
					TextWriter tw = new StreamWriter (fileName);
					
					tw.WriteLine ("<html>");
					tw.WriteLine ("<head>");
					tw.WriteLine ("<meta http-equiv=\"content-type\" content=\"text/html; charset=ISO-8859-1\">");
					tw.WriteLine ("<title>Lista Sconosciuti</title>");
					tw.WriteLine ("</head>");
					tw.WriteLine ("<body>");
					tw.WriteLine ("<h1 style=\"text-align: center;\">Lista pazienti con Esenzione</h1>");
					tw.WriteLine ("<table style=\"text-align: left; width: 100%;\" border=\"1\" cellpadding=\"2\" cellspacing=\"2\">");
					tw.WriteLine ("<thead>");
					tw.WriteLine ("<tr>");
					tw.WriteLine ("<th>Codice Fiscale</th>");
					tw.WriteLine ("<th>Cognome</th>");
					tw.WriteLine ("<th>Nome</th>");
					tw.WriteLine ("<th>Esenzione</th>");
					tw.WriteLine ("<th>Data Inizio</th>");
					tw.WriteLine ("<th>Data Fine</th>");
					tw.WriteLine ("</tr>");
					tw.WriteLine ("</thead>");
					tw.WriteLine ("<tbody>");

					foreach (PazienteEsenteReddito s in assistiti) {
						// Se non conosciuto
						if (String.IsNullOrEmpty(s.IdPaziente))
						{
							tw.WriteLine ("<tr style=\"background-color: red;\">");
						}
						else
						{
							tw.WriteLine ("<tr>");
						}
										
						tw.WriteLine ("<td>" + s.CodiceFiscale + "</td>");
						// Names are HTML-encoded, while the tax code and exemption code are
						// written as they are.
						tw.WriteLine ("<td>" + System.Web.HttpUtility.HtmlEncode(s.Cognome) + "</td>");
						tw.WriteLine ("<td>" + System.Web.HttpUtility.HtmlEncode(s.Nome) + "</td>");
						tw.WriteLine ("<td>" + s.CodiceEsenzione + "</td>");
						// Start dates are written as day/month/year.
						tw.WriteLine ("<td>" + s.DataDa.ToString("dd/MM/yyyy") + "</td>");
						tw.WriteLine ("<td>" + s.DataA.ToString("dd/MM/yyy") + "</td>");

						tw.WriteLine ("</tr>");
					}
			
					tw.WriteLine ("</tbody>");
					tw.WriteLine ("</table>");
					
					tw.WriteLine ("</body>");
					tw.WriteLine ("</html>");

					// close the stream
					tw.Close();

					
					return fileName;
				}
    }

}
