/*
 * Loads PDTA15 records for one user over a date range, drops those whose patient cannot be
 * resolved, and normalises their lab and measurement fields in place. It then keys each record by
 * its resolved Assistito59Bis, optionally keeping only privacy level 3 patients. A caller can
 * build an output file name with GetNomeFile and pass the resulting dictionary to
 * StampaAltaPadovana, which turns it into XML and hands it to Utility.Zip. The three public
 * methods share only the connection parameters and the IMillewin instance set in the constructor.
 */
using Beans;
using LACN;
using log4net;
using Elvetia.Millewin.Contract;
using System;
using System.Collections.Generic;
using System.IO;
using Utility;

namespace Flussi59BisCom
{
    public class ManagerPdta15
    {
        private DBConnectionParams ConnectionParams { get; set; }

        private IMillewin Mille { get; set; }

        private static readonly ILog log = LogManager.GetLogger(typeof(ManagerPdta15));

        public ManagerPdta15(DBConnectionParams BackEnd, IMillewin mille)
        {
            this.ConnectionParams = BackEnd;
            this.Mille = mille;
        }

        /// <summary>
        /// Both dates must have a value, because .Value throws InvalidOperationException on a null
        /// DateTime?. Each kept record has its string fields rewritten in place, so the PDTA15
        /// objects in the result are not the raw extracted values.
        /// </summary>
        public Dictionary<Assistito59Bis, PDTA15> GetDizionarioPdta15(Beans.Interface.IIdMw utente, Boolean SoloLiv3, DateTime? dateInizioEstrazione, DateTime? dateFineEstrazione, string codiceAslVenetoPreAccorpamento)
        {
            double app;
            Dictionary<Assistito59Bis, PDTA15> dicPazienti115 = new Dictionary<Assistito59Bis, PDTA15>();
            List<PDTA15> pdta15 = new IXRIVEX.PDTA15data(ConnectionParams).EstraiDati(utente.IdStr, dateInizioEstrazione.Value, dateFineEstrazione.Value);

            // The using block disposes assMgr even on the early return inside it, so every
            // CreaAssistito call must happen within this scope.
            using (Estrazione59BisManager assMgr = new Estrazione59BisManager(Mille, codiceAslVenetoPreAccorpamento))
            {
                foreach (PDTA15 uno in pdta15)
                {
                    // A null result means the patient could not be resolved, and that record gets
                    // no normalisation and no dictionary entry.
                    Assistito59Bis ass = assMgr.CreaAssistito(uno.CodicePaziente);
                    if (ass == null)
                    {
                        //scarto la registrazione
                        continue;
                    }

                    if (!string.IsNullOrEmpty(uno.RegMCV10Anni))
                    {
                        uno.RegMCV10Anni = uno.RegMCV10Anni.Replace("U/L", string.Empty);
                        // The "U/L" text is stripped first so that a value like "35U/L" parses and
                        // is kept as "35". Text that still does not parse as a double, such as
                        // "n.d.", becomes "2".
                        uno.RegMCV10Anni = double.TryParse(uno.RegMCV10Anni, out app) ? uno.RegMCV10Anni : "2";
                    }
                  
                    foreach (BPCOpdta15 bp in uno.BpcoList)
                    {
                        if (!string.IsNullOrEmpty(bp.Per100FEV1))
                        {
                            // The percent sign is removed before encoding, so "80%" reaches
                            // CodificaEsitoAccertamento as "80".
                            bp.Per100FEV1 = bp.Per100FEV1.Replace("%", string.Empty);
                            bp.Per100FEV1 = FlussiUtils.CodificaEsitoAccertamento(bp.Per100FEV1);
                        }
                        if (!string.IsNullOrEmpty(bp.RegSaturazione))
                        {
                            bp.RegSaturazione = FlussiUtils.CodificaEsitoAccertamento(bp.RegSaturazione);
                        }
                        if (!string.IsNullOrEmpty(bp.RegMRC))
                        {
                            bp.RegMRC = FlussiUtils.CodificaEsitoAccertamento(bp.RegMRC);
                        }
              }

                    foreach (DiabetePDTA15 diab in uno.DiabeteList)
                    {
                        if (!string.IsNullOrEmpty(diab.RegColesteroloLDL))
                        {
                            // The three cholesterol fields are only checked with double.TryParse,
                            // not encoded. A numeric string is kept as written, and anything else
                            // becomes "9999".
                            diab.RegColesteroloLDL = double.TryParse(diab.RegColesteroloLDL, out app) ? diab.RegColesteroloLDL : "9999";
                        }
                        if (!string.IsNullOrEmpty(diab.RegColesteroloHDL))
                        {
                            diab.RegColesteroloHDL = double.TryParse(diab.RegColesteroloHDL, out app) ? diab.RegColesteroloHDL : "9999";
                        }
                        if (!string.IsNullOrEmpty(diab.RegColesteroloTOT))
                        {
                            diab.RegColesteroloTOT = double.TryParse(diab.RegColesteroloTOT, out app) ? diab.RegColesteroloTOT : "9999";
                        }
                        if (!string.IsNullOrEmpty(diab.RegGlicata))
                        {
                            diab.RegGlicata = FlussiUtils.CodificaEsitoAccertamento(diab.RegGlicata);
                        }
                        if (!string.IsNullOrEmpty(diab.RegGlicemia))
                        {
                            diab.RegGlicemia = FlussiUtils.CodificaEsitoAccertamento(diab.RegGlicemia);
                        }
                        if (!string.IsNullOrEmpty(diab.RegCreatinina))
                        {
                            diab.RegCreatinina = FlussiUtils.CodificaEsitoAccertamento(diab.RegCreatinina);
                        }
                        if (!string.IsNullOrEmpty(diab.RegMicroAlbuminuria))
                        {
                            diab.RegMicroAlbuminuria = FlussiUtils.CodificaEsitoAccertamento(diab.RegMicroAlbuminuria);
                        }
                        if (!string.IsNullOrEmpty(diab.RegTrigliceridi))
                        {
                            diab.RegTrigliceridi = FlussiUtils.CodificaEsitoAccertamento(diab.RegTrigliceridi);
                        }
                    }

                    foreach (TaoPdta tao in uno.TaoList)
                    {
                        if (!string.IsNullOrEmpty(tao.RegINR))
                        {
                            tao.RegINR = FlussiUtils.CodificaEsitoAccertamento(tao.RegINR);
                        }
                    }

                    foreach (SCOMPpdta scomp in uno.ScompensoList)
                    {
                        if (!string.IsNullOrEmpty(scomp.RegPeso))
                        {
                            scomp.RegPeso = FlussiUtils.CodificaEsitoAccertamento(scomp.RegPeso);
                        }
                        if (!string.IsNullOrEmpty(scomp.RegCreatinina))
                        {
                            scomp.RegCreatinina = FlussiUtils.CodificaEsitoAccertamento(scomp.RegCreatinina);
                        }
                        if (!string.IsNullOrEmpty(scomp.FE))
                        {
                            scomp.FE = FlussiUtils.CodificaEsitoAccertamento(scomp.FE);
                        }
                        if (!string.IsNullOrEmpty(scomp.RegstNYHA))
                        {
                            scomp.RegstNYHA = FlussiUtils.CodificaEsitoAccertamento(scomp.RegstNYHA);
                        }
                        if (!string.IsNullOrEmpty(scomp.RegBNP))
                        {
                            scomp.RegBNP = FlussiUtils.CodificaEsitoAccertamento(scomp.RegBNP);
                        }
                    }
                    // With SoloLiv3 true, only patients at LivelloPrivacy.liv3 are added. With it
                    // false, every resolved patient is added. Dictionary.Add throws
                    // ArgumentException if an equal Assistito59Bis key is already present.
                    if (SoloLiv3 && ass.LivelloPrivacy == LivelloPrivacy.liv3)
                    {
                        dicPazienti115.Add(ass, uno);
                    }
                    else if (!SoloLiv3)
                    {
                        dicPazienti115.Add(ass, uno);
                    }
                }

                return dicPazienti115;
            }
        }

        public string GetNomeFile(string srtUtente, string codiceAslVenetoPreAccorpamento, DateTime? dateInizioEstrazione, DateTime? dateFineEstrazione)
        {
            string nomeFile = null;
            // ULSS15 and ULSS16 share the short form user-yy-yy, for example "U1-23-24". Every
            // other code gets user_code_yyyyMMdd-yyyyMMdd with full dates. Both dates must have a
            // value.
            if (codiceAslVenetoPreAccorpamento == CodiceAziendaSanitaria.AziendaULSS15)
            {
                nomeFile = srtUtente + "-" + dateInizioEstrazione.Value.ToString("yy") + "-" + dateFineEstrazione.Value.ToString("yy");
            }
            else if (codiceAslVenetoPreAccorpamento == CodiceAziendaSanitaria.AziendaULSS16)
            {
                nomeFile = srtUtente + "-" + dateInizioEstrazione.Value.ToString("yy") + "-" + dateFineEstrazione.Value.ToString("yy");
            }
            else
                nomeFile = srtUtente + "_" + codiceAslVenetoPreAccorpamento + "_" + dateInizioEstrazione.Value.ToString("yyyyMMdd") + "-" + dateFineEstrazione.Value.ToString("yyyyMMdd");
            return nomeFile;
        }

        /// <summary>
        /// Builds the XML from the dictionary with XmlManager115_pdta and passes it, together with
        /// a .zip name derived from nomeFile, to Utility.Zip.ZipFile.
        /// </summary>
        public void StampaAltaPadovana(string nomeFile, string codiceAslVenetoPreAccorpamento, Dictionary<Assistito59Bis, PDTA15> dicPazienti115, IUser utenteSelezionato, DateTime dpDataA)
        {
            try
            {
                XmlManager115_pdta xalProduttore = new XmlManager115_pdta();
                var imported = xalProduttore.CreateXml(utenteSelezionato, dpDataA, dicPazienti115);
                
                using (MemoryStream stream = new MemoryStream())
                {
                    imported.Save(stream);
                    stream.Flush();
                    // The stream is rewound after saving so the zip step reads the XML from its
                    // first byte rather than from the end.
                    stream.Position = 0;

                    // Any directory part is dropped and the last extension is replaced.
                    // "out\abc.xml" becomes "abc.zip" and "abc" becomes "abc.zip". ".cfg" has its
                    // dot at index 0, so it becomes ".cfg.zip". An empty name stays empty.
                    string nomeSenzaEstensione = Path.GetFileName(nomeFile);
                    if (!string.IsNullOrEmpty(nomeSenzaEstensione))
                    {
                        int lastPointIndex = nomeSenzaEstensione.LastIndexOf('.');
                        if (lastPointIndex > 0)
                        {
                            nomeSenzaEstensione = nomeSenzaEstensione.Substring(0, lastPointIndex) + ".zip";
                        }
                        else
                            nomeSenzaEstensione += ".zip";
                    }
                    // Only ULSS16 and ULSS15 get a description string, and every other code passes
                    // an empty one.
                    string descrAziendale = string.Empty;
                    if (codiceAslVenetoPreAccorpamento == CodiceAziendaSanitaria.AziendaULSS16)
                    {
                        descrAziendale = "ULSS 10 VENETO ORIENTALE!";
                    }
                    else if (codiceAslVenetoPreAccorpamento == CodiceAziendaSanitaria.AziendaULSS15)
                    {
                        descrAziendale = "Ulss n. 6 Euganea!";
                    }
                    Utility.Zip.ZipFile(stream, nomeSenzaEstensione, nomeFile, descrAziendale);

                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and then passed on to the caller.
                log.Error(this, ex);
                throw;
            }
        }
    }
}
