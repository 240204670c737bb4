/*
 * Part of the Millewin data-access class that writes clinical data (exam values, RAO codes,
 * attachments, blood pressure, drug prescriptions and flags on cart_terap rows) and reads single
 * fields from exam tables through SQL. Patient-keyed methods come in pairs: the string overload
 * wraps the id in IdMwPatient and forwards to the IIdMw overload. Record writes go through the
 * shared millepat object in a fixed order: NewObject, then Carica or CaricaNuovo with a key, one
 * ScriviAttributo per field, then Aggiorna, and for exam updates DestroyObject. Direct table
 * changes build an SQL string, run it with ExecuteCommand and then send a separate "commit"
 * command.
 */
using Beans;
using Beans.Interface;
using DAO;
using DAO.MillePat;
using log4net;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using Elvetia.Millewin.Contract;
using Elvetia.Security;
using Elvetia.Security.SmartcardLibrary;
using MilleMessage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utility;

namespace DAO.Millewin
{
    public partial class Millewin : IMillewin
    {
        public Millewin()
        { }

        /// <summary>
        /// One Millepat instance per Millewin object, shared by every method here. Calls that pass
        /// no patient key to it (the final AggiungiAllegato call and CompletaAccertamentoCalcolato)
        /// are preceded by SelectSingleLight with the patient's IdEsa.
        /// </summary>
        MillePat.Millepat millepat = new DAO.MillePat.Millepat();
        private string sSissPreviousConnectionStatus = "";

        private static string TIPO_OPZ_UTENTE = "utente";
        private static string TIPO_OPZ_TITOLARE = "titolare";
        private static string TIPO_OPZ_MACCHINA = "MACCHINA";
        private static string TIPO_OPZ_DB = "DATABASE";
        private static string TIPO_OPZ_SISTEMA = "SISTEMA";

        /// <summary>
        /// Effettua un aggiornamento del rao.
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="idIprestazione"></param>
        /// <param name="rao"></param>
        public void AggiornaRao(string idPaziente, string idIprestazione, string rao)
        {
            IIdMw newId = new IdMwPatient(idPaziente);
            AggiornaRao(newId, idIprestazione, rao);
        }

        public void AggiornaRao(IIdMw idPaziente, string idIprestazione, string rao)
        {
            // Loads the exam prescription by a key that joins patient and exam ids, e.g. IdEsa
            // "123" and exam "45" give "codice=123|key2=45"; the two exam updates below build the
            // same key shape. rao is passed to ScriviAttributo with no empty check, unlike
            // AggiornaAccertamentoValore.
            var lotto = millepat.NewObject("i_hl_dataset", "prescrizione_accertamento");
            var key = "codice=" + idPaziente.IdEsa + "|key2=" + idIprestazione;
            millepat.Carica(lotto, key, "");
            millepat.ScriviAttributo(lotto, "codice_giustificazione_prescrizione", rao);
            millepat.Aggiorna(lotto);
            millepat.DestroyObject(lotto);
        }

        /// <summary>
        /// Effettua un aggiornamento del valore e dell'evidenza dell'accertamento.
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="idIprestazione"></param>
        /// <param name="valore"></param>
        /// <param name="evidenza"></param>
        public void AggiornaAccertamentoValore(string idPaziente, string idIprestazione, string valore, string evidenza)
        {
            IIdMw newId = new IdMwPatient(idPaziente);
            AggiornaAccertamentoValore(newId, idIprestazione, valore, evidenza);
        }
        /// <summary>
        /// Effettua un aggiornamento del valore e dell'evidenza dell'accertamento.
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="idIprestazione"></param>
        /// <param name="valore"></param>
        /// <param name="evidenza"></param>
        public void AggiornaAccertamentoValore(IIdMw idPaziente, string idIprestazione, string valore, string evidenza)
        {
            // Nothing is loaded or saved when both valore and evidenza are empty. When only one is
            // given, only that attribute is written, so this call does not overwrite the other
            // one.
            if (!String.IsNullOrEmpty(valore) || !String.IsNullOrEmpty(evidenza))
            {
                var lotto = millepat.NewObject("i_hl_dataset", "prescrizione_accertamento");
                var key = "codice=" + idPaziente.IdEsa + "|key2=" + idIprestazione;
                millepat.Carica(lotto, key, "");
                if (!String.IsNullOrEmpty(valore))
                {
                    millepat.ScriviAttributo(lotto, "risultato_referto", valore);
                }
                if (!String.IsNullOrEmpty(evidenza))
                {
                    millepat.ScriviAttributo(lotto, "evidenza", evidenza);
                }
                millepat.Aggiorna(lotto);
                millepat.DestroyObject(lotto);
            }
        }

        /// <summary>
        /// Aggiorna un attributo dell'accertamento.
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="idIprestazione"></param>
        /// <param name="alias"></param>
        /// <param name="valore_alias"></param>
        public void AggiornaAccertamentoItem(string idPaziente, string idIprestazione, string alias, string valore_alias)
        {
            IIdMw newId = new IdMwPatient(idPaziente);
            AggiornaAccertamentoItem(newId, idIprestazione, alias, valore_alias);
        }
        public void AggiornaAccertamentoItem(IIdMw idPaziente, string idIprestazione, string alias, string valore_alias)
        {
            // Writes one attribute whose name is given by alias. Both alias and its value must be
            // non-empty; otherwise the call does nothing and no record is loaded.
            if (!String.IsNullOrEmpty(alias) && !String.IsNullOrEmpty(valore_alias))
            {
                var lotto = millepat.NewObject("i_hl_dataset", "prescrizione_accertamento");
                var key = "codice=" + idPaziente.IdEsa + "|key2=" + idIprestazione;
                millepat.Carica(lotto, key, "");
                millepat.ScriviAttributo(lotto, alias, valore_alias);
                millepat.Aggiorna(lotto);
                millepat.DestroyObject(lotto);
            }
        }


        public string GetIdImpegnativaFromIdAccertamento(string id_accert)
        {
            string ret = string.Empty;
            // Follows the links from cart_accert through cart_righe_impegnative (rowid_tar) to
            // cart_impegnative (rowid_imp) to find the cart_impegnative rowid that belongs to the
            // given exam rowid.
            string query = ("SELECT cart_impegnative.rowid FROM cart_impegnative, cart_righe_impegnative, cart_accert WHERE ("
                        + ("cart_impegnative.rowid = cart_righe_impegnative.rowid_imp AND "
                        + ("cart_righe_impegnative.rowid_tar = cart_accert.rowid AND "
                        + ("cart_accert.rowid = " + this.Quote(id_accert)))));
            List<string> lstrecords = this.ExecuteSelect(query);
            try
            {
                // Only the first returned line is used. Carriage returns and double quotes are
                // stripped, so a line "\"17\"\r" becomes 17. A null or empty result list, or any
                // other failure here, is swallowed and the method returns an empty string.
                ret = lstrecords[0];
                ret = ret.Replace("\r", string.Empty);
                ret = ret.Replace("\"", string.Empty);
            }
            catch
            {
                //nothing;
            }
            return ret;
        }







        /// <summary>
        /// Ritorna il campo AC_MEM da CART_ACCERT
        /// </summary>
        /// <param name="codice">codice  medico</param>
        /// <param name="rowid">rowid della cart_accert</param>
        /// <returns></returns>
        public string GetAccMemFromAccertamento(string codice, string rowid)
        {
            string ret = string.Empty;

            // Both codice and rowid must match. The first line gets the same cleanup of \r and
            // double quotes as above, and an empty string is returned when nothing is found.
            String sql_command_text = "SELECT ac_mem FROM cart_accert WHERE " +
                                                     "codice = " + this.Quote(codice) + " AND  " +
                                                      "rowid = " + this.Quote(rowid);
            var lista = this.ExecuteSelect(sql_command_text);
            try
            {
                ret = lista[0];
                ret = ret.Replace("\r", string.Empty);
                ret = ret.Replace("\"", string.Empty);
            }
            catch
            {
                //nothing;
            }

            return ret;
        }



        public string AggiungiAccertamento(String codice_prestazione, String codice_problema)
        {
            return millepat.AggiungiAccertamento(codice_prestazione, codice_problema);
        }

        /// <summary>
        /// Aggiunge un allegato all'accertamento selezionato
        /// </summary>
        /// <param name="idPaziente">paziente</param>
        /// <param name="filename">filename</param>
        /// <param name="nota">nota</param>
        public void AggiungiAllegato(string idPaziente, string filename, string nota)
        {
            IIdMw newId = new IdMwPatient(idPaziente);
            AggiungiAllegato(newId, filename, nota);
        }

        /// <summary>
        /// Aggiunge un allegato all'accertamento selezionato
        /// </summary>
        /// <param name="idPaziente">paziente</param>
        /// <param name="filename">filename</param>
        /// <param name="nota">nota</param>
        public void AggiungiAllegato(IIdMw idPaziente, string filename, string nota)
        {
            // The source file is checked before anything else. If it is missing, a generic
            // Exception with an Italian message is thrown and no patient is selected.
            if (!System.IO.File.Exists(filename))
            {
                throw new Exception("Il file non esiste");
            }

            // The patient is selected on millepat before the copy, because the final
            // AggiungiAllegato call on millepat carries no patient id.
            millepat.SelectSingleLight(idPaziente.IdEsa);
            string imgdir = GetDirImmagini();
            // The file keeps its own name but is copied into the image directory under whatever
            // name GetUniqueFilename returns. Only the bare file name, without directory, is
            // recorded: C:\scan\ref.pdf is copied to <imgdir>\ref.pdf (or the name returned
            // instead) and stored as ref.pdf.
            String dstFileName = Path.GetFileName(filename);
            dstFileName = Path.Combine(imgdir, dstFileName);
            dstFileName = Utility.Tools.GetUniqueFilename(dstFileName);
            System.IO.File.Copy(filename, dstFileName);
            dstFileName = Path.GetFileName(dstFileName);


            // The attachment is recorded against "cart_immagini" with an empty third argument and
            // the caller's note.
            millepat.AggiungiAllegato(dstFileName, "cart_immagini", "", nota);
        }

        private string GetDirImmagini()
        {
            // The image directory is read from the imgdir value of an HKLM registry key, and the
            // key is closed only when it was opened. If the key is absent, or the value is null or
            // empty, the directory falls back to an Immagini folder under the application base
            // directory.
            string imgdir = null;
            RegistryKey miRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\OPZIONI");
            if (miRegKey != null)
            {
                imgdir = (string)miRegKey.GetValue("imgdir");
                miRegKey.Close();
            }
            if (string.IsNullOrEmpty(imgdir))
            {
                imgdir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Immagini");
            }
            return imgdir;
        }
        /// <summary>
        /// Aggiunge una pressione arteriosa al paziente
        /// </summary>
        /// <param name="idPaziente">paziente</param>
        /// <param name="press">MisurePressione</param>
        public string AggiungiPressione(string idPaziente, MisurePressione press)
        {
            IIdMw newId = new IdMwPatient(idPaziente);
            return AggiungiPressione(newId, press);
        }
        /// <summary>
        /// Aggiunge una pressione arteriosa al paziente
        /// </summary>
        /// <param name="idPaziente">paziente</param>
        /// <param name="press">MisurePressione</param>
        public string AggiungiPressione(IIdMw idPaziente, MisurePressione press)
        {
            return AggiungiPressioneMillepat(idPaziente, press);
        }

        /// <summary>
        /// Aggiunge un farmaco alla terapia corrente
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="terapia">Farmaco</param>
        /// <param name="dataFine">Data fine trattamento (puo' essere nullo)</param>
        /// <returns>Restituisce codice Mw della prescrizione</returns>
        public String AggiungiFarmaco(String idPaziente, Terapia terapia, DateTime? dataFine)
        {
            IIdMw newId = new IdMwPatient(idPaziente);
            return AggiungiFarmaco(newId, terapia, dataFine);
        }
        /// <summary>
        /// Aggiunge un farmaco alla terapia corrente
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="terapia">Farmaco</param>
        /// <param name="dataFine">Data fine trattamento (puo' essere nullo)</param>
        /// <returns>Restituisce codice Mw della prescrizione</returns>
        public String AggiungiFarmaco(IIdMw idPaziente, Terapia terapia, DateTime? dataFine)
        {
            // The result stays null when the drug has no minsan code, or when the catalogue lookup
            // gives nothing and the Terapia lacks a name or an ATC code; in those cases no
            // prescription object is created. Otherwise it ends as the id_prescrizione_mw
            // attribute read back after Aggiorna, which replaces the value returned by
            // CaricaNuovo.
            String codMw = null;

            String minsan = terapia.CodiceMinsan;
            if (!String.IsNullOrEmpty(minsan))
            {
                // The catalogue lookup of the Italian drug code by minsan picks the branch. When
                // it succeeds, catalogue values win for ATC code, name and active ingredient, and
                // the Terapia fields serve only as fallbacks.
                string codIntInGpiIt = GetDettaglioFarmaco(DettaglioFarmaco.CodiceItalianoFarmaco, minsan);
                if (!String.IsNullOrEmpty(codIntInGpiIt))
                {
                    String newObject = millepat.NewObject("i_hl_dataset", "prescrizione_farmaco");
                    // The new-record key is the patient's IdEsa followed by a single "|", e.g.
                    // "123|".
                    String key = idPaziente.IdEsa + "|";
                    codMw = millepat.CaricaNuovo(newObject, key);
                    if (terapia.DataPrecrizione != null)
                    {
                        // The prescription date is written as yyyy-MM-dd. When DataPrecrizione is
                        // null the attribute is not written at all.
                        millepat.ScriviAttributo(newObject, "data_prescrizione", terapia.DataPrecrizione.Value.ToString("yyyy-MM-dd"));
                    }

                    // A quantity of zero or below is stored as "1": Quantita 0 gives "1", while 3
                    // stays "3".
                    if (terapia.Quantita > 0)
                    {
                        millepat.ScriviAttributo(newObject, "quantita", terapia.Quantita.ToString());
                    }
                    else
                    {
                        millepat.ScriviAttributo(newObject, "quantita", "1");
                    }
                    millepat.ScriviAttributo(newObject, "codice_minsan", minsan);

                    // codIntInGpiIt is reused for each catalogue lookup, so each block acts only
                    // on the result of the lookup right before it.
                    codIntInGpiIt = GetDettaglioFarmaco(DettaglioFarmaco.CodiceAtcDalPiano, minsan);
                    if (!String.IsNullOrEmpty(codIntInGpiIt))
                    {
                        millepat.ScriviAttributo(newObject, "codice_atc", codIntInGpiIt);
                    }
                    else if (terapia.ATC != null && !String.IsNullOrEmpty(terapia.ATC.CodiceAtc))
                    {
                        millepat.ScriviAttributo(newObject, "codice_atc", terapia.ATC.CodiceAtc);
                    }

                    // The Italian drug code is looked up again and becomes nome_prescrizione.
                    // terapia.Nome is used only if this second lookup returns empty.
                    codIntInGpiIt = GetDettaglioFarmaco(DettaglioFarmaco.CodiceItalianoFarmaco, minsan);
                    if (!String.IsNullOrEmpty(codIntInGpiIt))
                    {
                        millepat.ScriviAttributo(newObject, "nome_prescrizione", codIntInGpiIt);
                    } else if(!String.IsNullOrEmpty(terapia.Nome)) {
                        millepat.ScriviAttributo(newObject, "nome_prescrizione", terapia.Nome);
                    }

                    // The drug class has no Terapia fallback: it is written only when the
                    // catalogue returns it. Continuative code and dosage, below, come only from
                    // Terapia.
                    codIntInGpiIt = GetDettaglioFarmaco(DettaglioFarmaco.CodiceClasseFarmaco, minsan);
                    if (!String.IsNullOrEmpty(codIntInGpiIt))
                    {
                        millepat.ScriviAttributo(newObject, "codice_mw_classe_farmaco", codIntInGpiIt);
                    }

                    codIntInGpiIt = GetDettaglioFarmaco(DettaglioFarmaco.CodicePaDalPiano, minsan);
                    if (!String.IsNullOrEmpty(codIntInGpiIt))
                    {
                        millepat.ScriviAttributo(newObject, "codice_principio_attivo", codIntInGpiIt);
                    }
                    else if (terapia.Principio_Attivo != null && !String.IsNullOrEmpty(terapia.Principio_Attivo.CodicePrincipioAttivo))
                    {
                        millepat.ScriviAttributo(newObject, "codice_principio_attivo", terapia.Principio_Attivo.CodicePrincipioAttivo);
                    }

                    if (!String.IsNullOrEmpty(terapia.CodiceMwContinuativo))
                    {
                        millepat.ScriviAttributo(newObject, "codice_mw_farmaco_continuativo", terapia.CodiceMwContinuativo);
                    }

                    if (!String.IsNullOrEmpty(terapia.Posologia))
                    {
                        millepat.ScriviAttributo(newObject, "posologia", terapia.Posologia);
                    }
                    millepat.Aggiorna(newObject);

                    codMw = millepat.LeggiAttributo(newObject, "id_prescrizione_mw");
                }
                else if (terapia.ATC != null && !String.IsNullOrEmpty(terapia.Nome) && !String.IsNullOrEmpty(terapia.ATC.CodiceAtc))
                {
                    // Branch for drugs the catalogue does not know. It needs the ATC object, a
                    // name and an ATC code, and writes the prescription from the Terapia fields
                    // alone. No drug class is written here.
                    String newObject = millepat.NewObject("i_hl_dataset", "prescrizione_farmaco");
                    String key = idPaziente.IdEsa + "|";

                    codMw = millepat.CaricaNuovo(newObject, key);

                    if (!String.IsNullOrEmpty(minsan))
                    {
                        millepat.ScriviAttributo(newObject, "codice_minsan", minsan);
                    }
                    if (!String.IsNullOrEmpty(terapia.Nome))
                    {
                        millepat.ScriviAttributo(newObject, "nome_prescrizione", terapia.Nome);
                    }
                    if (!String.IsNullOrEmpty(terapia.ATC.CodiceAtc))
                    {
                        millepat.ScriviAttributo(newObject, "codice_atc", terapia.ATC.CodiceAtc);
                    }

                    if (terapia.Principio_Attivo != null && terapia.Principio_Attivo.CodicePrincipioAttivo != null && !String.IsNullOrEmpty(terapia.Principio_Attivo.CodicePrincipioAttivo))
                    {
                        millepat.ScriviAttributo(newObject, "codice_principio_attivo", terapia.Principio_Attivo.CodicePrincipioAttivo);
                    }


                    if (terapia.DataPrecrizione != null)
                    {
                        millepat.ScriviAttributo(newObject, "data_prescrizione", terapia.DataPrecrizione.Value.ToString("yyyy-MM-dd"));
                    }

                    if (!String.IsNullOrEmpty(terapia.CodiceMwContinuativo))
                    {
                        millepat.ScriviAttributo(newObject, "codice_mw_farmaco_continuativo", terapia.CodiceMwContinuativo);
                    }

                    if (!String.IsNullOrEmpty(terapia.Posologia))
                    {
                        millepat.ScriviAttributo(newObject, "posologia", terapia.Posologia);
                    }

                    if (terapia.Quantita > 0)
                    {
                        millepat.ScriviAttributo(newObject, "quantita", terapia.Quantita.ToString());
                    }
                    else
                    {
                        millepat.ScriviAttributo(newObject, "quantita", "1");
                    }

                    millepat.Aggiorna(newObject);
                    codMw = millepat.LeggiAttributo(newObject, "id_prescrizione_mw");
                }
            }
            return codMw;
        }

        /// <summary>
        /// Setta a Continuativo il farmaco inserito se è la terapia corrente
        /// Bisogna passare il minsan perchè se si passa il rowid il continuativo non viene stampato in ricetta
        /// </summary>
        /// <param name="minsan"></param>
        /// <param name="idPaziente"></param>
        /// <param name="idMedico"></param>
        /// <returns>"1" se il farmaco continuativo viene aggiornato, "0" altrimenti, null se non ci sono farmaci</returns>
        public string FixContinuativi(string minsan, string idPaziente, string idMedico)
        {
            IIdMw newId = new IdMwPatient(idPaziente);
            return FixContinuativi(minsan, newId, idMedico);
        }

        /// <summary>
        /// Setta a Continuativo il farmaco inserito se è la terapia corrente
        /// Bisogna passare il minsan perchè se si passa il rowid il continuativo non viene stampato in ricetta
        /// </summary>
        /// <param name="minsan"></param>
        /// <param name="idPaziente"></param>
        /// <param name="idMedico"></param>
        /// <returns>"1" se il farmaco continuativo viene aggiornato, "0" altrimenti, null se non ci sono farmaci</returns>
        public string FixContinuativi(string minsan, IIdMw idPaziente, string idMedico)
        {
            String continuativo = null;


            // The match uses minsan, the patient's IdStr (not IdEsa as the millepat keys do) and
            // the doctor id. data_open is formatted by the query as yyyymmdd so that it can be
            // parsed below.
            String key2 = "SELECT rowid, dateformat(data_open, 'yyyymmdd'), te_c_flag FROM cart_terap WHERE " +
                            "co_codifa = " + Quote(minsan) + " AND " +
                            "codice = " + Quote(idPaziente.IdStr) + " AND " +
                            "userid = " + Quote(idMedico);



            // The loop reads columns by these names, not by the SQL expressions, so this array
            // must stay aligned with the SELECT list: rowid, formatted data_open, te_c_flag.
            string[] colonne = new string[] { "rowid", "data_open", "continuativo" };
            List<string> lista = ExecuteSelectLarge(key2);
            DataTable dt = GetDataTableFromListofString(lista, colonne);
            DateTime? data = null;
            string rowidUltimoContinuativo = null;
            foreach (DataRow dr in dt.Rows)
            {
                // Rows with a null rowid or a null data_open are skipped completely. They cannot
                // be chosen, and their flag is left as it is.
                if (!dr.IsNull("rowid"))
                {
                    var row = (String)dr["rowid"];
                    if (!dr.IsNull("data_open"))
                    {

                        DateTime tmpd;
                        // A row replaces the current candidate only when its date is strictly
                        // later, so on equal dates the first row read wins. Rows whose date does
                        // not parse cannot be chosen, but their flag is still cleared below.
                        if (DateTime.TryParseExact(dr["data_open"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpd))
                        {
                            if ((!data.HasValue))
                            {
                                data = tmpd;
                                rowidUltimoContinuativo = row;
                            }
                            else if (data.HasValue && ((tmpd) > ((DateTime)data)))
                            {
                                data = tmpd;
                                rowidUltimoContinuativo = row;
                            }
                        }

                        //METTERE CONTINUATIVO = "" TUTTI I CONTINUATIVI PRECEDENTI
                        if (!dr.IsNull("continuativo"))
                        {
                            // Every row flagged c or C is cleared during the scan, including the
                            // one that will be chosen. The flag is set only after the loop, so the
                            // chosen row ends as 'C'. Example: row A is earlier with flag C and
                            // row B is later with an empty flag; A is cleared, B is chosen and
                            // flagged C.
                            if ((dr["continuativo"].ToString().ToLower()) == "c")
                            {
                                UpdateContinuitaFarmaco(row, false);
                            }
                        }
                    }

                }
            }



            // Returns "1" or "0" from the final update. It stays null when no row had a parsable
            // date.
            if (!String.IsNullOrEmpty(rowidUltimoContinuativo))
            {
                continuativo = UpdateContinuitaFarmaco(rowidUltimoContinuativo, true) ? "1" : "0";
            }

            return continuativo;
        }

        private bool UpdateContinuitaFarmaco(string rowid, bool continuativo)
        {

            // Sets te_c_flag to 'C' or to an empty string on one cart_terap row and refreshes
            // data_upd and time_last. The "commit" is sent as a separate command whatever the
            // update returned, and only the update's result is returned.
            String key1 = "UPDATE cart_terap SET " +
            "data_upd = now(), " +
            "time_last = now(), ";

            if (continuativo)
            {
                key1 += "te_c_flag = 'C' ";
            }
            else
            {
                key1 += "te_c_flag = '' ";
            }

            key1 += "WHERE rowid = " + Quote(rowid);

            bool lResult = ExecuteCommand(key1);
            ExecuteCommand("commit");

            return lResult;
        }

        /// <summary>
        /// Setta se farmaco è stampato
        /// </summary>
        /// <param name="rowid">rowid del farmaco</param>
        /// <param name="setStampato">true se va settato stampato</param>
        public bool SetFarmacoStampato(string rowid, bool setStampato)
        {
            // Same pattern as UpdateContinuitaFarmaco: stampato becomes '1' or '0', the timestamps
            // are refreshed, and a separate "commit" follows. The UPDATE's result is returned.
            String key1 = "UPDATE cart_terap SET " +
            "data_upd = now(), " +
            "time_last = now(), " +
            "stampato = ";

            if (setStampato)
            {
                key1 += "'1' ";
            }
            else
            {
                key1 += "'0' ";
            }

            key1 += "WHERE rowid = " + Quote(rowid);

            bool lResult = ExecuteCommand(key1);
            ExecuteCommand("commit");

            return lResult;
        }

        public string CompletaAccertamentoCalcolato(IIdMw idPaziente, string rowid)
        {
            // The patient is selected on millepat first, because the completion call passes only
            // the exam rowid.
            millepat.SelectSingleLight(idPaziente.IdEsa);
            return millepat.CompletaAccertamentoCalcolato(rowid);
        }


        public Credenziali GetCredenziali(string projectId, string codiceFiscaleIntestatario, bool isPinRequired)
        {
            X509Certificate2 certificato = null;
            // The certificate returned through the out parameter is discarded; only the
            // credentials are returned.
            return EncryptedCredentialsWrapper.GetCredenziali(projectId, isPinRequired, codiceFiscaleIntestatario, User, out certificato, "_uid", true);
        }

        /// <summary>
        /// Torna la bean contente Username, password e mac-address del SISS (la cui password è in chiaro!)
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="utenteCorrenteMw">Utente attualmente loggato in Millewin</param>
        /// <param name="idTitolareAssistitoMw">id del titolare dell'assistito</param>
        /// <param name="isPinRequired">è false solo nel caso in cui si vogliono ottenere le credenziali lato webapp</param>
        /// <returns></returns>
        public Credenziali GetCredenziali(string projectId, Beans.User utenteCorrenteMw, IdMwUser idTitolareAssistitoMw, bool isPinRequired)
        {
            // Hands all arguments plus this Millewin instance to DaoTools and returns its result.
            return DaoTools.GetCredenziali(projectId, utenteCorrenteMw, idTitolareAssistitoMw, isPinRequired, this);

        }

        /// <summary>
        /// Se il parametro di gestione con codice SISS_check_connection_status è attivo
        /// allora si attiva la tracciatura delle informazioni necessarie alla risoluzione delle problematiche di connettività col SISS.
        /// </summary>
        /// <param name="sLineToLog">riga di log</param>
        private void SissConnectionStatus(string sLineToLog)
        {
            // The flag is re-read on every call from mw_gate key SISS_check_connection_status with
            // region argument "030". A null resource becomes an empty string before string2logic.
            bool bLogSissConnectionStatus = Utility.GenericUtils.string2logic(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_check_connection_status", "030")?.ToString() ?? "");

            if (bLogSissConnectionStatus)
            {
                // When enabled, each call appends CRLF, a local timestamp (yyyy-MM-dd
                // HH:mm:ss.ffff), a tab and the text to SissConnectionStatus.log in the base
                // directory. File.AppendAllText creates the file if it is missing, and the leading
                // CRLF makes the file start with an empty line.
                string sLogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SissConnectionStatus.log");
                string sNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff");
                string sSissStatus = sLineToLog;
                File.AppendAllText(sLogFile, "\r\n" + sNow + "\t" + sSissStatus);
            }
        }
    }
}
