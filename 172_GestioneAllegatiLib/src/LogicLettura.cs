/*
 * Reads a patient's or doctor's attachment records through database adapters and turns them into
 * ExtendedAttachment objects. Each object is enriched with the clinical record it points to (exam,
 * description, problem, certificate, therapy plan or concession) and a display date. The
 * constructor builds every adapter from one DBConnectionParams and caches the main path and saved
 * paths, which every ExtendedAttachment built here receives. In GetAllegati,
 * trasformaInExtendendEOrdina sorts folders by display date and uses checkFascicolo to slot each
 * page next to its parent folder, while CheckDictionaryDuplicati keeps one entry per file name.
 * Most methods log and swallow exceptions, returning the null or empty default they started with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using GestioneAllegatiLib.Tipi;
using Utility;
using MilleBridge;
using Interface = Beans.Interface;

namespace GestioneAllegatiLib
{
    public class LogicLettura
    {
        /// <summary>
        /// Every method checks IsDebugEnabled before its entry trace, so the Debug call is skipped
        /// when debug logging is off.
        /// </summary>
        private log4net.ILog logger = log4net.LogManager.GetLogger(typeof(LogicLettura));
        /// <summary>
        /// One set of connection parameters feeds every adapter built in the constructor.
        /// GetOpzioniScanner also reuses it to open its own MilleDbStorage.
        /// </summary>
        private DBConnectionParams pars = null;

        /// <summary>
        /// Each adapter is created once in the constructor over the same pars. Lookups below pass
        /// the patient id as the string IdPazienteMw.IdStr.
        /// </summary>
        private IAllegatiAdapter<Allegato> adapterAllegati;
        private IAccertamentoPrescrAdapter<Accertamento> adapterAccertamenti;
        private IDescrizioniAdapter<SOVP> adapterDiario;
        private IProblemaPrescrAdapter<Problema> adapterProblemi;
        private ICertificatoAdapter<Certificato> adapterCertificati;
        private IPianiTerapeuticiAdapter<PianoTerapeutico> adapterPiani;
        private IPatientAdapter<IPaziente> patBridgeAdapter;
        private IUserAdapter<Beans.IUser> userBridgeAdapter;
        private IConcessioniAdapter<Concessione> adapterConcessioni;
        /// <summary>
        /// Only read in the constructor, to obtain mainPath and paths.
        /// </summary>
        private LogicImpostazioni logicUtils;
        /// <summary>
        /// Only its MaxSize is read, in CompletaInfoAllegatiNonSuCloud, to drop files that are too
        /// large.
        /// </summary>
        private LogicCloud cloudLogic;

        /// <summary>
        /// Captured once at construction and handed to every ExtendedAttachment built here. A later
        /// change in the settings is not seen by an existing instance.
        /// </summary>
        private string mainPath;
        /// <summary>
        /// Holds whatever list SavedPaths returned at construction. It is passed, together with
        /// mainPath, to each ExtendedAttachment constructor.
        /// </summary>
        private List<string> paths;

        /// <summary>
        /// logicUtils must be assigned before GetMainPath and SavedPaths are called. Moving those
        /// two lines up would throw a NullReferenceException, and a null imp throws here too.
        /// </summary>
        public LogicLettura(DBConnectionParams dbPar, LogicImpostazioni imp, LogicCloud cloudLogica)
        {
            this.pars = dbPar;
            this.adapterAllegati = new AllegatiAdapter(pars);
            this.adapterAccertamenti = new AccertamentoPrescrAdapter(pars);
            this.adapterDiario = new DescrizioniAdpater(pars);
            this.adapterProblemi = new ProblemaPrescrAdapter(pars);
            this.adapterCertificati = new CertificatoAdapter(pars);
            this.adapterPiani = new PianiTerapeuticiAdapter(pars);
            this.patBridgeAdapter = new PazienteAdapter(pars);
            this.userBridgeAdapter = new UserAdapter(pars);
            this.adapterConcessioni = new ConcessioniAdapter(pars);
            this.logicUtils = imp;
            this.cloudLogic = cloudLogica;
            this.mainPath = logicUtils.GetMainPath();
            this.paths = this.logicUtils.SavedPaths();
        }
        
        #region Liste

        /// <summary>
        /// Loads the patient's split and single attachments (limit is passed straight to the
        /// adapter) and the patient's folders, then merges them into one ordered list. Both loaders
        /// return null on failure, and the merge accepts null lists. If the merge throws, the
        /// caller gets an empty list, never null.
        /// </summary>
        public List<ExtendedAttachment> GetAllegati(string codicePaziente, int limit = 0)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegati"); }
            List<ExtendedAttachment> listaAll = new List<ExtendedAttachment>();
            try
            {
                List<Allegato> lstAllegatiPaziente = GetAllegatiPaziente(codicePaziente, limit);
                List<Allegato> lstFascicoli = GetFascicoliPaziente(codicePaziente);
                listaAll = trasformaInExtendendEOrdina(lstAllegatiPaziente, lstFascicoli);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return listaAll;
        }
        
        /// <summary>
        /// Queries by doctor id only, with no patient filter, for split and single attachments.
        /// Unlike GetAllegati, the result is neither sorted nor deduplicated, and no linked
        /// clinical record or display date is looked up.
        /// </summary>
        public List<ExtendedAttachment> GetAllegatiMedico(string idMedico)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatiMedico"); }
            List<ExtendedAttachment> lstAllMedico = new List<ExtendedAttachment>();
            try
            {
                List<Allegato> lstAllegatiMedico = new List<Allegato>();
                // The inner try makes an adapter failure yield an empty list instead of reaching
                // the outer handler.
                try
                {
                    List<TipoAllegato> tipiAllegato = new List<TipoAllegato>();
                    tipiAllegato.Add(TipoAllegato.splittato);
                    tipiAllegato.Add(TipoAllegato.unico);
                    lstAllegatiMedico = this.adapterAllegati.GetAllegati(null, idMedico, null, tipiAllegato);
                }
                catch (Exception ex)
                {
                    logger.Error(ex); 
                }
                if (lstAllegatiMedico != null && lstAllegatiMedico.Count > 0)
                {
                    foreach (Allegato a in lstAllegatiMedico)
                    {
                        lstAllMedico.Add(new ExtendedAttachment(a, mainPath, paths));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return lstAllMedico;
        }
        
        /// <summary>
        /// Deduplicates by AllegatoOriginario.NomeFile with ordinal, case-sensitive keys. The first
        /// item with a given name is stored and true is returned so the caller adds it. A later
        /// item with the same name is handed to the first one's AggiungiDuplicato, and false is
        /// returned so the caller skips it. Example: two attachments both named x.pdf give true,
        /// then false. The dictionary lives for a whole merge, so deduplication spans folders and
        /// pages. A null NomeFile makes the Dictionary throw ArgumentNullException.
        /// </summary>
        private bool CheckDictionaryDuplicati(Dictionary<string, ExtendedAttachment> allegatiUnivoci, ExtendedAttachment a)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.CheckDictionaryDuplicati"); }
            bool aggiungi = false;
            if (allegatiUnivoci.ContainsKey(a.AllegatoOriginario.NomeFile))
            {
                allegatiUnivoci[a.AllegatoOriginario.NomeFile].AggiungiDuplicato(a);
                aggiungi = false;
            }
            else
            {
                allegatiUnivoci.Add(a.AllegatoOriginario.NomeFile, a);
                aggiungi = true;
            }
            return aggiungi;
        }

        /// <summary>
        /// Treats figlio as a child of padre when its Annotazione equals padre's own Id, equals
        /// padre's non-empty IdFascicolo, or equals the Id of any of padre's duplicates. Any
        /// exception yields false.
        /// </summary>
        private bool checkIfFiglio(ExtendedAttachment padre, Beans.Allegato figlio)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.checkIfFiglio"); }
            bool esito = false;
            try
            {
                // This first test has no empty check, so a null Annotazione matches a parent whose
                // Id is also null.
                if (figlio.Annotazione == padre.AllegatoOriginario.Id) { esito = true; }
                else if (!string.IsNullOrEmpty(figlio.Annotazione) && figlio.Annotazione == padre.IdFascicolo) { esito = true; }
                else if (padre.Duplicati != null && padre.Duplicati.Count > 0)
                {
                    foreach (ExtendedAttachment dup in padre.Duplicati)
                    {
                        if (figlio.Annotazione == dup.AllegatoOriginario.Id)
                        {
                            esito = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return esito;
        }

        /// <summary>
        /// Decides where allegatoDaInserire goes in allegatiInseriti and returns the index. The
        /// value -1 means an identical entry (same patient, Id, page and type) is already there, so
        /// the caller skips it. A value from 0 to Count is a real insert position. Count+1 means no
        /// parent or sibling was found yet. A null list returns 0. The method also has side
        /// effects: it sets HasFiglio on the parent and on the new item when pages follow it, and
        /// copies the parent Id into the new item's IdFascicolo.
        /// </summary>
        private int checkFascicolo(List<ExtendedAttachment> allegatiInseriti, ExtendedAttachment allegatoDaInserire)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.checkFascicolo"); }
            bool trovato = false;
            int indiceRitorno = -1;
            try
            {
                // The scan runs front to back, so the first matching parent or sibling decides the
                // position, except in the duplicates branch, which does not stop.
                for (int i = 0; i < allegatiInseriti.Count; i++)
                {
                    //Trovato originario
                    if (allegatiInseriti[i].AllegatoOriginario.IdPazienteMw.IdStr == allegatoDaInserire.AllegatoOriginario.IdPazienteMw.IdStr && allegatiInseriti[i].AllegatoOriginario.Id == allegatoDaInserire.AllegatoOriginario.Id && allegatiInseriti[i].AllegatoOriginario.Pagina == allegatoDaInserire.AllegatoOriginario.Pagina && allegatiInseriti[i].AllegatoOriginario.Tipo == allegatoDaInserire.AllegatoOriginario.Tipo)
                    {
                        trovato = true;
                        break;
                    }
                    else if (allegatiInseriti[i].AllegatoOriginario.IdPazienteMw.IdStr == allegatoDaInserire.AllegatoOriginario.IdPazienteMw.IdStr && allegatiInseriti[i].AllegatoOriginario.Riferimento == allegatoDaInserire.AllegatoOriginario.Riferimento)
                    {
                        // The item at i is the parent, because the new item's Annotazione points
                        // to its Id.
                        if (allegatiInseriti[i].AllegatoOriginario.Id == allegatoDaInserire.AllegatoOriginario.Annotazione)
                        {
                            allegatiInseriti[i].HasFiglio = true;
                            allegatoDaInserire.IdFascicolo = allegatiInseriti[i].AllegatoOriginario.Id;
                            // The parent sorts after this page, so the page is inserted before the
                            // parent and marked as having a follower.
                            if (allegatiInseriti[i].AllegatoOriginario.Pagina > allegatoDaInserire.AllegatoOriginario.Pagina)
                            {
                                indiceRitorno = i;
                                allegatoDaInserire.HasFiglio = true;
                                break;
                            }
                            else if (allegatiInseriti[i].AllegatoOriginario.Pagina > allegatoDaInserire.AllegatoOriginario.Pagina) { break; }
                            else
                            {
                                // Tentatively inserts right after the parent, then looks at the
                                // neighbour to see whether an earlier sibling page must be
                                // skipped.
                                indiceRitorno = i + 1;
                                if (indiceRitorno < allegatiInseriti.Count && allegatiInseriti[indiceRitorno].AllegatoOriginario.IdPazienteMw.IdStr == allegatoDaInserire.AllegatoOriginario.IdPazienteMw.IdStr && allegatiInseriti[indiceRitorno].AllegatoOriginario.Riferimento == allegatoDaInserire.AllegatoOriginario.Riferimento && allegatiInseriti[indiceRitorno].IdFascicolo == allegatoDaInserire.IdFascicolo)
                                {
                                    // This continue resumes the outer for loop with the next i.
                                    // The scan then walks forward over sibling pages with lower
                                    // numbers. Example: folder at 0 with pages 1 and 3 after it;
                                    // page 2 passes page 1, stops before page 3, gets index 2 and
                                    // HasFiglio.
                                    if (allegatiInseriti[indiceRitorno].AllegatoOriginario.Pagina < allegatoDaInserire.AllegatoOriginario.Pagina) { continue; }
                                    else
                                    {
                                        allegatoDaInserire.HasFiglio = true;
                                        break;
                                    }
                                }
                                // No sibling follows, so the page goes right after the parent.
                                break;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(allegatoDaInserire.IdFascicolo) && allegatoDaInserire.IdFascicolo== allegatiInseriti[i].IdFascicolo)
                        {
                            allegatiInseriti[i].HasFiglio = true;
                            if (allegatiInseriti[i].AllegatoOriginario.Pagina > allegatoDaInserire.AllegatoOriginario.Pagina)
                            {
                                indiceRitorno = i;
                                allegatoDaInserire.HasFiglio = true;
                                break;
                            }
                            else if (allegatiInseriti[i].AllegatoOriginario.Pagina > allegatoDaInserire.AllegatoOriginario.Pagina) { break; }
                            else
                            {
                                indiceRitorno = i + 1;
                                if (indiceRitorno < allegatiInseriti.Count && allegatiInseriti[indiceRitorno].AllegatoOriginario.IdPazienteMw.IdStr == allegatoDaInserire.AllegatoOriginario.IdPazienteMw.IdStr && allegatiInseriti[indiceRitorno].AllegatoOriginario.Riferimento == allegatoDaInserire.AllegatoOriginario.Riferimento && allegatiInseriti[indiceRitorno].IdFascicolo == allegatoDaInserire.IdFascicolo)
                                {
                                    if (allegatiInseriti[indiceRitorno].AllegatoOriginario.Pagina < allegatoDaInserire.AllegatoOriginario.Pagina) { continue; }
                                    else
                                    {
                                        allegatoDaInserire.HasFiglio = true;
                                        break;
                                    }
                                }
                                break;
                            }
                            
                        }
                    }
                    else if (allegatiInseriti[i].Duplicati != null && allegatiInseriti[i].Duplicati.Count>0)
                    {
                        // There is no break here, so a later matching duplicate, or a later item,
                        // can overwrite the index chosen by an earlier one.
                        for (int j = 0; j < allegatiInseriti[i].Duplicati.Count; j++)
                        {
                            if (allegatiInseriti[i].Duplicati[j].AllegatoOriginario.IdPazienteMw.IdStr == allegatoDaInserire.AllegatoOriginario.IdPazienteMw.IdStr && allegatiInseriti[i].Duplicati[j].AllegatoOriginario.Riferimento == allegatoDaInserire.AllegatoOriginario.Riferimento && allegatiInseriti[i].Duplicati[j].AllegatoOriginario.Id == allegatoDaInserire.AllegatoOriginario.Annotazione)
                            {
                                allegatiInseriti[i].HasFiglio = true;
                                allegatoDaInserire.IdFascicolo = allegatiInseriti[i].Duplicati[j].AllegatoOriginario.Id;
                                if (allegatiInseriti[i].Duplicati[j].AllegatoOriginario.Pagina > allegatoDaInserire.AllegatoOriginario.Pagina) { indiceRitorno = i; }
                                else if (allegatiInseriti[i].Duplicati[j].AllegatoOriginario.Pagina <= allegatoDaInserire.AllegatoOriginario.Pagina) { indiceRitorno = i + 1; }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            // The Count+1 sentinel sits one past the valid insert range, so the caller can tell
            // "no parent yet" apart from "append at the end". A null list makes the loop throw,
            // which is caught, and 0 is returned. A match found on identity forces -1 even if an
            // index had been set earlier.
            if (!trovato && indiceRitorno == -1 && allegatiInseriti != null) { indiceRitorno = allegatiInseriti.Count + 1; }
            else if (!trovato && indiceRitorno == -1 && allegatiInseriti == null) { indiceRitorno = 0; }
            else if (trovato) { indiceRitorno = -1; }
            return indiceRitorno;
        }

        /// <summary>
        /// Sets NomeDirectory on the caller's own Allegato object to the literal ".find." before
        /// wrapping it, so the change stays visible to the caller. Exceptions are logged and
        /// rethrown, not swallowed.
        /// </summary>
        public ExtendedAttachment getExtData(Beans.Allegato allegato)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.getExtData"); }
            try
            {
                allegato.NomeDirectory = ".find.";
                return new ExtendedAttachment(allegato, this.mainPath, this.paths);
            } catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Builds the display list in four steps. Folders are wrapped, given their linked record
        /// and display date, deduplicated, flagged FirstOfTheGroup and added. The folders are then
        /// sorted. Each attachment is placed with checkFascicolo, and those without a parent yet
        /// are deferred and retried once the whole first pass has filled the list. A failure on one
        /// item is logged and the item is dropped; only a failure outside those loops is rethrown.
        /// </summary>
        private List<ExtendedAttachment> trasformaInExtendendEOrdina(List<Beans.Allegato> allegati, List<Beans.Allegato> fascicoli)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.trasformaInExtendendEOrdina"); }
            try
            {
                //Crea dizionario per erliminare i duplicati
                Dictionary<string, ExtendedAttachment> allegatiUnivoci = new Dictionary<string, ExtendedAttachment>();
                List<ExtendedAttachment> attachList = new List<ExtendedAttachment>();
                if (fascicoli != null)
                {
                    foreach (Allegato fascicolo in fascicoli)
                    {
                        try
                        {
                            if (fascicolo != null)
                            {
                                ExtendedAttachment attachT = new ExtendedAttachment(fascicolo, mainPath, paths);
                                // TrovaRiferimenti runs before checkFascicolo, so it only sees an
                                // IdFascicolo already present on the new object.
                                attachT = TrovaRiferimenti(attachT);
                                if (CheckDictionaryDuplicati(allegatiUnivoci, attachT))
                                {
                                    attachT.FirstOfTheGroup = true;
                                    attachList.Add(attachT);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }
                }
                // Sorts the folders only, newest DataVisualizzata first. When one item is dated
                // and the other is not, the dated one comes first, and null entries go last.
                // Example: day 5, no date, day 1 becomes day 5, day 1, no date. Pages are inserted
                // after this sort, so they never change the folder order. List.Sort is unstable,
                // so equal dates may swap.
                try { attachList.Sort((ExtendedAttachment e1, ExtendedAttachment e2) => { if (e1 != null && e2 != null) { if (e1.DataVisualizzata.HasValue) { if (e2.DataVisualizzata.HasValue) { if (e1.DataVisualizzata.Value > e2.DataVisualizzata.Value) { return -1; } else if (e1.DataVisualizzata.Value == e2.DataVisualizzata.Value) { return 0; } else { return 1; } } } if (e1.DataVisualizzata.HasValue) { return -1; } else if (e2.DataVisualizzata.HasValue) { return 1; } return 0; } else if (e1 != null) { return -1; } else if (e2 != null) { return 1; } return 0; }); } catch (Exception ex) { logger.Warn(ex); }
                if (allegati != null)
                {
                    List<ExtendedAttachment> lstDaInsFile = new List<ExtendedAttachment>();
                    for (int i = 0; i < allegati.Count; i++)
                    {
                        try
                        {
                            ExtendedAttachment attach = new ExtendedAttachment(allegati[i], mainPath, paths);
                            attach = TrovaRiferimenti(attach);
                            // checkFascicolo runs before the duplicate check, so its HasFiglio and
                            // IdFascicolo side effects stay even when the item is later dropped as
                            // a duplicate.
                            int indiceInserimento = checkFascicolo(attachList, attach);
                            if (indiceInserimento != -1)
                            {
                                // The index equals Count+1 when no parent or sibling is in the
                                // list yet. Such pages are deferred, because their parent may be
                                // inserted later in this same pass.
                                if (indiceInserimento == attachList.Count + 1)
                                {
                                    lstDaInsFile.Add(attach);
                                }
                                else
                                {
                                    if (CheckDictionaryDuplicati(allegatiUnivoci, attach))
                                    {
                                        attachList.Insert(indiceInserimento, attach);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }
                    // Second pass over the deferred pages against the now fuller list. A page
                    // whose parent is still missing has its sentinel turned into Count and is
                    // appended at the end.
                    for (int i = 0; i < lstDaInsFile.Count; i++)
                    {
                        try
                        {
                            int indiceInserimento = checkFascicolo(attachList, lstDaInsFile[i]);
                            if (indiceInserimento != -1)
                            {
                                if (indiceInserimento == attachList.Count + 1) { indiceInserimento = attachList.Count; }
                                if (CheckDictionaryDuplicati(allegatiUnivoci, lstDaInsFile[i]))
                                {
                                    attachList.Insert(indiceInserimento, lstDaInsFile[i]);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex);
                        }
                    }
                }
                return attachList;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }

        }


        #endregion
        #region Allegati
        

        /// <summary>
        /// Loads one attachment by rowid and runs it through the same pipeline with no folders.
        /// Trace: the list is empty, so checkFascicolo returns 1, the page is deferred, and the
        /// second pass appends it at 0. The result has one element, or none if anything throws.
        /// </summary>
        public List<ExtendedAttachment> GetAllegatoByRowid(string codicePaziente, string rowid, string modo = "")
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatoSingolo"); }
            List<ExtendedAttachment> listaAll = new List<ExtendedAttachment>();
            try
            {
                Allegato a = adapterAllegati.GetAllegatoByID(codicePaziente, rowid);
                listaAll = trasformaInExtendendEOrdina(new List<Beans.Allegato>() { a }, new List<Beans.Allegato>() { });
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return listaAll;
        }

        /// <summary>
        /// Loads every split or single attachment tied to the clinical element rowid. It fills an
        /// empty NomeDirectory with modo and picks as the folder the first item whose Annotazione
        /// is not the Id of another item in the set. The folder is also still in all, so in the
        /// attachment pass checkFascicolo matches it by identity, returns -1, and it is not listed
        /// twice.
        /// </summary>
        public List<ExtendedAttachment> GetAllegatoSingolo(string codicePaziente, string rowid, string modo = "")
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatoSingolo"); }
            List<ExtendedAttachment> listaAll = new List<ExtendedAttachment>();
            try
            {
                List<Allegato> all = this.adapterAllegati.GetAllegatiByIdElementoClinico(codicePaziente, rowid);
                List<TipoAllegato> filtriTipoAllegato = new List<TipoAllegato>() { TipoAllegato.splittato, TipoAllegato.unico };
                // Items without a Tipo are dropped. A null result from the adapter throws here and
                // yields an empty list.
                all = all.Where(a => { return a.Tipo.HasValue && filtriTipoAllegato.Contains(a.Tipo.Value); }).ToList();
                Allegato fascicolo = null;
                List<string> ids = new List<string>();
                foreach (Allegato x in all)
                {
                    ids.Add(x.Id);
                    if (!string.IsNullOrEmpty(modo) && string.IsNullOrEmpty(x.NomeDirectory))
                    {
                        x.NomeDirectory = modo;
                    }
                }
                foreach (Allegato x in all)
                {
                    if (!ids.Contains(x.Annotazione))
                    {
                        fascicolo = x;
                        break;
                    }
                }
                // If every item points to another one, fascicolo stays null. The null entry is
                // then skipped inside trasformaInExtendendEOrdina and all items go through the
                // deferred path.
                listaAll = trasformaInExtendendEOrdina(all, new List<Beans.Allegato>() { fascicolo });
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return listaAll;
        }
        
        /// <summary>
        /// riferimento is converted to a TipoAllegato. An unconvertible value or descr skips the
        /// lookup and logs "Tipo allegato non valido", which is also logged when the lookup returns
        /// nothing. The record passes through CompletaInfoAllegatiNonSuCloud, so an empty file name
        /// or an oversized file makes lista null or empty; indexing it then throws, is caught, and
        /// null is returned. Null is also returned when the caller's dictionary already holds that
        /// file name, in which case the record is attached as a duplicate.
        /// </summary>
        public ExtendedAttachment SearchAllegatoById(string codicePaziente, string rowid, string riferimento, int numero, Dictionary<string, ExtendedAttachment> allegatiUnivoci, string modo = "")
        {
            ExtendedAttachment ritorno = null;
            try
            {
                Allegato a = null;
                TipoAllegato? tipoCAsted = Utils.ConvertTipoAllegato(riferimento);
                if (tipoCAsted.HasValue && tipoCAsted.Value != TipoAllegato.descr)
                {
                    a = this.adapterAllegati.GetAllegatoByID(codicePaziente, rowid, numero, tipoCAsted.Value);
                }
                if (a != null)
                {
                    if (!string.IsNullOrEmpty(modo) && string.IsNullOrEmpty(a.NomeDirectory))
                    {
                        a.NomeDirectory = modo;
                    }
                    var lista = CompletaInfoAllegatiNonSuCloud(new List<Allegato>() { a });
                    ritorno = lista[0];
                    if (!CheckDictionaryDuplicati(allegatiUnivoci, ritorno))
                    {
                        ritorno = null;
                    }
                }
                else
                {
                    logger.Error("Tipo allegato non valido: " + rowid); 
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex); 
            }
            return ritorno;
        }

        /// <summary>
        /// The result comes back only through the ref parameters: numero gets the page and tipo the
        /// type converted to a string. The returned value stays null. numero is assigned before
        /// tipo, so an attachment without a Tipo updates numero, throws on Tipo.Value, and leaves
        /// tipo unchanged.
        /// </summary>
        public ExtendedAttachment SearchAllegatoData(string codicePaziente, string rowid, ref string tipo, ref int numero)
        {
            ExtendedAttachment ritorno = null;
            try
            {
                Allegato a = null;
                a = this.adapterAllegati.GetAllegatoByID(codicePaziente, rowid);
                if (a != null)
                {
                    numero = a.Pagina;
                    tipo = Utils.ConvertTipoAllegato(a.Tipo.Value);
                }
                else
                {
                    logger.Error("Allegato non trovato per rowid : " + rowid + " codice paziente : " + codicePaziente); 
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return ritorno;
        }
        
        /// <summary>
        /// Picks the linked record by Riferimento, passing IdFascicolo as the first id to try, and
        /// copies that record's date into DataVisualizzata. DataInserimento is used only when
        /// Riferimento matches none of the listed kinds. For a listed kind whose record is missing
        /// or undated, DataVisualizzata keeps its earlier value. The same object is returned.
        /// </summary>
        private ExtendedAttachment TrovaRiferimenti(ExtendedAttachment extAll)
        {
            try
            {
                if (extAll.AllegatoOriginario != null && extAll.Riferimento.HasValue && extAll.Riferimento == RiferimentoAllegato.accertamenti)
                {
                    extAll.AccRelativo = RecuperaAccertamento(extAll.AllegatoOriginario, extAll.IdFascicolo);
                    if (extAll.AccRelativo != null && extAll.AccRelativo.DataRegistrazione.HasValue) { extAll.DataVisualizzata = extAll.AccRelativo.DataRegistrazione; }
                }
                else if (extAll.AllegatoOriginario != null && extAll.Riferimento.HasValue && extAll.Riferimento == RiferimentoAllegato.descrizioniProblemi)
                {
                    extAll.ProblemaRelativo = RecuperaDescrizione(extAll.AllegatoOriginario, extAll.IdFascicolo);
                    if (extAll.ProblemaRelativo != null && extAll.ProblemaRelativo.DataOpen.HasValue) { extAll.DataVisualizzata = extAll.ProblemaRelativo.DataOpen; }
                }
                else if (extAll.AllegatoOriginario != null && extAll.Riferimento.HasValue && extAll.Riferimento == RiferimentoAllegato.problemi)
                {
                    extAll.Problema = RecuperaProblema(extAll.AllegatoOriginario, extAll.IdFascicolo);
                    if (extAll.Problema != null && extAll.Problema.DataInizio.HasValue) { extAll.DataVisualizzata = extAll.Problema.DataInizio; }
                }
                else if (extAll.AllegatoOriginario != null && extAll.Riferimento.HasValue && extAll.Riferimento == RiferimentoAllegato.certificati)
                {
                    extAll.CertificatoRelativo = RecuperaCertificato(extAll.AllegatoOriginario, extAll.IdFascicolo);
                    if (extAll.CertificatoRelativo != null && extAll.CertificatoRelativo.DataRegistrazione.HasValue) { extAll.DataVisualizzata = extAll.CertificatoRelativo.DataRegistrazione.Value; }
                }
                else if (extAll.AllegatoOriginario != null && extAll.Riferimento.HasValue && extAll.Riferimento == RiferimentoAllegato.pianiterapeutici)
                {
                    extAll.PianoTerapeuticoRelativo = RecuperaPianoTerapeutico(extAll.AllegatoOriginario, extAll.IdFascicolo);
                    if (extAll.PianoTerapeuticoRelativo != null && extAll.PianoTerapeuticoRelativo.DataAutorizzazione.HasValue) { extAll.DataVisualizzata = extAll.PianoTerapeuticoRelativo.DataAutorizzazione.Value; }
                    else
                    {
                        // No plan was found, so the id is tried as a concession. On success
                        // Riferimento is switched to concessioni. A plan that exists but has no
                        // authorisation date leaves the display date unchanged.
                        if(extAll.PianoTerapeuticoRelativo == null)
                        {
                            //Avviso non è un pdf, ma un xml
                            extAll.ConcessioneRelativa = RecuperaConcessione(extAll.AllegatoOriginario, extAll.IdFascicolo);
                            if(extAll.ConcessioneRelativa != null)
                            {
                                extAll.Riferimento = RiferimentoAllegato.concessioni;
                                if(extAll.ConcessioneRelativa.DataAutorizzazione.HasValue)
                                {
                                    extAll.DataVisualizzata = extAll.ConcessioneRelativa.DataAutorizzazione;
                                }
                            }
                        }
                    }
                }
                else if (extAll.AllegatoOriginario != null && extAll.Riferimento.HasValue && extAll.Riferimento == RiferimentoAllegato.concessioni)
                {
                    extAll.ConcessioneRelativa = RecuperaConcessione(extAll.AllegatoOriginario, extAll.IdFascicolo);
                    if (extAll.ConcessioneRelativa != null)
                    {
                        extAll.Riferimento = RiferimentoAllegato.concessioni;
                        // Assigned even when DataAutorizzazione has no value, so it can clear a
                        // date set earlier.
                        extAll.DataVisualizzata = extAll.ConcessioneRelativa.DataAutorizzazione;
                    }
                }
                else if (extAll.AllegatoOriginario != null && extAll.AllegatoOriginario.DataInserimento.HasValue)
                {
                    extAll.DataVisualizzata = extAll.AllegatoOriginario.DataInserimento.Value;
                }
                    
            }
            catch (Exception ex)
            {
                logger.Error(ex); 
            }
            return extAll;
        }

        /// <summary>
        /// Lookup cascade, used the same way by the five other Recupera methods below, each with
        /// its own Riferimento literal. The method needs a patient id and a non-empty Riferimento,
        /// and tries idFascicolo first if given. Page 0 with Riferimento "cart_accert"
        /// (case-insensitive) falls back to its own Id. Other pages try Annotazione when it has one
        /// to seven characters, then their own Id. Example: page 2, Annotazione "1234", no folder
        /// id gives a lookup of "1234", then of Id. Any other Riferimento gets only the idFascicolo
        /// attempt.
        /// </summary>
        private Accertamento RecuperaAccertamento(Allegato allegato, string idFascicolo = null)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaAccertamento"); }
            Accertamento accEsito = null;
            try
            {
                if (allegato.IdPazienteMw != null && !string.IsNullOrEmpty(allegato.Riferimento))
                {
                    if (!string.IsNullOrEmpty(idFascicolo)) { accEsito = this.adapterAccertamenti.GetAccertamentoByID(idFascicolo, allegato.IdPazienteMw.IdStr); }
                    if ((accEsito == null && allegato.Pagina==0) && allegato.Riferimento.ToLowerInvariant() == "cart_accert") { accEsito = this.adapterAccertamenti.GetAccertamentoByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    else if (accEsito == null && allegato.Riferimento.ToLowerInvariant() == "cart_accert")
                    {
                        if (!string.IsNullOrEmpty(allegato.Annotazione) && allegato.Annotazione.Length <= 7) { accEsito = this.adapterAccertamenti.GetAccertamentoByID(allegato.Annotazione, allegato.IdPazienteMw.IdStr); }
                        if (accEsito == null) { accEsito = this.adapterAccertamenti.GetAccertamentoByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    }
                }
            }
            catch(Exception ex) { logger.Error(ex); }
            return accEsito;
        }

        /// <summary>
        /// A direct lookup, with no cascade. It returns null unless the patient object, its IdStr
        /// and idAllegato are all non-empty. Adapter errors are logged and also give null.
        /// </summary>
        public Accertamento RecuperaAccertamentoDaId(Interface.IIdMw codicePaziente, string idAllegato)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaAccertamentoDaId"); }
            Accertamento accEsito = null;
            try
            {
                if (codicePaziente != null && !string.IsNullOrEmpty(idAllegato) && !string.IsNullOrEmpty(codicePaziente.IdStr)) { accEsito = this.adapterAccertamenti.GetAccertamentoByID(idAllegato, codicePaziente.IdStr); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return accEsito;
        }

        /// <summary>
        /// Same cascade as RecuperaAccertamento, keyed on Riferimento "cart_certif".
        /// </summary>
        private Certificato RecuperaCertificato(Allegato allegato, string idFascicolo = null)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaCertificato"); }
            Certificato certEsito = null;
            try
            {
                if (allegato.IdPazienteMw != null && !string.IsNullOrEmpty(allegato.Riferimento))
                {
                    if (!string.IsNullOrEmpty(idFascicolo)) { certEsito = this.adapterCertificati.GetCertificatoByID(idFascicolo, allegato.IdPazienteMw.IdStr); }
                    if ((certEsito == null && allegato.Pagina == 0) && allegato.Riferimento.ToLowerInvariant() == "cart_certif") { certEsito = this.adapterCertificati.GetCertificatoByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    else if (certEsito == null && allegato.Riferimento.ToLowerInvariant() == "cart_certif")
                    {
                        if (!string.IsNullOrEmpty(allegato.Annotazione) && allegato.Annotazione.Length <= 7) { certEsito = this.adapterCertificati.GetCertificatoByID(allegato.Annotazione, allegato.IdPazienteMw.IdStr); }
                        if (certEsito == null) { certEsito = this.adapterCertificati.GetCertificatoByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    }
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return certEsito;
        }

        /// <summary>
        /// Direct certificate lookup by id. Missing patient or id gives null.
        /// </summary>
        public Certificato RecuperaCertificatoDaId(Interface.IIdMw codicePaziente, string idCertificato)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaCertificatoDaId"); }
            Certificato certifEsito = null;
            try
            {
                if (codicePaziente != null && !string.IsNullOrEmpty(idCertificato) && !string.IsNullOrEmpty(codicePaziente.IdStr)) { certifEsito = this.adapterCertificati.GetCertificatoByID(idCertificato, codicePaziente.IdStr); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return certifEsito;
        }

        /// <summary>
        /// Direct description lookup by id. A missing patient, patient IdStr or idDesc gives null.
        /// </summary>
        public SOVP RecuperaSovpDaId(Interface.IIdMw codicePaziente, string idDesc)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaSovpDaId"); }
            SOVP descEsito = null;
            try
            {
                if (codicePaziente != null && !string.IsNullOrEmpty(idDesc) && !string.IsNullOrEmpty(codicePaziente.IdStr)) { descEsito = adapterDiario.GetDescrizioneByID(idDesc, codicePaziente.IdStr); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return descEsito;
        }

        /// <summary>
        /// Direct problem lookup by id, with the same guards and null result as the other DaId
        /// methods.
        /// </summary>
        public Problema RecuperaProblemaDaId(Interface.IIdMw codicePaziente, string idProbl)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaSovpDaId"); }
            Problema problEsito = null;
            try
            {
                if (codicePaziente != null && !string.IsNullOrEmpty(idProbl) && !string.IsNullOrEmpty(codicePaziente.IdStr)) { problEsito = adapterProblemi.GetProblemaByID(idProbl, codicePaziente.IdStr); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return problEsito;
        }

        /// <summary>
        /// Same cascade as RecuperaAccertamento, keyed on Riferimento "cart_descriz".
        /// </summary>
        private SOVP RecuperaDescrizione(Allegato allegato, string idFascicolo = null)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaDescrizione"); }
            SOVP diarioEsito = null;
            try
            {
                if (allegato.IdPazienteMw != null && !string.IsNullOrEmpty(allegato.Riferimento))
                {
                    if (!string.IsNullOrEmpty(idFascicolo)) { diarioEsito = this.adapterDiario.GetDescrizioneByID(idFascicolo, allegato.IdPazienteMw.IdStr); }
                    if (diarioEsito == null && allegato.Pagina == 0 && allegato.Riferimento.ToLowerInvariant() == "cart_descriz") { diarioEsito = this.adapterDiario.GetDescrizioneByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    else if (diarioEsito == null && allegato.Riferimento.ToLowerInvariant() == "cart_descriz")
                    {
                        if (!string.IsNullOrEmpty(allegato.Annotazione) && allegato.Annotazione.Length <= 7) { diarioEsito = this.adapterDiario.GetDescrizioneByID(allegato.Annotazione, allegato.IdPazienteMw.IdStr); }
                        if (diarioEsito == null) { diarioEsito = this.adapterDiario.GetDescrizioneByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    }
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return diarioEsito;
        }

        /// <summary>
        /// Same cascade as RecuperaAccertamento, keyed on Riferimento "cart_problemi". It is
        /// public, unlike its siblings.
        /// </summary>
        public Problema RecuperaProblema(Allegato allegato, string idFascicolo = null)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaProblema"); }
            Problema probEsito = null;
            try
            {
                if (allegato.IdPazienteMw != null && !string.IsNullOrEmpty(allegato.Riferimento))
                {
                    if (!string.IsNullOrEmpty(idFascicolo)) { probEsito = this.adapterProblemi.GetProblemaByID(idFascicolo, allegato.IdPazienteMw.IdStr); }
                    if (probEsito == null && allegato.Pagina == 0 && allegato.Riferimento.ToLowerInvariant() == "cart_problemi") { probEsito = this.adapterProblemi.GetProblemaByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    else if (probEsito == null && allegato.Riferimento.ToLowerInvariant() == "cart_problemi")
                    {
                        if (!string.IsNullOrEmpty(allegato.Annotazione) && allegato.Annotazione.Length <= 7) { probEsito = this.adapterProblemi.GetProblemaByID(allegato.Annotazione, allegato.IdPazienteMw.IdStr); }
                        if (probEsito == null) { probEsito = this.adapterProblemi.GetProblemaByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    }
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return probEsito;
        }

        /// <summary>
        /// Direct therapy plan lookup by id. A missing patient or id gives null.
        /// </summary>
        public PianoTerapeutico RecuperaPianoDaId(Interface.IIdMw codicePaziente, string idPianoTerapeutico)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaPianoDaId"); }
            PianoTerapeutico pianoEsito = null;
            try
            {
                if (codicePaziente != null && !string.IsNullOrEmpty(idPianoTerapeutico) && !string.IsNullOrEmpty(codicePaziente.IdStr)) { pianoEsito = this.adapterPiani.GetPianoByID(idPianoTerapeutico, codicePaziente.IdStr); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return pianoEsito;
        }

        /// <summary>
        /// Direct concession lookup by id. A missing patient or id gives null.
        /// </summary>
        public Concessione RecuperaConcessioneDaId(Interface.IIdMw codicePaziente, string idConcessione)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaConcessioneDaId"); }
            Concessione concesEsito = null;
            try
            {
                if (codicePaziente != null && !string.IsNullOrEmpty(idConcessione) && !string.IsNullOrEmpty(codicePaziente.IdStr)) { concesEsito = this.adapterConcessioni.GetConcessioneByID(idConcessione, codicePaziente.IdStr); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return concesEsito;
        }

        /// <summary>
        /// Same cascade, keyed on "cart_concessioni_pip". RecuperaConcessione uses the same
        /// literal, which is why TrovaRiferimenti can retry a plan's id as a concession.
        /// </summary>
        private PianoTerapeutico RecuperaPianoTerapeutico(Allegato allegato, string idFascicolo = null)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaPianoTerapeutico"); }
            PianoTerapeutico pianoEsito = null;
            try
            {
                if (allegato.IdPazienteMw != null && !string.IsNullOrEmpty(allegato.Riferimento))
                {
                    if (!string.IsNullOrEmpty(idFascicolo)) { pianoEsito = this.adapterPiani.GetPianoByID(idFascicolo, allegato.IdPazienteMw.IdStr); }
                    if (pianoEsito == null && allegato.Pagina == 0 && allegato.Riferimento.ToLowerInvariant() == "cart_concessioni_pip") { pianoEsito = this.adapterPiani.GetPianoByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    else if (pianoEsito == null && allegato.Riferimento.ToLowerInvariant() == "cart_concessioni_pip")
                    {
                        if (!string.IsNullOrEmpty(allegato.Annotazione) && allegato.Annotazione.Length <= 7) { pianoEsito = this.adapterPiani.GetPianoByID(allegato.Annotazione, allegato.IdPazienteMw.IdStr); }
                        if (pianoEsito == null) { pianoEsito = this.adapterPiani.GetPianoByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    }
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return pianoEsito;
        }

        /// <summary>
        /// Same cascade and literal as RecuperaPianoTerapeutico, but queried against the
        /// concessions adapter.
        /// </summary>
        private Concessione RecuperaConcessione(Allegato allegato, string idFascicolo = null)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.RecuperaConcessione"); }
            Concessione conceEsito = null;
            try
            {
                if (allegato.IdPazienteMw != null && !string.IsNullOrEmpty(allegato.Riferimento))
                {
                    if (!string.IsNullOrEmpty(idFascicolo)) { conceEsito = this.adapterConcessioni.GetConcessioneByID(idFascicolo, allegato.IdPazienteMw.IdStr); }
                    if (conceEsito == null && allegato.Pagina == 0 && allegato.Riferimento.ToLowerInvariant() == "cart_concessioni_pip") { conceEsito = this.adapterConcessioni.GetConcessioneByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    else if (conceEsito == null && allegato.Riferimento.ToLowerInvariant() == "cart_concessioni_pip")
                    {
                        if (!string.IsNullOrEmpty(allegato.Annotazione) && allegato.Annotazione.Length <= 7) { conceEsito = this.adapterConcessioni.GetConcessioneByID(allegato.Annotazione, allegato.IdPazienteMw.IdStr); }
                        if (conceEsito == null) { conceEsito = this.adapterConcessioni.GetConcessioneByID(allegato.Id, allegato.IdPazienteMw.IdStr); }
                    }
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return conceEsito;
        }

        /// <summary>
        /// Split and single attachments for the patient, with limit passed through. It returns null
        /// on error, which trasformaInExtendendEOrdina tolerates.
        /// </summary>
        private List<Allegato> GetAllegatiPaziente(string codicePaziente, int limit = 0)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatiPaziente"); }
            List<Allegato> lAll = null;
            try
            {
                List<TipoAllegato> filtriTipo = new List<TipoAllegato>();
                filtriTipo.Add(TipoAllegato.splittato);
                filtriTipo.Add(TipoAllegato.unico);
                lAll = this.adapterAllegati.GetAllegatiByPatient(codicePaziente, null, filtriTipo, limit);
            }
            catch (Exception ex) { logger.Error(ex); }
            return lAll;
        }

        /// <summary>
        /// The patient's folders. It returns null on error, and the merge then proceeds with
        /// attachments only.
        /// </summary>
        private List<Allegato> GetFascicoliPaziente(string codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetFascicoliPaziente"); }
            List<Allegato> lAllF = null;
            try
            {
                lAllF = this.adapterAllegati.GetFascicoli(codicePaziente);
            }
            catch (Exception ex) { logger.Error(ex); }
            return lAllF;
        }

        /// <summary>
        /// Returns the note of the group the attachment belongs to. Page 0 uses its own
        /// Annotazione. Other pages take the Annotazione of the lowest-numbered page among the rows
        /// matched by CheckRowid on their Annotazione. Failing that, they use rows sharing their
        /// clinical element (Id and Riferimento), and failing that, their own Annotazione. A null
        /// argument gives null. A null IdPazienteMw throws, which is caught, and null is returned.
        /// </summary>
        public string CaricaNota(Allegato allSelezionato)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.CaricaNota"); }
            string nota = null;
            if (allSelezionato != null)
            {
                try
                {
                    if (allSelezionato.Pagina == 0) { nota = allSelezionato.Annotazione; }
                    else
                    {
                        List<Allegato> lAll = adapterAllegati.CheckRowid(allSelezionato.IdPazienteMw.IdStr, allSelezionato.Annotazione, false);
                        bool secondaryCalculation = false;
                        if (lAll == null) { secondaryCalculation = false; }
                        else if (lAll.Count == 0) { secondaryCalculation = false; }
                        else { secondaryCalculation = true; }
                        if (secondaryCalculation)
                        {
                            // The running minimum starts at 999999, so the first page below it
                            // wins and ties keep the earlier row. Example: pages 3, 1, 2 take page
                            // 1's note.
                            int pagTemp = 999999;
                            foreach (Allegato all in lAll)
                            {
                                if (all.Pagina < pagTemp)
                                {
                                    pagTemp = all.Pagina;
                                    nota = all.Annotazione;
                                }
                            }
                        }
                        else
                        {
                            lAll = adapterAllegati.GetAllegatiByIdElementoClinico(allSelezionato.IdPazienteMw.IdStr, allSelezionato.Id, allSelezionato.Riferimento);
                            if (lAll != null && lAll.Count > 0)
                            {
                                int pagTemp = 999999;
                                foreach (Allegato all in lAll)
                                {
                                    if (all.Pagina < pagTemp)
                                    {
                                        pagTemp = all.Pagina;
                                        nota = all.Annotazione;
                                    }
                                }
                            }
                            else { nota = allSelezionato.Annotazione; }
                        }
                    }
                }
                catch (Exception ex) { logger.Error(ex); }
            }
            return nota;
        }

        /// <summary>
        /// Sorted newest DataInserimento first. With OrderByDescending, null dates sort as the
        /// smallest and land last. A null patient or adapter result throws, is caught, and null is
        /// returned.
        /// </summary>
        public List<Allegato> GetAllegatiAlPaziente(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatiAlPaziente"); }
            List<Allegato> lAll = null;
            try
            {
                lAll = adapterAllegati.GetAllegatiAlPaziente(codicePaziente.IdStr, false);
                lAll = lAll.OrderByDescending(o => o.DataInserimento).ToList();
            }
            catch (Exception ex) { logger.Error(ex); }
            return lAll;
        }

        /// <summary>
        /// Queries exams for a single patient, with the adapter flags passed exactly as shown. The
        /// result is sorted newest DataRegistrazione first, undated last. Null is returned on
        /// error.
        /// </summary>
        public List<Accertamento> GetAccertamenti(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAccertamenti"); }
            List<Accertamento> lAcc = null;
            try
            {
                List<Interface.IIdMw> lPat = new List<Interface.IIdMw>() { codicePaziente };
                lAcc = this.adapterAccertamenti.GetAccertamenti(lPat, null, null, null, null, null, true, false, false, false);
                lAcc = lAcc.OrderByDescending(o => o.DataRegistrazione).ToList();
            }
            catch (Exception ex) { logger.Error(ex); }
            return lAcc;
        }

        /// <summary>
        /// Descriptions for the patient, newest DataOpen first. Null is returned on error or when
        /// the patient is null.
        /// </summary>
        public List<SOVP> GetDiario(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetDiario"); }
            List<SOVP> lDesc = null;
            try
            {
                List<Interface.IIdMw> pat = new List<Interface.IIdMw>();
                pat.Add(codicePaziente);
                lDesc = adapterDiario.GetDescrizioniByPatient(codicePaziente.IdStr);
                lDesc = lDesc.OrderByDescending(o => o.DataOpen).ToList();
            }
            catch (Exception ex) { logger.Error(ex); }
            return lDesc;
        }

        /// <summary>
        /// Unlike its neighbours, this keeps the adapter's order with no re-sort. The flags are
        /// passed exactly as shown.
        /// </summary>
        public List<Problema> GetProblemi(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetDiario"); }
            List<Problema> lProb = null;
            try
            {
                List<Interface.IIdMw> pat = new List<Interface.IIdMw>();
                pat.Add(codicePaziente);
                lProb = adapterProblemi.GetProblemiByPatient(false, codicePaziente.IdStr, null, false, true, true, false);
            }
            catch (Exception ex) { logger.Error(ex); }
            return lProb;
        }

        /// <summary>
        /// Certificates newest DataRegistrazione first. Null is returned on error.
        /// </summary>
        public List<Certificato> GetCertificati(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetCertificati"); }
            List<Certificato> lCert = null;
            try
            {
                lCert = adapterCertificati.GetCertificatiByPatient(codicePaziente.IdStr);
                lCert = lCert.OrderByDescending(o => o.DataRegistrazione).ToList();
            }
            catch (Exception ex) { logger.Error(ex); }
            return lCert;
        }

        /// <summary>
        /// Therapy plans, newest DataAutorizzazione first, undated last. Null is returned on error.
        /// </summary>
        public List<PianoTerapeutico> GetPianiTerapeutici(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetPianiTerapeutici"); }
            List<PianoTerapeutico> lPiani = null;
            try
            {
                lPiani = adapterPiani.GetPianiByPatient(codicePaziente.IdStr);
                lPiani = lPiani.OrderByDescending(o => o.DataAutorizzazione).ToList();
            }
            catch (Exception ex) { logger.Error(ex); }
            return lPiani;
        }

        /// <summary>
        /// Concessions, newest DataAutorizzazione first, undated last. Null is returned on error.
        /// </summary>
        public List<Concessione> GetConcessioni(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetConcessioni"); }
            List<Concessione> lConc = null;
            try
            {
                lConc = adapterConcessioni.GetConcessioniByPatient(codicePaziente.IdStr);
                lConc = lConc.OrderByDescending(o => o.DataAutorizzazione).ToList();
            }
            catch (Exception ex) { logger.Error(ex); }
            return lConc;
        }

        /// <summary>
        /// Attachments not yet on the cloud for a doctor, within the optional date range. It
        /// returns null when the doctor id is missing or nothing qualifies, because
        /// CompletaInfoAllegatiNonSuCloud returns null for an empty input.
        /// </summary>
        public List<ExtendedAttachment> GetAllegatiNonSincronizzati(Interface.IIdMw idMedico, DateTime? dataDa, DateTime? dataA)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatiNonSincronizzati"); }
            List<ExtendedAttachment> lstAll = null;
            try
            {
                if (idMedico != null && !string.IsNullOrEmpty(idMedico.IdStr))
                {
                    List<Allegato> lstMilleAllnonSinc = adapterAllegati.GetAllegatiNonSuCloud(idMedico, null, dataDa, dataA);
                    lstAll = CompletaInfoAllegatiNonSuCloud(lstMilleAllnonSinc);
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return lstAll;
        }

        /// <summary>
        /// With a missing patient id, no query runs and the null list flows into
        /// CompletaInfoAllegatiNonSuCloud, which returns null.
        /// </summary>
        private List<ExtendedAttachment> GetAllegatiNonSincronizzatiPaziente(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatiNonSincronizzatiPaziente"); }
            List<ExtendedAttachment> lstAll = null;
            try
            {
                List<Allegato> lstMilleAllnonSinc = null;
                if (codicePaziente != null && !string.IsNullOrEmpty(codicePaziente.IdStr)) { lstMilleAllnonSinc = adapterAllegati.GetAllegatiNonSuCloud(null, codicePaziente); }
                
                lstAll = CompletaInfoAllegatiNonSuCloud(lstMilleAllnonSinc);
            }
            catch (Exception ex) { logger.Error(ex); }
            return lstAll;
        }

        /// <summary>
        /// Deduplicates by file name with a fresh dictionary per call, so duplicates are merged
        /// only within this patient's list. It returns an empty list instead of null.
        /// </summary>
        public List<ExtendedAttachment> GetAllegatiEstesiNonSincronizzatiPaziente(Interface.IIdMw codicePaziente)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetAllegatiEstesiNonSincronizzatiPaziente"); }
            List<ExtendedAttachment> lstAllEst = new List<ExtendedAttachment>();
            try
            {
                List<ExtendedAttachment> lstFull = GetAllegatiNonSincronizzatiPaziente(codicePaziente);
                if (lstFull != null && lstFull.Count > 0)
                {
                    Dictionary<string, ExtendedAttachment> allegatiUnivoci = new Dictionary<string, ExtendedAttachment>();
                    foreach (ExtendedAttachment aTemp in lstFull)
                    {
                        if (CheckDictionaryDuplicati(allegatiUnivoci, aTemp)) 
                        { 
                            lstAllEst.Add(aTemp); 
                        }
                    }
                }
            }
            catch (Exception ex) { logger.Error(ex); }
            return lstAllEst;
        }

        /// <summary>
        /// Returns null for a null or empty input, otherwise a list that may end up empty. Items
        /// with no file name are dropped, and so are files not strictly below cloudLogic.MaxSize,
        /// so a size equal to MaxSize is excluded. Unlike TrovaRiferimenti, lookups here get no
        /// folder id, there is no problemi branch and no plan-to-concession fallback. Titolo is
        /// written back onto the source Allegato. Items without Riferimento are kept, but no title
        /// or display date is computed for them here.
        /// </summary>
        private List<ExtendedAttachment> CompletaInfoAllegatiNonSuCloud(List<Allegato> allegati)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.CompletaInfoAllegatiNonSuCloud"); }
            List<ExtendedAttachment> lstAll = null;
            if (allegati != null && allegati.Count > 0)
            {
                lstAll = new List<ExtendedAttachment>();
                foreach (Allegato aTemp in allegati)
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(aTemp.NomeFile))
                        {
                            ExtendedAttachment extAtt = new ExtendedAttachment(aTemp, mainPath, paths);
                            if (extAtt.FileSize < this.cloudLogic.MaxSize)
                            {
                                if (!string.IsNullOrEmpty(aTemp.Riferimento))
                                {
                                    if (extAtt.Riferimento == RiferimentoAllegato.accertamenti) { extAtt.AccRelativo = RecuperaAccertamento(aTemp); }
                                    else if (extAtt.Riferimento == RiferimentoAllegato.descrizioniProblemi) { extAtt.ProblemaRelativo = RecuperaDescrizione(aTemp); }
                                    else if (extAtt.Riferimento == RiferimentoAllegato.certificati) { extAtt.CertificatoRelativo = RecuperaCertificato(aTemp); }
                                    else if (extAtt.Riferimento == RiferimentoAllegato.pianiterapeutici) { extAtt.PianoTerapeuticoRelativo = RecuperaPianoTerapeutico(aTemp); }
                                    else if (extAtt.Riferimento == RiferimentoAllegato.concessioni) { extAtt.ConcessioneRelativa = RecuperaConcessione(aTemp); }

                                    aTemp.Titolo = AllegatiUtils.CercaTitolo(aTemp, extAtt.AccRelativo, extAtt.CertificatoRelativo, extAtt.ProblemaRelativo,extAtt.Problema, extAtt.PianoTerapeuticoRelativo, extAtt.ConcessioneRelativa);
                                    extAtt.CalcolaDataVisualizzata();
                                }
                                lstAll.Add(extAtt);
                            }
                        }
                    }
                    catch (Exception ex) { logger.Error(ex); }
                }
            }
            return lstAll;
        }
        #endregion
        #region Paziente & Medico & Opzioni

        /// <summary>
        /// An empty id gives null without calling the adapter. Adapter errors are logged and also
        /// give null.
        /// </summary>
        public IPaziente GetPaziente(string id)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.GetPaziente"); }
            IPaziente p = null;
            try
            {
                if (!string.IsNullOrEmpty(id)) { p = this.patBridgeAdapter.GetPatientFromId(id); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return p;
        }
        /// <summary>
        /// A blank doctor id gives an empty list. There is no try here, so adapter exceptions reach
        /// the caller, unlike the neighbouring lookups.
        /// </summary>
        public List<IPaziente> GetPazientiMedico(string idMedico)
        {
            if (string.IsNullOrWhiteSpace(idMedico))
            {
                return new List<IPaziente>();
            }
            return this.patBridgeAdapter.GetPatient(null, new List<string>() { idMedico }, null, null, null, null, null, -1, null, null, null);
        }

        /// <summary>
        /// An empty id gives null without calling the adapter. Adapter errors are logged and also
        /// give null.
        /// </summary>
        public Beans.IUser Getuser(string id)
        {
            if (logger.IsDebugEnabled) { logger.Debug("GestioneAllegati.LogicLettura.Getuser"); }
            Beans.IUser u = null;
            try
            {
                if (!string.IsNullOrEmpty(id)) { u = this.userBridgeAdapter.GetUserFromId(id); }
            }
            catch (Exception ex) { logger.Error(ex); }
            return u;
        }

        /// <summary>
        /// The result is returned in every case, with Userid always set. Options that are missing
        /// or fail to load keep the ScanProperties defaults. Only the five option names in the
        /// fixed filter are read. If a name appears twice, the last row wins. The using block
        /// disposes the storage even when the loop throws.
        /// </summary>
        public ScanProperties GetOpzioniScanner(string userid)
        {
            ScanProperties sp = new ScanProperties();
            sp.Userid = userid;
            try
            {
                using (MilleDbStorage db = new MilleDbStorage(this.pars))
                {
                    foreach (MilleBridge.DBModel.user_opzioni optUtente in db.GetGenericUserOpzioni(userid, " opzione IN ('ScanColor', 'ScanDimension', 'ScanDpi', 'ScanSize', 'ScanRetro') "))
                    {
                        if (optUtente.opzione == "ScanColor") { sp.Color = optUtente.valore; }
                        else if (optUtente.opzione == "ScanDimension") { sp.Dim = optUtente.valore; }
                        else if (optUtente.opzione == "ScanDpi") { sp.Dpi = optUtente.valore; }
                        else if (optUtente.opzione == "ScanSize") { sp.Size = optUtente.valore; }
                        else if (optUtente.opzione == "ScanRetro")
                        {
                            try
                            {
                                // ScanRetro is stored as an integer and cast to the enum. A
                                // non-numeric value is logged and the default is kept.
                                // Convert.ToInt32 turns a null string into 0, and an out-of-range
                                // number is cast without error.
                                sp.Retro = (scan_source_paper)Convert.ToInt32(optUtente.valore);
                            } catch(Exception ex)
                            {
                                logger.Warn(ex);
                            }
                        }
                    }
                }
            } catch(Exception ex) { logger.Warn(ex); }
            return sp;
        }
        #endregion
    }
}
