/*
 * Manages patient attachment records: it adds files, links existing attachments to clinical
 * elements, edits notes and cloud ids, saves scanned images and deletes attachments. Added files
 * are copied to the temp folder and run through AllegatiUtils.ConvertIfNeeded, then copied into
 * the main attachments directory under a name derived from an MD5 of their content, and stored
 * through the attachments adapter. A multi-page group is kept by convention: the page 0 record
 * carries the element id and the user note, and each later page has its own id, with the element
 * id in Annotazione. The link methods find the next free page, move each attachment with
 * UpdateAllegato and call AggiustaPagine when CheckDelStory shows the attachment came from a
 * multi-record group. Most public methods catch and log exceptions and report failure as null,
 * false or an empty string rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using GestioneAllegatiLib.Tipi;
using log4net;
using System.IO;
using System.Drawing;
using Beans;
using Beans.Interface;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using System.Windows.Forms;
using PelvaFen;
using CommonLib;
using System.Security.Cryptography;
using System.Linq;
using Utility;
using MilleBridge;
using GestioneAllegatiLib.Properties;
using Logger;

namespace GestioneAllegatiLib
{
	/// <summary>
	/// Stateless apart from its adapters and settings, so one instance can serve repeated calls;
	/// every adapter shares the connection parameters passed to the constructor.
	/// </summary>
	public class LogicAggiunta
	{
		private ILog logger = LogManager.GetLogger(typeof(LogicAggiunta));
		/// <summary>
		/// Kept so that later calls can build extra helpers on the same database, such as
		/// PazienteBaseAdapter in CancellaAllegati and MilleDbStorage in SetOpzioniScanner.
		/// </summary>
		private DBConnectionParams pars;
		private IAllegatiAdapter<Allegato> adapterAllegati;
		private IDescrizioniAdapter<SOVP> adapterDiario;
		private ICertificatoAdapter<Certificato> adapterCertificati;
		private IAccertamentoPrescrAdapter<Accertamento> adapterAccertamenti;
		/// <summary>
		/// Used only in the constructor, to read the attachments directory.
		/// </summary>
		private LogicImpostazioni logicUtils;
		/// <summary>
		/// Passed to ConvertIfNeeded for incoming files and used to write every scanned image saved
		/// by SalvaAllegatoInImmagini.
		/// </summary>
		private LogicEncryption cryptLogic;
		/// <summary>
		/// Directory where attachment files are copied or written. It is read once here, so a later
		/// change to the main path setting only takes effect in a new instance.
		/// </summary>
		private string pathMw;

		public LogicAggiunta(DBConnectionParams dbPar, LogicImpostazioni imp, LogicEncryption encryptLogic)
		{
			pars = dbPar;
			adapterAllegati = new AllegatiAdapter(pars);
			adapterDiario = new DescrizioniAdpater(pars);
			adapterCertificati = new CertificatoAdapter(pars);
			adapterAccertamenti = new AccertamentoPrescrAdapter(pars);
			logicUtils = imp;
			cryptLogic = encryptLogic;
			// GetMainPath is called after logicUtils is assigned, so this line has to stay after
			// that assignment.
			pathMw = logicUtils.GetMainPath();
		}

		#region metodi di aggiunta

        /// <summary>
        /// Se scansione attivata, il chiamante deve essere già passato per
        /// la selezione da scanner / PC e deve essere arrivato qui forzando la gestione come 
        /// come se fosse un pdf.
        /// </summary>
        /// <param name="medico"></param>
        /// <param name="codicePaziente"></param>
        /// <param name="fileName"></param>
        /// <param name="notaAllegato"></param>
        /// <returns></returns>
        public Allegato AggiungiDaFileComeAllegatoAPaziente(IUser medico, string codicePaziente, string fileName, string notaAllegato, string idCloud = null)
		{
            // Works on a temp copy, so the conversion step never writes next to the caller's file.
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.AggiungiDaFileComeAllegatoAPaziente"); }

			Allegato allegatoRitornato = null;

			try
			{
				string rawFileName = Path.GetFileName(fileName);
				// The temp copy keeps the original file name, and the overwrite flag lets it
				// replace any earlier temp file with the same name.
				string newPath = Path.Combine(Path.GetTempPath(), rawFileName);
				if (!fileName.Equals(newPath))
				{
					File.Copy(fileName, newPath, true);
				}

				// Conversion may yield several files. Each one becomes a separate loose
				// attachment, and only the last one added is returned, while the earlier ones stay
				// stored.
				string[] newFiles = AllegatiUtils.ConvertIfNeeded(newPath, cryptLogic);
				if (newFiles != null)
				{
					foreach (string singleFile in newFiles)
					{
						// A null result from a later file overwrites an attachment returned by an
						// earlier file, so the return value reflects only the last file processed.
						allegatoRitornato = AggiungiAllegatoAPaziente(medico, codicePaziente, singleFile, notaAllegato, idCloud);

					}
				}
				// Only the temp copy is deleted here. When fileName already lies in the temp
				// folder, no copy is made, so this deletes the caller's file itself.
				File.Delete(newPath);
			}
			catch (Exception ex)
			{
				// On failure the method returns whatever was assigned before the exception: null,
				// or an attachment that was already stored.
				logger.Error(ex);
			}

			return allegatoRitornato;

		}

        /// <summary>
        /// Looks up and writes with the same concession lookup and the same "cart_concessioni_pip"
        /// reference as LinkAllegatiToConcessione, using the plan's id as the element id.
        /// </summary>
        public bool LinkAllegatiToPianoTerapeutico(PianoTerapeutico piano, List<ExtendedAttachment> allegati, IIdMw userId)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiToPianoTerapeutico"); }

            bool operazioneRiuscita = false;
            try
            {
                // The next page is the highest existing page plus one. For example, existing pages
                // 0, 1 and 2 give 3, and no existing records give 0, so the first incoming
                // attachment becomes the group head.
                int pagina = 0;
                List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdConcessione(piano.IdPazienteMw.IdStr, piano.Id);
                if (allegatiPregressi != null && allegatiPregressi.Count > 0)
                {
                    allegatiPregressi = allegatiPregressi.OrderByDescending(o => o.Pagina).ToList();
                    pagina = allegatiPregressi[0].Pagina + 1;
                }
                foreach (ExtendedAttachment eAtt in allegati)
                {
                    //Qui siamo soli, senza allegati pregressi
                    if (pagina == 0)
                    {
                        string annotazioneOld = eAtt.AllegatoOriginario.Annotazione;
                        // A non-blank annotation of exactly seven characters is replaced by a
                        // single space before it is written; blank annotations and annotations of
                        // any other length pass through unchanged.
                        if (!string.IsNullOrWhiteSpace(annotazioneOld) && annotazioneOld.Length == 7)
                        {
                            annotazioneOld = " ";
                        }
                        // False when the attachment's current id and reference are shared by more
                        // than one record, meaning it is being pulled out of a multi-page group.
                        bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
                        // The head record takes the element id as its id, with page 0 and the kept
                        // note, matching how AggiungiRefertoElementoClinico builds page 0.
                        adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, piano.Id, "cart_concessioni_pip", 0, annotazioneOld, userId, changeFileName);
                        //Riferimenti al file mancanti nel piano
                        if (!changeFileName)
                        {
                            // Promotes the lowest remaining page of the group the attachment left,
                            // so that group still has a page 0 head.
                            AggiustaPagine(eAtt, userId);
                        }
                        pagina++;
                    }
                    //Qui ci sono allegati, pregressi, devo metterli in fila
                    else
                    {
                        bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
                        // A non-head page gets a fresh id, and the element id goes in the
                        // annotation slot, which is how pages point back to their head.
                        adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_concessioni_pip", pagina, piano.Id, userId, changeFileName);
                        //Riferimenti al file mancanti nel piano
                        if (!changeFileName)
                        {
                            AggiustaPagine(eAtt, userId);
                        }
                        pagina++;
                    }
                }

                // Set whenever the loop completes; the counts returned by UpdateAllegato are
                // ignored. An empty list gives true with no writes.
                operazioneRiuscita = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return operazioneRiuscita;
        }
        /// <summary>
        /// Same page and head scheme as LinkAllegatiToPianoTerapeutico, keyed on the concession id.
        /// </summary>
        public bool LinkAllegatiToConcessione(Concessione conc, List<ExtendedAttachment> allegati, IIdMw userId)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiToConcessione"); }

            bool operazioneRiuscita = false;
            try
            {
                // Next page is the highest existing page plus one, or 0 when the concession has no
                // attachments.
                int pagina = 0;
                List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdConcessione(conc.IdPazienteMw.IdStr, conc.Id);
                if (allegatiPregressi != null && allegatiPregressi.Count > 0)
                {
                    allegatiPregressi = allegatiPregressi.OrderByDescending(o => o.Pagina).ToList();
                    pagina = allegatiPregressi[0].Pagina + 1;
                }
                foreach (ExtendedAttachment eAtt in allegati)
                {
                    //Qui siamo soli, senza allegati pregressi
                    if (pagina == 0)
                    {
                        string annotazioneOld = eAtt.AllegatoOriginario.Annotazione;
                        if (!string.IsNullOrWhiteSpace(annotazioneOld) && annotazioneOld.Length == 7)
                        {
                            annotazioneOld = " ";
                        }
                        bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
                        // The first attachment of an empty concession becomes the head: its id is
                        // the concession id, its page is 0, and it keeps its own note.
                        adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, conc.Id, "cart_concessioni_pip", 0, annotazioneOld, userId, changeFileName);
                        //Riferimenti mancanti di allegati al piano
                        if (!changeFileName)
                        {
                            AggiustaPagine(eAtt, userId);
                        }
                        pagina++;
                    }
                    //Qui ci sono allegati, pregressi, devo metterli in fila
                    else
                    {
                        bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
                        // Later attachments get fresh ids and carry the concession id in
                        // Annotazione.
                        adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_concessioni_pip", pagina, conc.Id, userId, changeFileName);
                        //Riferimenti mancanti ad allegati nel piano
                        if (!changeFileName)
                        {
                            AggiustaPagine(eAtt, userId);
                        }
                        pagina++;
                    }
                }

                // True as soon as the loop ends, whatever UpdateAllegato reported.
                operazioneRiuscita = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return operazioneRiuscita;
        }

		/// <summary>
		/// Same scheme under "cart_accert". It also records whether any row actually changed, so
		/// that the exam result can be flagged afterwards.
		/// </summary>
		public bool LinkAllegatiToAccertamento(Accertamento accertamento, List<ExtendedAttachment> allegati, IIdMw userId)
		{
			if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiToAccertamento"); }

			bool operazioneRiuscita = false;
			try
			{
				int pagina = 0;
				// Uses the exam-specific lookup to find existing pages for this patient and exam.
				List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIDAccertamento(accertamento.IdPazienteMw.IdStr, accertamento.Id);
				if (allegatiPregressi != null && allegatiPregressi.Count > 0)
				{
					allegatiPregressi = allegatiPregressi.OrderByDescending(o => o.Pagina).ToList();
					pagina = allegatiPregressi[0].Pagina + 1;
				}
				// Becomes true only if at least one UpdateAllegato call reports more than zero
				// affected rows.
				bool modificaRisultato = false;
				foreach (ExtendedAttachment eAtt in allegati)
				{
					//Qui siamo soli, senza allegati pregressi
					if (pagina == 0)
					{
						string annotazioneOld = eAtt.AllegatoOriginario.Annotazione;
						if (!string.IsNullOrWhiteSpace(annotazioneOld) && annotazioneOld.Length == 7)
						{
							annotazioneOld = " ";
						}
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Head case: the exam id becomes the attachment id at page 0, and the
						// checked note is kept.
						if (adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, accertamento.Id, "cart_accert", 0,
						                               annotazioneOld, userId, changeFileName) > 0)
						{
							modificaRisultato = true;
						}

						//Eliminazione dei riferimenti al file mancanti nel piano 
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
					//Qui ci sono allegati, pregressi, devo metterli in fila
					else
					{
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Later pages get fresh ids and carry the exam id as their annotation.
						if (adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_accert", pagina, accertamento.Id, userId,
						                               changeFileName) > 0)
						{
							modificaRisultato = true;
						}

						//Eliminazione dei riferimenti al file mancanti nel piano 
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
				}

				// Kept in its own try block, so a failure to flag the result is logged but the
				// linking still reports success.
				try
				{
					if (modificaRisultato)
					{
                        // The current short value is passed as the previous result;
                        // SetAllegatoInAccertamento does nothing unless that value is blank.
                        SetAllegatoInAccertamento(accertamento.IdPazienteMw, accertamento.Id, accertamento.ValoreBreve, userId);
					}
				}
				catch (Exception ex2)
				{
					logger.Error(ex2);
				}

				operazioneRiuscita = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return operazioneRiuscita;

		}

		/// <summary>
		/// Same head and page scheme as the other link methods, under the "cart_certif" reference
		/// and keyed on the certificate id.
		/// </summary>
		public bool LinkAllegatiToCertificato(Certificato cert, List<ExtendedAttachment> allegati, IIdMw userId)
		{
			if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiToCertificato"); }

			bool operazioneRiuscita = false;
			try
			{
				int pagina = 0;
				// Next page is the highest existing page plus one, or 0 when the certificate has
				// no attachments.
				List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdCertificato(cert.IdPazienteMw.IdStr, cert.Id);
				if (allegatiPregressi != null && allegatiPregressi.Count > 0)
				{
					allegatiPregressi = allegatiPregressi.OrderByDescending(o => o.Pagina).ToList();
					pagina = allegatiPregressi[0].Pagina + 1;
				}
				foreach (ExtendedAttachment eAtt in allegati)
				{
					//Qui siamo soli, senza allegati pregressi
					if (pagina == 0)
					{
						string annotazioneOld = eAtt.AllegatoOriginario.Annotazione;
						if (!string.IsNullOrWhiteSpace(annotazioneOld) && annotazioneOld.Length == 7)
						{
							annotazioneOld = " ";
						}
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Head record: certificate id, page 0, original note (a seven-character
						// note becomes a space).
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, cert.Id, "cart_certif", 0,
						                               annotazioneOld, userId, changeFileName);
						//Riferimenti mancanti di allegati al piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
					//Qui ci sono allegati, pregressi, devo metterli in fila
					else
					{
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Non-head page: fresh id, with the certificate id in the annotation
						// position.
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_certif", pagina, cert.Id, userId,
						                               changeFileName);
						//Riferimenti mancanti ad allegati nel piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
				}

				// Success means only that no exception occurred.
				operazioneRiuscita = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return operazioneRiuscita;
		}

		/// <summary>
		/// Links to an SOVP description under "cart_descriz"; the parameter named cert holds the
		/// description.
		/// </summary>
		public bool LinkAllegatiToDescrizione(SOVP cert, List<ExtendedAttachment> allegati, IIdMw userId)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiToDescrizione"); }

			bool operazioneRiuscita = false;
			try
			{
				int pagina = 0;
				// Next page is the highest existing page plus one, or 0 when the description has
				// no attachments.
				List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdDescrizione(cert.IdPazienteMw.IdStr, cert.Id);
				if (allegatiPregressi != null && allegatiPregressi.Count > 0)
				{
					allegatiPregressi = allegatiPregressi.OrderByDescending(o => o.Pagina).ToList();
					pagina = allegatiPregressi[0].Pagina + 1;
				}
				foreach (ExtendedAttachment eAtt in allegati)
				{
					//Qui siamo soli, senza allegati pregressi
					if (pagina == 0)
					{
						string annotazioneOld = eAtt.AllegatoOriginario.Annotazione;
						if (!string.IsNullOrWhiteSpace(annotazioneOld) && annotazioneOld.Length == 7)
						{
							annotazioneOld = " ";
						}
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Head record takes the description id at page 0.
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, cert.Id, "cart_descriz", 0,
						                               annotazioneOld, userId, changeFileName);
						//Riferimenti mancanti di allegati al piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
					//Qui ci sono allegati, pregressi, devo metterli in fila
					else
					{
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Later pages get fresh ids and point to the description through their
						// annotation.
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_descriz", pagina, cert.Id, userId,
						                               changeFileName);
						//Riferimenti mancanti ad allegati nel piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
				}

				// True whenever the loop finishes without an exception.
				operazioneRiuscita = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return operazioneRiuscita;

		}

		/// <summary>
		/// Same scheme under "cart_problemi", keyed on the problem id.
		/// </summary>
		public bool LinkAllegatiToProblema(Problema problema, List<ExtendedAttachment> allegati, IIdMw userId)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiToDescrizione"); }

			bool operazioneRiuscita = false;
			try
			{
				int pagina = 0;
				// Next page is the highest existing page plus one, or 0 when the problem has no
				// attachments.
				List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdProblema(problema.IdPazienteMw.IdStr, problema.Id);
				if (allegatiPregressi != null && allegatiPregressi.Count > 0)
				{
					allegatiPregressi = allegatiPregressi.OrderByDescending(o => o.Pagina).ToList();
					pagina = allegatiPregressi[0].Pagina + 1;
				}
				foreach (ExtendedAttachment eAtt in allegati)
				{
					//Qui siamo soli, senza allegati pregressi
					if (pagina == 0)
					{
						string annotazioneOld = eAtt.AllegatoOriginario.Annotazione;
						if (!string.IsNullOrWhiteSpace(annotazioneOld) && annotazioneOld.Length == 7)
						{
							annotazioneOld = " ";
						}
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Head record takes the problem id at page 0 and keeps the note.
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, problema.Id, "cart_problemi", 0,
						                               annotazioneOld, userId, changeFileName);
						//Riferimenti mancanti di allegati al piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
					//Qui ci sono allegati, pregressi, devo metterli in fila
					else
					{
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Later pages get fresh ids and carry the problem id as their annotation.
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_problemi", pagina, problema.Id, userId,
						                               changeFileName);
						//Riferimenti mancanti ad allegati nel piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
				}

				// Set regardless of the UpdateAllegato results.
				operazioneRiuscita = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return operazioneRiuscita;
		}

		/// <summary>
		/// Appends attachments as extra pages of an existing loose attachment, so the target's own
		/// id is the group id under "cart_immagini".
		/// </summary>
		public bool LinkAllegatiToAllegato(Allegato all, List<ExtendedAttachment> allegati, IIdMw userId)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiToAllegato"); }

			bool operazioneRiuscita = false;
			try
			{
				int pagina = 0;
				// Finds the target's existing pages by its id and the loose reference; next page
				// is the highest plus one.
				List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdElementoClinico(all.IdPazienteMw.IdStr, all.Id, "cart_immagini");
				if (allegatiPregressi != null && allegatiPregressi.Count > 0)
				{
					allegatiPregressi = allegatiPregressi.OrderByDescending(o => o.Pagina).ToList();
					pagina = allegatiPregressi[0].Pagina + 1;
				}
				foreach (ExtendedAttachment eAtt in allegati)
				{
					//Qui siamo soli, senza allegati pregressi
					if (pagina == 0)
					{
						string annotazioneOld = eAtt.AllegatoOriginario.Annotazione;
						if (!string.IsNullOrWhiteSpace(annotazioneOld) && annotazioneOld.Length == 7)
						{
							annotazioneOld = " ";
						}
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// pagina is always 0 in this branch, so this matches the head call in the
						// other link methods.
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, all.Id, "cart_immagini", pagina,
						                               annotazioneOld, userId, changeFileName);
						//Riferimenti mancanti di allegati al piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
					//Qui ci sono allegati, pregressi, devo metterli in fila
					else
					{
						bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
						// Extra pages get fresh ids and carry the target attachment's id in
						// Annotazione.
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_immagini", pagina, all.Id, userId,
						                               changeFileName);
						//Riferimenti mancanti ad allegati nel piano
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
						pagina++;
					}
				}

				// True whenever no exception occurs.
				operazioneRiuscita = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return operazioneRiuscita;
		}

		/// <summary>
		/// Detaches attachments into loose "cart_immagini" records at page 0 with a blank-space
		/// note, each under a fresh id.
		/// </summary>
		public bool LinkAllegatiInSciolti(List<ExtendedAttachment> allegati, IIdMw userId)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.LinkAllegatiInSciolti"); }

			bool operazioneRiuscita = false;
			try
			{
				foreach (ExtendedAttachment eAtt in allegati)
				{
					bool changeFileName = CheckDelStory(eAtt.AllegatoOriginario);
					// Any attachment currently under another reference is always moved.
					if (eAtt.AllegatoOriginario.Riferimento != "cart_immagini")
					{
						adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_immagini", 0, " ", userId, changeFileName);
						//Riferimenti mancanti ad allegati nei piani
						if (!changeFileName)
						{
							AggiustaPagine(eAtt, userId);
						}
					}
					else
					{
						// Already loose but part of a multi-record group: it is split out under a
						// new id, and the group it left is given a new head.
						if (!changeFileName)
						{
							adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_immagini", 0, " ", userId, changeFileName);
							AggiustaPagine(eAtt, userId);
						}
						else
						{
							// Already loose and alone under its id: it is rewritten only when
							// CheckRowid on the attachment's IdFascicolo returns more than one
							// record.
							if (adapterAllegati.CheckRowid(eAtt.AllegatoOriginario.IdPazienteMw.IdStr, eAtt.IdFascicolo, true).Count > 1)
							{
								adapterAllegati.UpdateAllegato(eAtt.AllegatoOriginario, MilleBridgeUtility.getUid6(), "cart_immagini", 0, " ", userId, true);
							}
						}
					} 
				}
				
				// Success means only that the loop completed.
				operazioneRiuscita = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return operazioneRiuscita;
		}

		/// <summary>
		/// Adds a file as one or more pages of a clinical element. It also backfills the group
		/// head's note when a page other than the head is added.
		/// </summary>
		public Allegato AggiungiFileConRiferimento(IUser medico, string codicePaziente, string fileName, string idAccertamento, RiferimentoAllegato rifAll, string nomeRiferimento, string notaAllegato, string idCloud = null)
		{
		    if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.AggiungiFileConRiferimento"); }

			Allegato allegatoRitornato = null;

			try
			{
				// Starts at -1 so that, with no existing records, the increment below makes the
				// first new file page 0 and therefore the head.
				int pagina = -1;
				string refTestuale = AllegatiUtils.GetRiferimentoTestuale(rifAll);
				List<Allegato> preSave = adapterAllegati.GetAllegatiByIdElementoClinico(codicePaziente, idAccertamento, refTestuale);
            	Allegato tmp = null;
				// Collects every id in the group, so the head can be told apart from later pages,
				// whose annotations hold ids.
				List<string> okIds = new List<string>();
				if (preSave != null)
				{
					foreach (Allegato save in preSave)
					{
						okIds.Add(save.Id);
						// Tracks the highest page. Example: existing pages 0 and 1 leave pagina at
						// 1, and the increment below makes the first new file page 2.
						if (save.Pagina > pagina)
						{
							pagina = save.Pagina;
						}
					}
					foreach (Allegato save in preSave)
					{
						// The first record whose annotation is not an id in the group is taken as
						// the head, since only the head keeps a free-text note.
						if (!okIds.Contains(save.Annotazione))
						{
							tmp = save;
							break;
						}
					}
				}
				pagina++;
				// A null, empty or missing path adds nothing, and the method returns null.
				if (!string.IsNullOrEmpty(fileName))
				{
					if (File.Exists(fileName))
					{
						string rawFileName = Path.GetFileName(fileName);
						string newPath = Path.Combine(Path.GetTempPath(), rawFileName);
						if (!fileName.Equals(newPath))
						{
							File.Copy(fileName, newPath, true);
						}
						string[] newFiles = AllegatiUtils.ConvertIfNeeded(newPath, cryptLogic);
						if (newFiles != null)
						{
							foreach (string singleFile in newFiles)
							{
								// Each converted file takes the next consecutive page, and only
								// the last added record is returned.
								allegatoRitornato = AggiungiRefertoElementoClinico(medico, codicePaziente, singleFile, notaAllegato, idAccertamento, pagina, rifAll, nomeRiferimento, idCloud);
								pagina++;
							}
						}
						// Only the temp copy is removed; when the source already lies in the temp
						// folder, this deletes the source.
						File.Delete(newPath);
					}
				}

				if (allegatoRitornato != null)
				{
					if (tmp != null)
					{
						// A returned record whose annotation differs from the note is a non-head
						// page, because only page 0 stores the note itself.
						if (allegatoRitornato.Annotazione != notaAllegato)
						{
							// The head's note is filled in only when it is empty; an existing head
							// note is never overwritten.
							if (string.IsNullOrEmpty(tmp.Annotazione))
							{
								tmp.Annotazione = notaAllegato;
								tmp.DataAggiornamento = DateTime.Now;
								adapterAllegati.Store(new List<Allegato>() { tmp }, false);
							}
						}
					}
				}
				
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return allegatoRitornato;


		}

		/// <summary>
		/// Creates one loose page 0 attachment for a file already prepared by the caller.
		/// </summary>
		private Allegato AggiungiAllegatoAPaziente(IUser medico, string paziente, string path, string nota, string idCloud = null)
		{
		    if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.AggiungiAllegato (file)"); }

			// Copies the file into the attachments directory under its content-hash name; an empty
			// result means the copy failed.
			string fileName = CopiaAllegatoInImmagini(path);
			if (!string.IsNullOrEmpty(fileName))
			{
				try
				{
					Allegato all = new Allegato();
					all.Id = MilleBridgeUtility.getUid6();
					// Draws new ids until CheckRowid finds no record with that id for this
					// patient.
					while (adapterAllegati.CheckRowid(paziente, all.Id).Count > 0)
					{
						all.Id = MilleBridgeUtility.getUid6();
					}

					all.IdPazienteMw = new IdMwPatient(paziente);
					all.DataInserimento = DateTime.Now;
					all.DataAggiornamento = all.DataInserimento;
					all.NomeFile = fileName;
					all.FullPathName = Path.Combine(pathMw, fileName);
					all.NomeDirectory = pathMw;
					// The type is chosen by the file name's ending, without checking for a dot, in
					// any letter case; every other ending is stored as generic.
					if (all.NomeFile.ToLowerInvariant().EndsWith("jpg") ||
						all.NomeFile.ToLowerInvariant().EndsWith("jpeg") ||
						all.NomeFile.ToLowerInvariant().EndsWith("png"))
					{
						all.Tipo = TipoAllegato.immagine;
					}
					else
					{
						all.Tipo = TipoAllegato.generico;
					}
					all.Riferimento = "cart_immagini";
					all.Annotazione = nota;
					all.Pagina = 0;
					all.IdMedico = medico.IdMw;
					all.Titolo = "Allegato al paziente";
					// Testo holds the optional cloud id, as AggiungiCloudId does later.
					all.Testo = idCloud;
					List<Allegato> listaAllegati = new List<Allegato>() { all };
					// Null is returned when Store reports failure, even though the copied file
					// stays in the directory.
					if (adapterAllegati.Store(listaAllegati, true))
					{
						return all;
					}
				}
				catch (Exception ex)
				{
					logger.Error(ex);
				}
			}
			else
			{
				logger.Warn("Allegato senza nome file: Impossibile aggiungerlo al db");
			}
			return null;
		}

		/// <summary>
		/// Builds one page of a clinical-element group. A page 0 record is the head, and other
		/// pages link to it through their annotation.
		/// </summary>
		private Allegato AggiungiRefertoElementoClinico(IUser medico, string paziente, string path, string nota, string idAccertamento, int pagina, RiferimentoAllegato rifAll, string titolo, string idCloud = null)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.AggiungiRefertoElementoClinico"); }

			string fileName = CopiaAllegatoInImmagini(path);
			if (!string.IsNullOrEmpty(fileName))
			{
				try
				{
					Allegato al = new Allegato();
					string refTestuale = AllegatiUtils.GetRiferimentoTestuale(rifAll);
					List<Allegato> preSave;
					// The head takes the element id itself as its id and stores the user note.
					if (pagina == 0)
					{
						al.Id = idAccertamento;
						al.Annotazione = nota;
					}
					else
					{
						al.Id = MilleBridgeUtility.getUid6();
						bool roll = true;
						// Draws new ids until no record with that id and reference already
						// occupies the requested page.
						while (roll)
						{
							preSave = adapterAllegati.GetAllegatiByIdElementoClinico(paziente, al.Id, refTestuale);
							bool isPresent = false;
							foreach (Allegato save in preSave)
							{
								if (save.Pagina == pagina)
								{
									isPresent = true;
								}
							}
							if (isPresent)
							{
								al.Id = MilleBridgeUtility.getUid6();
							}
							else
							{
								roll = false;
							}
						}
						// Non-head pages carry the element id here instead of the note;
						// AggiungiNota and AggiungiFileConRiferimento depend on this link.
						al.Annotazione = idAccertamento;
					}
					al.IdMedico = medico.IdMw;
					al.IdPazienteMw = new IdMwPatient(paziente);
					al.DataInserimento = DateTime.Now;
					al.DataAggiornamento = al.DataInserimento;
					
					al.FullPathName = Path.Combine(pathMw, fileName);
					al.NomeFile = fileName;
					// Derived from the combined path, so it equals pathMw unless fileName contains
					// a subdirectory.
					al.NomeDirectory = Path.GetDirectoryName(al.FullPathName);
					if (al.NomeFile.ToLowerInvariant().EndsWith("jpg") ||
						al.NomeFile.ToLowerInvariant().EndsWith("jpeg") ||
						al.NomeFile.ToLowerInvariant().EndsWith("png"))
					{
						al.Tipo = TipoAllegato.immagine;
					}
					else
					{
						al.Tipo = TipoAllegato.generico;
					}
					// The reference text comes from the enum value, so records written here match
					// the lookups made with the same conversion.
					al.Riferimento = refTestuale;
					al.Titolo = titolo;
					al.Pagina = pagina;
					al.Testo = idCloud;
					List<Allegato> listaAllegati = new List<Allegato>() { al };
					if (adapterAllegati.Store(listaAllegati, true))
					{
						return al;
					}
				}
				catch (Exception ex)
				{
					logger.Error(ex);
				}
			}
			return null;
		}


		/// <summary>
		/// Returns the stored file name, or an empty string on any failure such as an unreadable
		/// source.
		/// </summary>
		private string CopiaAllegatoInImmagini(string originalPath)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.CopiaAllegatoInImmagini"); }

			string newName = string.Empty;
			try
			{
				string extension = Path.GetExtension(originalPath);
				// Files with identical content get the same name, so several attachments, even
				// across patients, can point to one physical file.
				newName = md5calc(originalPath) + extension;
				// An existing file with that name is reused rather than overwritten, which is why
				// CancellaAllegati checks other references before deleting.
				if (!File.Exists(Path.Combine(pathMw, newName)))
				{
					File.Copy(originalPath, Path.Combine(pathMw, newName));
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				newName = "";
			}

			return newName;
		}

		#endregion
		#region funzioni di crittografia
		/// <summary>
		/// Returns the lowercase hex MD5 of the file content, grouped 8-4-4-4-12 like a GUID,
		/// giving 36 characters.
		/// </summary>
		private string md5calc(string filename)
		{
			using (var md5 = MD5.Create())
			{
				using (var stream = File.OpenRead(filename))
				{
					var hash = md5.ComputeHash(stream);
					// BitConverter separates bytes with dashes; removing them leaves 32 hex digits
					// for the substrings below.
					var hashStr = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
					hashStr = string.Format("{0}-{1}-{2}-{3}-{4}", 
						hashStr.Substring(0, 8), hashStr.Substring(8, 4), hashStr.Substring(12, 4), hashStr.Substring(16, 4), hashStr.Substring(20, 12));
					return hashStr;
				}
			}
			
		}

		#endregion
		#region funzioni sul metodo di aggiunta tradizionale

		/// <summary>
		/// Salva un'immagine nella dir delle immagini e ritorna il nome
		/// </summary>
		/// <param name="originalImage">L'immagine da salvare</param>
		/// <param name="formato"></param>
		/// <param name="includiPathCompleto">Se true ritorna il path con la directory, altrimenti solo il nome del file</param>
		/// <returns></returns>
		public string SalvaAllegatoInImmagini(Image originalImage, ScanningFormat formato, bool includiPathCompleto = false)
		{
			if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.SalvaAllegatoInImmagini"); }

			// A random GUID name with the extension set by the chosen format; it is regenerated
			// while a file of that name exists.
			string imgName = formato == ScanningFormat.pdf ? Guid.NewGuid().ToString() + ".pdf" : Guid.NewGuid().ToString() + ".jpg";
			string path = string.Empty;
			try
			{
				while (File.Exists(Path.Combine(pathMw, imgName)))
				{
					imgName = formato == ScanningFormat.pdf ? Guid.NewGuid().ToString() + ".pdf" :
					                                          	Guid.NewGuid().ToString() + ".jpg";
				}

				using (MemoryStream ms = new MemoryStream())
				{
					// The image is always encoded as JPEG first; the PDF case wraps those JPEG
					// bytes.
					originalImage.Save(ms, ImageFormat.Jpeg);
					ms.Position = 0;

					path = Path.Combine(pathMw, imgName);

					// Only the pdf and jpg formats write a file. For any other format, nothing is
					// written, yet the generated name or path is still returned.
					if (formato == ScanningFormat.pdf)
					{
						byte[] buffert = ms.GetBuffer();
						byte[] buffertPdf = new PdfRenderEngine().ConvertImgToPdf(buffert);
						// Every scanned file is written through the encryption logic instead of
						// being saved directly.
						using (MemoryStream ms2 = new MemoryStream(buffertPdf))
							cryptLogic.EncryptFile(ms2, path);
					}
					else if (formato == ScanningFormat.jpg)
					{
						cryptLogic.EncryptFile(ms, path);
					}
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				imgName = "";
				path = "";
			}

			// On error both values are empty, so the caller gets an empty string whichever form
			// was requested.
			if (includiPathCompleto)
			{
				imgName = path;
			}

			return imgName;
		}

        /// <summary>
        /// Salva un'array di immagini nella dir delle immagini e ritorna il nome
        /// </summary>
        /// <param name="originalImages">Array di Immagini da salvare</param>
        /// <param name="formato"></param>
        /// <param name="includiPathCompleto">Se true ritorna il path con la directory, altrimenti solo il nome del file</param>
        /// <returns></returns>
        public string SalvaAllegatoInImmagini(Image[] originalImages, ScanningFormat formato, bool includiPathCompleto = false)
        {
            // Combines several images into a single PDF file.
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.SalvaAllegatoInImmagini"); }

            string imgName = formato == ScanningFormat.pdf ? Guid.NewGuid().ToString() + ".pdf" : Guid.NewGuid().ToString() + ".jpg";
            string path = null;
            try
            {
                while (File.Exists(Path.Combine(pathMw, imgName)))
                {
                    // A GUID name with the format's extension, regenerated until unused in the
                    // attachments directory.
                    imgName = formato == ScanningFormat.pdf ? Guid.NewGuid().ToString() + ".pdf" : Guid.NewGuid().ToString() + ".jpg";
                }

                List<byte[]> cBytes = new List<byte[]>();
                path = Path.Combine(pathMw, imgName);
                foreach (Image oImg in originalImages)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // Each image is drawn into a new Bitmap before JPEG encoding, and the
                        // Bitmap is disposed straight after.
                        using (Bitmap btmp = new Bitmap(oImg))
                        {
                            btmp.Save(ms, ImageFormat.Jpeg);
                        }
                        cBytes.Add(ms.GetBuffer());
                    }
                }
                // The output is always built by ConvertImgToPdf, so the format only picks the
                // extension.
                byte[] buffertPdf = new PdfRenderEngine().ConvertImgToPdf(cBytes);
                using (MemoryStream ms3 = new MemoryStream(buffertPdf))
                    cryptLogic.EncryptFile(ms3, path);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                imgName = "";
                path = "";
            }
            // Returns the full path when requested, or an empty string after an error.
            if (includiPathCompleto)
            {
                imgName = path;
            }
            return imgName;
        }

		/// <summary>
		/// Writes a note on the head record of the group that attachment a belongs to.
		/// </summary>
		public bool AggiungiNota(Allegato a, string nota)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.AggiungiNota"); }

			if (a == null) return false;

			try
			{
				// A page 0 record is itself the head, so the note is written on it directly.
				if (a.Pagina == 0)
				{
					///Un solo allegato
					a.Annotazione = nota;
                    a.DataAggiornamento = DateTime.Now;
					return adapterAllegati.Store(new List<Allegato>() {a}, false);
				}
				/// Caso di foto multple ma selezionata solo la prima.
				Allegato all = null;
				List<Allegato> all2 = null;
				// For a non-head page, Annotazione holds the head's id, so records with that id
				// are looked up first.
				all2 = adapterAllegati.CheckRowid(a.IdPazienteMw.IdStr, a.Annotazione, false);
				bool found = false;
				if (all2 != null)
				{
					if (all2.Count == 0)
					{
						found = false;
					}
					else
					{
						found = true;
					}
				}
				else
				{
					found = false;
				}
				if (found)
				{
					// Picks the lowest-page record; the 99999 starting value means a record with a
					// page at or above it is never chosen.
					int minpagina = 99999;
					foreach (Allegato item in all2)
					{
						if (item.Pagina < minpagina)
						{
							minpagina = item.Pagina;
							all = item;
						}
					}
				}
				else
				{
					// Fallback when nothing matches the annotation: search by the attachment's own
					// id and reference instead.
					all2 = adapterAllegati.GetAllegatiByIdElementoClinico(a.IdPazienteMw.IdStr, a.Id, a.Riferimento);
					if (all2 != null && all2.Count > 0)
					{
						int minpagina = 99999;
						foreach (Allegato item in all2)
						{
							if (item.Pagina < minpagina)
							{
								minpagina = item.Pagina;
								all = item;
							}
						}
					}
				}
                // No record found in either lookup leaves all null, and false is returned without
                // writing.
                if (all != null)
                {
                    all.Annotazione = nota;
                    all.DataAggiornamento = DateTime.Now;
                    return adapterAllegati.Store(new List<Allegato>() { all }, false);
                }
				
				    
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				return false;
			}
			return false;
		}

        /// <summary>
        /// Stores the cloud id in Testo, the same field the add methods fill from idCloud, and
        /// refreshes the update time.
        /// </summary>
        public bool AggiungiCloudId(Allegato a, string cloudId)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.AggiungiCloudId"); }

            if (a == null) return false;

            try
            {
                a.Testo = cloudId;
                a.DataAggiornamento = DateTime.Now;
                return adapterAllegati.Store(new List<Allegato>() { a }, false);

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return false;
        }

		/// <summary>
		/// Gives a group a page 0 head again after one of its records has been moved or deleted.
		/// </summary>
		public bool AggiustaPagine(ExtendedAttachment alExt, IIdMw userId)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.AggiustaPagine"); }

			bool operazioneRiuscita = false;
			try
			{
				string annotazione = alExt.AllegatoOriginario.Annotazione;
				string refTestuale = null;
				// Without a reference value, the lookup is made with a null reference text.
				if (alExt.Riferimento.HasValue)
				{
					refTestuale = AllegatiUtils.GetRiferimentoTestuale(alExt.Riferimento.Value);
				}
				List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdElementoClinico(alExt.AllegatoOriginario.IdPazienteMw.IdStr, alExt.IdFascicolo, refTestuale);
				if (allegatiPregressi != null && allegatiPregressi.Count > 0)
				{
					// The lowest remaining page is promoted to page 0, keeps the group id
					// IdFascicolo and receives the moved record's annotation.
					allegatiPregressi = allegatiPregressi.OrderBy(o => o.Pagina).ToList();
					Allegato allegato = allegatiPregressi[0];
					/*
					 * Se non si mettera la pagina 0 non verrà fatto a monte il controllo di aggiungere la nota perchè
					 * il rowid è di tipo <id personale><pagina>
					 * Quindi in pratica si laverebbero via le note!
					 */
					if (string.IsNullOrEmpty(annotazione))
					{
						annotazione = " ";
					}
					adapterAllegati.UpdateAllegato(allegato, alExt.IdFascicolo, allegato.Riferimento, 0, annotazione, userId, true);
				}

			    // True even when no remaining records were found, because that case needs no
			    // change.
			    operazioneRiuscita = true;
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				operazioneRiuscita = false;
			}

			return operazioneRiuscita;
		}

		/// <summary>
		/// Returns true when at most one record shares this attachment's id and reference, and
		/// false for a multi-record group. It does not catch exceptions, so callers' try blocks
		/// handle lookup failures.
		/// </summary>
		public bool CheckDelStory(Allegato alExt)
		{
			bool goodStory = true;
			List<Allegato> allegatiPregressi = adapterAllegati.GetAllegatiByIdElementoClinico(alExt.IdPazienteMw.IdStr, alExt.Id, alExt.Riferimento);
			if (allegatiPregressi != null && allegatiPregressi.Count > 1)
			{
				goodStory = false;
			}
			return goodStory;
		}


		/// <summary>
		/// Deletes attachment records and, when no other record still needs the file, the file on
		/// disk, asking the user when other patients use it.
		/// </summary>
		public bool CancellaAllegati(List<ExtendedAttachment> allegati, IUser utente)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.CancellaAllegati"); }

			bool operazioneRiuscita = false;
			try
			{
				foreach (ExtendedAttachment eAtt in allegati)
				{
					Allegato all = eAtt.AllegatoOriginario;
					string nota = all.Annotazione;
					RiferimentoAllegato riferimento = AllegatiUtils.GetRiferimento(all.Riferimento);
					bool goodStory = true;
					goodStory = CheckDelStory(eAtt.AllegatoOriginario);
					// The group flag goes to Delete; anything but at least one deleted row skips
					// the rest for this attachment.
					if (adapterAllegati.Delete(new List<Allegato>() { all }, utente.IdMw, goodStory) >= 1)
					{
						// Deleting from a multi-record group leaves it without a head, so one is
						// promoted.
						if (!goodStory)
						{
							AggiustaPagine(eAtt, utente.IdMw);
						}
						// With duplicates present, the physical file is always kept.
						if (eAtt.Duplicati == null || eAtt.Duplicati.Count == 0)
						{
							bool flagEliminazione = false;
							flagEliminazione = File.Exists(all.FullPathName);
							if (flagEliminazione)
							{
								string elencoPazienti = string.Empty;
								List<string> ids = new List<string>();
								// Looks up records of the same doctor with the same file name,
								// since content-hash names let patients share files.
								foreach (Allegato alFiglio in adapterAllegati.GetAllegatiByIndirizzo(null, all.IdMedico.IdStr, null, null, all.NomeFile))
								{
									// Collects each other patient id once.
									if (alFiglio.IdPazienteMw != all.IdPazienteMw && !ids.Exists(delegate(string ele)
									                                                             	{
									                                                             		return
									                                                             			ele.Equals(
									                                                             				alFiglio.
									                                                             					IdPazienteMw.
									                                                             					IdStr);
									                                                             	}))
									{
										ids.Add(alFiglio.IdPazienteMw.IdStr);
									}
								}
								if (ids.Count > 0)
								{
									foreach (string id in ids)
									{
										IPazienteBase pat = new PazienteBaseAdapter(pars).GetPatientFromId(id);
										if (pat != null)
											elencoPazienti += pat.Cognome + " " + pat.Nome + Environment.NewLine;
										flagEliminazione = true;
									}

									// Answering anything but Yes keeps the file, removing only the
									// current patient's record.
									if (MessageBox.Show("Trovato il riferimento al file anche nei pazienti " + elencoPazienti +
									                    System.Environment.NewLine + "Devo eliminare il file?" +
									                    System.Environment.NewLine + System.Environment.NewLine +
									                    "- Scegliendo SI l'allegato non sarà più disponibile per i pazienti elencati" +
									                    System.Environment.NewLine + "- Scegliendo NO verrà eliminato il riferimento al file dal paziente corrente, ma resterà disponibile per i pazienti elencati",
									                    "Millewin", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
									{
										flagEliminazione = false;
									}
								}
								try
								{
									// The single & evaluates both sides; deletion needs a
									// non-empty path and the flag still set.
									if (!string.IsNullOrEmpty(all.FullPathName) & flagEliminazione)
									{
										File.Delete(all.FullPathName);
									}
								}
								catch (Exception ex)
								{
									logger.Error(ex);
								}
							}
						}
						// Once any attachment is deleted the result stays true, even if later ones
						// fail without throwing.
						operazioneRiuscita = true;
					}
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				operazioneRiuscita = false;
			}

			return operazioneRiuscita;
		}

		/// <summary>
		/// Points an attachment at new files: the first name replaces the original's file, and each
		/// further name becomes an extra attachment. Example: three names with a changed first name
		/// return the updated original plus up to two new records.
		/// </summary>
		public List<Allegato> CambiaNomeAllegato(Allegato allOriginale, string[] nomiFileConEstensione, IUser medicoLoggato)
		{
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicAggiunta.CambiaNomeAllegato"); }

			if (nomiFileConEstensione == null)
				return null;
			if (nomiFileConEstensione.Length == 0)
				return null;

			List<Allegato> allegatiRitornati = new List<Allegato>();
			try
			{
				List<Allegato> objSalvare = new List<Allegato>();
				if (nomiFileConEstensione.Length >= 1)
				{
					string rawFileName = Path.GetFileName(nomiFileConEstensione[0]);
					// An unchanged first name is returned as is and is not written again.
					if (rawFileName != allOriginale.NomeFile)
					{
						allOriginale.NomeFile = rawFileName;
						allOriginale.NomeDirectory = Path.GetDirectoryName(nomiFileConEstensione[0]);
						allOriginale.FullPathName = nomiFileConEstensione[0];
						allOriginale.IdMedico = medicoLoggato.IdMw;
						allOriginale.DataAggiornamento = DateTime.Now;
						objSalvare.Add(allOriginale);
					}
					else
					{
						allegatiRitornati.Add(allOriginale);
					}
				}
				if (nomiFileConEstensione.Length > 1)
				{
					for (int i = 1; i < nomiFileConEstensione.Length; i++)
					{
						// Loose originals spawn new loose attachments; any other original spawns
						// exam pages keyed by the original's annotation, which serves as both
						// element id and note.
						if (allOriginale.Riferimento == "cart_immagini")
						{
							Allegato newAllegato = this.AggiungiDaFileComeAllegatoAPaziente(medicoLoggato,
																							allOriginale.IdPazienteMw.IdStr,
																							nomiFileConEstensione[i],
																							allOriginale.Annotazione);
							if (newAllegato != null)
							{
								objSalvare.Add(newAllegato);
							}
						}
						else
						{
							Allegato newAllegato = this.AggiungiFileConRiferimento(medicoLoggato,
																				   allOriginale.IdPazienteMw.IdStr,
																				   nomiFileConEstensione[i],
																				   allOriginale.Annotazione,
																				   RiferimentoAllegato.accertamenti,
																				   allOriginale.Titolo,
																				   allOriginale.Annotazione);
							if (newAllegato != null)
							{
								objSalvare.Add(newAllegato);
							}
						}
					}
				}
				if (objSalvare.Count > 0)
				{
					// New records were already stored by their add methods and are stored again
					// here with the edited original. If this Store fails, none of them are
					// returned.
					if (adapterAllegati.Store(objSalvare, false))
					{
						allegatiRitornati.AddRange(objSalvare);
					}
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}

			return allegatiRitornati;
		}

        /// <summary>
        /// Saves the non-blank scanner settings as user options. Retro is always written, as the
        /// integer value of its enum.
        /// </summary>
        public void SetOpzioniScanner(ScanProperties sp, string userid)
        {
            try
            {
                using (MilleDbStorage miLib = new MilleDbStorage(pars))
                {
                    List<KeyValuePair<string, string>> listaDaInserire = new List<KeyValuePair<string, string>>();
                    if (!string.IsNullOrWhiteSpace(sp.Color))
                        listaDaInserire.Add(new KeyValuePair<string, string>("ScanColor", sp.Color));
                    if (!string.IsNullOrWhiteSpace(sp.Dim))
                        listaDaInserire.Add(new KeyValuePair<string, string>("ScanDimension", sp.Dim));
                    if (!string.IsNullOrWhiteSpace(sp.Dpi))
                        listaDaInserire.Add(new KeyValuePair<string, string>("ScanDpi", sp.Dpi));
                    if (!string.IsNullOrWhiteSpace(sp.Size))
                        listaDaInserire.Add(new KeyValuePair<string, string>("ScanSize", sp.Size));

                    listaDaInserire.Add(new KeyValuePair<string, string>("ScanRetro", ((int)sp.Retro).ToString()));

                    if (listaDaInserire.Count > 0)
                    {
                        miLib.SetUserOpzioni(userid, listaDaInserire);
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures are logged as warnings and not reported to the caller.
                logger.Warn(ex);
            }

        }


        /// <summary>
        /// Flags an exam result as having an attachment, but only when all ids are present and no
        /// previous result is set.
        /// </summary>
        public void SetAllegatoInAccertamento(IIdMw idPaziente, string idAccertamento, string risultatoPrecedente, IIdMw idMwUser)
        {
            if (idPaziente == null) return;
            if (string.IsNullOrWhiteSpace(idAccertamento)) return;
            if (idMwUser == null) return;
            // Any existing previous result stops the call, so the adapter always receives a blank
            // previous value.
            if (!string.IsNullOrWhiteSpace(risultatoPrecedente)) return;

            adapterAccertamenti.AggiungiAllegatoARisultato(idPaziente, idAccertamento, risultatoPrecedente, idMwUser);
        }

		#endregion
	}
}
