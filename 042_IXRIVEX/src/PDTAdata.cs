/*
 * Builds PDTA records and PPIP measurement lists for one doctor, using one of two data paths
 * chosen by the constructor. PDTA records hold one patient each, with diabetes and BPCO sublists.
 * With an IMillewin connection, EstraiDati2 first refreshes the IXRIVEXDatamart tables in
 * SetDatamart. It then runs CaricaPDTA for each non-deleted patient, whose SQL queries return
 * tab-separated text that GetDataTableFromListofString turns into string DataTables, and it ends
 * with SetDatamartExtra whether or not extraction succeeded. With DBConnectionParams,
 * EstraiDatiFast fetches each data category for all patients at once through the adapters, as
 * dictionaries keyed by IIdMw, and ConvertToPDTA folds each patient's share into one record. Each
 * public extraction method checks mMillewin and hands over to its counterpart, so callers reach
 * the right path through either name.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Elvetia.Millewin.Contract;
using Utility;

using MilleBridge.Adapter.Interface;
using MilleBridge.Adapter;
using Beans.Interface;

using log4net;


namespace IXRIVEX
{
    /// <summary>
    /// Holds either an IMillewin connection or a set of adapters, as set by the constructors. The
    /// four extraction entry points test mMillewin for null to decide which of the two paths to
    /// run.
    /// </summary>
    public class PDTAdata
    {
        /// <summary>
        /// Set only by the first constructor. When it is null, EstraiDati2 and EstraiDati route to
        /// the adapter-based Fast overloads.
        /// </summary>
        private IMillewin mMillewin;
        /// <summary>
        /// Loads the doctor's patients for EstraiDatiFast. It stays null unless the object was
        /// built from DBConnectionParams.
        /// </summary>
        private IPatientAdapter<IPazienteBase> mPatientAdapter = null;
        /// <summary>
        /// This adapter and the four below are assigned only by the DBConnectionParams constructor,
        /// and only the Fast methods read them.
        /// </summary>
        private IAccertamentoPrescrAdapter<Beans.Accertamento> mAccertamentoPrescrAdapter;
        private IProblemaPrescrAdapter<Beans.Problema> mProblemaAdapter;
        private ITerapiaAdapter<Beans.Terapia> mTerapiaAdapter;
        private IVaccinoAdapter<Beans.Vaccino> mVaccinoAdapter;
        private IPressioneAdapter<Beans.MisurePressione> mPressioneAdapter;

        private ILog mLog;

        /// <summary>
        /// Connection-based setup. The adapters stay null, so EstraiDati2 and EstraiDati run their
        /// SQL paths, and the Fast overloads route back to them.
        /// </summary>
        public PDTAdata(IMillewin m)
        {
            this.mLog = LogManager.GetLogger(typeof(PDTAdata));
            this.mMillewin = m;
            this.mPatientAdapter = null;
        }

        /// <summary>
        /// Adapter-based setup. Every adapter is built from the same BackEnd, and mMillewin stays
        /// null so EstraiDati2 and EstraiDati hand over to the Fast overloads. AccertToDataTable
        /// and the private query helpers read mMillewin, so they belong to the other setup.
        /// </summary>
        public PDTAdata(DBConnectionParams BackEnd)
        {
            this.mLog = LogManager.GetLogger(typeof(PDTAdata));
            this.mPatientAdapter = new PazienteBaseAdapter(BackEnd);
            this.mAccertamentoPrescrAdapter = new AccertamentoPrescrAdapter(BackEnd);
            this.mProblemaAdapter = new ProblemaPrescrAdapter(BackEnd);
            this.mTerapiaAdapter = new TerapiaAdapter(BackEnd);
            this.mVaccinoAdapter = new VaccinoAdapter(BackEnd);
            this.mPressioneAdapter = new PressioneAdapter(BackEnd);
            this.mMillewin = null;
        }

        /// <summary>
        /// Wraps Value in single quotes for use as a SQL literal and doubles any embedded quote, so
        /// a'b becomes 'a''b'.
        /// </summary>
        protected string Quote(string Value)
        {
            try
            {
                return "'" + Value.Replace("'", "''") + "'";
            }
            catch
            {
                // Calling Replace on a null Value throws, so a null comes back as null and adds
                // nothing when concatenated into a query.
                return Value;
            }
        }

        /// <summary>
        /// Does the same quote doubling as Quote but adds no surrounding quotes, for text placed
        /// inside a literal that already exists. A null Value is returned as null.
        /// </summary>
        protected string Sanitize(string Value)
        {
            try
            {
                return Value.Replace("'", "''");
            }
            catch
            {
                return Value;
            }
        }

        /// <summary>
        /// Prepares the IXRIVEXDatamart row and the per-indicator tables for this doctor before
        /// extraction. The order matters here. The p3, p4 and p5 scores are recomputed before
        /// DataEstrazione is stamped, and the p62, p63, p817 and p819 scores after it. All the
        /// cleanups that follow compare against the DataEstrazione still stored from the previous
        /// run.
        /// </summary>
        private void SetDatamart(DateTime dataEstrazione, string idMedico)
        {
            // First day of the extraction month: a dataEstrazione on the 17th gives the 1st of the
            // same month and year.
            DateTime dataLimite = new DateTime(dataEstrazione.Year, dataEstrazione.Month, 1);
            // Deletes the doctor's row once its stored DataEstrazione falls before the first of
            // the current month. A null DataEstrazione makes the last comparison unknown, so such
            // a row survives. With the row gone, the insert below recreates it with zero scores,
            // so each new month starts from scratch.
            string strQuery = "delete from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, " + Quote(idMedico) + ") < '" + dataLimite.ToString("yyyy-MM-dd") + "' and DataEstrazione < '" + dataLimite.ToString("yyyy-MM-dd") + "'";
            // A failed delete throws before any other step runs. EstraiDati2 catches it, runs
            // SetDatamartExtra and rethrows.
            if (!mMillewin.ExecuteCommand(strQuery))
            {
                throw new Exception("UPDATE - IXRIVEX - DATAMART");
            }

            // Creates the zeroed row only when none exists for the doctor and at least one
            // Paziente row of this doctor was modified on or before dataEstrazione; top 1 limits
            // it to one row. Deleted patients are not excluded here, unlike in the pruning below.
            strQuery = "if ( not exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + ") ) " +
                       "insert into IXRIVEXDatamart select top 1 " + Quote(idMedico) + ", 0, 0, 0, 0, 0, 0, 0, null from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and [Data Ultima Modifica Paziente] <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            // The result is not checked, so when no row is inserted the later updates simply match
            // nothing.
            mMillewin.ExecuteCommand(strQuery);

            // Removes p3 rows whose patient is no longer a non-deleted patient of this doctor. The
            // exists clause limits this to runs where the stored DataEstrazione, with null read as
            // 1900-01-01, is earlier than dataEstrazione. Repeating an extraction for the same
            // date therefore skips it. The statements for p4, p5 and p62 have the same shape.
            strQuery = "delete from IXRIVEXDatamart_p3 where IdMedico = " + Quote(idMedico) + " and IdPaziente not in ( select [Id Progressivo] from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and Eliminato = 'N' ) and exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "' )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p4 where IdMedico = " + Quote(idMedico) + " and IdPaziente not in ( select [Id Progressivo] from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and Eliminato = 'N' ) and exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "' )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p5 where IdMedico = " + Quote(idMedico) + " and IdPaziente not in ( select [Id Progressivo] from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and Eliminato = 'N' ) and exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "' )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p62 where IdMedico = " + Quote(idMedico) + " and IdPaziente not in ( select [Id Progressivo] from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and Eliminato = 'N' ) and exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "' )";
            mMillewin.ExecuteCommand(strQuery);

            // Clears all seven scores before they are recounted, under the same not-yet-stamped
            // condition, so a rerun on the same date keeps the scores already written. Neither
            // this update nor the pruning around it changes DataEstrazione, so the condition reads
            // the same on both sides of it.
            strQuery = "update IXRIVEXDatamart set p3_Punteggio = 0, p4_Punteggio = 0, p5_Punteggio = 0, p62_Punteggio = 0, p63_Punteggio = 0, p817_Punteggio = 0, p819_Punteggio = 0 where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);

            // The p63, p817 and p819 tables are pruned by the same rule as p3 to p62, after the
            // score reset.
            strQuery = "delete from IXRIVEXDatamart_p63 where IdMedico = " + Quote(idMedico) + " and IdPaziente not in ( select [Id Progressivo] from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and Eliminato = 'N' ) and exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "' )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p817 where IdMedico = " + Quote(idMedico) + " and IdPaziente not in ( select [Id Progressivo] from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and Eliminato = 'N' ) and exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "' )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p819 where IdMedico = " + Quote(idMedico) + " and IdPaziente not in ( select [Id Progressivo] from Paziente where [Codice Medico Di Famiglia] = " + Quote(idMedico) + " and Eliminato = 'N' ) and exists ( select * from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') < '" + dataEstrazione.ToString("yyyy-MM-dd") + "' )";
            mMillewin.ExecuteCommand(strQuery);

            // Sets the score to the number of this doctor's rows in IXRIVEXDatamart_p3, so 12 rows
            // give p3_Punteggio = 12. A count of zero leaves the column as it is, which after the
            // reset is 0. The count covers every p3 row of the doctor, with no date filter. The <=
            // test lets a same-date rerun recount.
            strQuery = "update IXRIVEXDatamart set p3_Punteggio = ( select count(*) from IXRIVEXDatamart_p3 where IdMedico = " + Quote(idMedico) + ") where ( select count(*) from IXRIVEXDatamart_p3 where IdMedico = " + Quote(idMedico) + ") != 0 and IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "update IXRIVEXDatamart set p4_Punteggio = ( select count(*) from IXRIVEXDatamart_p4 where IdMedico = " + Quote(idMedico) + ") where ( select count(*) from IXRIVEXDatamart_p4 where IdMedico = " + Quote(idMedico) + ") != 0 and IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "update IXRIVEXDatamart set p5_Punteggio = ( select count(*) from IXRIVEXDatamart_p5 where IdMedico = " + Quote(idMedico) + ") where ( select count(*) from IXRIVEXDatamart_p5 where IdMedico = " + Quote(idMedico) + ") != 0 and IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);

            // Stamps the current date on the doctor's row. SQL Server converts the quoted idMedico
            // to the int variable, so the id has to be numeric text for this statement to run. A
            // false result throws.
            strQuery = "declare @IdMedico int = " + Quote(idMedico) + "; update IXRIVEXDatamart set DataEstrazione = '" + dataEstrazione.ToString("yyyy-MM-dd") + "' where IdMedico = @IdMedico";
            if (!mMillewin.ExecuteCommand(strQuery))
            {
                throw new Exception("UPDATE - IXRIVEX - DATAMART - DATA");
            }

            // The stored date now equals dataEstrazione, so the <= test still selects the row.
            // When dataEstrazione is earlier than the date stored before this run, p3 to p5 were
            // not recounted above, but these four are, because the stamp has just lowered the
            // stored date.
            strQuery = "update IXRIVEXDatamart set p62_Punteggio = ( select count(*) from IXRIVEXDatamart_p62 where IdMedico = " + Quote(idMedico) + ") where ( select count(*) from IXRIVEXDatamart_p62 where IdMedico = " + Quote(idMedico) + ") != 0 and IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "update IXRIVEXDatamart set p63_Punteggio = ( select count(*) from IXRIVEXDatamart_p63 where IdMedico = " + Quote(idMedico) + ") where ( select count(*) from IXRIVEXDatamart_p63 where IdMedico = " + Quote(idMedico) + ") != 0 and IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "update IXRIVEXDatamart set p817_Punteggio = ( select count(*) from IXRIVEXDatamart_p817 where IdMedico = " + Quote(idMedico) + ") where ( select count(*) from IXRIVEXDatamart_p817 where IdMedico = " + Quote(idMedico) + ") != 0 and IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "update IXRIVEXDatamart set p819_Punteggio = ( select count(*) from IXRIVEXDatamart_p819 where IdMedico = " + Quote(idMedico) + ") where ( select count(*) from IXRIVEXDatamart_p819 where IdMedico = " + Quote(idMedico) + ") != 0 and IdMedico = " + Quote(idMedico) + " and coalesce(DataEstrazione, '1900-01-01') <= '" + dataEstrazione.ToString("yyyy-MM-dd") + "'";
            mMillewin.ExecuteCommand(strQuery);

            // Removes rows with a null IdMedico for every doctor. This also keeps the NOT IN
            // subqueries in SetDatamartExtra from comparing against a null, which would make them
            // match no row at all.
            mMillewin.ExecuteCommand("delete from IXRIVEXDatamart where IdMedico is null");
        }

        /// <summary>
        /// Cleanup run after extraction, both on success and on failure. It drops this doctor's row
        /// if the row was created but never stamped. It then purges indicator rows whose doctor has
        /// no datamart row left.
        /// </summary>
        private void SetDatamartExtra(string idMedico)
        {
            // Rows inserted by SetDatamart carry a null DataEstrazione until they are stamped, so
            // this removes a row left behind when a run stopped before the stamp.
            string strQuery = "delete from IXRIVEXDatamart where IdMedico = " + Quote(idMedico) + " and DataEstrazione is null";
            mMillewin.ExecuteCommand(strQuery);
            // These purges are not limited to idMedico. They cover the p3, p4, p5, p62 and p63
            // tables.
            strQuery = "delete from IXRIVEXDatamart_p3 where IdMedico not in ( select IdMedico from IXRIVEXDatamart )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p4 where IdMedico not in ( select IdMedico from IXRIVEXDatamart )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p5 where IdMedico not in ( select IdMedico from IXRIVEXDatamart )";
            mMillewin.ExecuteCommand(strQuery);
            strQuery = "delete from IXRIVEXDatamart_p62 where IdMedico not in ( select IdMedico from IXRIVEXDatamart )";
            mMillewin.ExecuteCommand(strQuery);
            mMillewin.ExecuteCommand("delete from IXRIVEXDatamart_p63 where IdMedico not in ( select IdMedico from IXRIVEXDatamart )");
        }

        /// <summary>
        /// Lists this doctor's patients that are not deleted. The second column holds the
        /// last-modification value, and EstraiDati2 reads the first column as the patient id
        /// passed to CaricaPDTA.
        /// </summary>
        private DataTable GetUtenti(string idMedico)
        {
            string strQuery = "select " +
                    "[Id Progressivo] as [ID PAZIENTE] " +
                    ", [Data Ultima Modifica Paziente] as [DATA_ULTIMA_MODIFICA] " +
               "from " +
                    "Paziente as paz " +
               "where " +
                    "paz.[Codice Medico Di Famiglia] = " + Quote(idMedico) + " and paz.Eliminato = 'N'";
            // The DataTable columns take their names from cols, not from the SQL aliases, so the
            // first column is called ipaz. Callers read the columns by position.
            string[] cols = { "ipaz", "DATA_ULTIMA_MODIFICA" };
            return GetDataTableFromListofString(mMillewin.ExecuteSelect(strQuery), cols);
        }

        /// <summary>
        /// Returns the most recent glucose entry and its date. Both come back empty ("" and null)
        /// when there is no row. The date is read with or without its time part.
        /// </summary>
        private KeyValuePair<string, DateTime?> ExecScript2Glicemia(string idProgPaziente)
        {
            string glicemia = "";
            DateTime? data = null;
            // Picks the newest row by DataOraRegistrazione. idProgPaziente is inserted without
            // quotes, so it has to be numeric text.
            string strQuery = "select top 1 valore, DataOraRegistrazione from Analisi " +
                              "where IdProgPaziente = " + idProgPaziente + " and CodiceAnalisi = " +
                              "'.LA1739.' order by DataOraRegistrazione desc";
            string[] cols = { "valore", "DataOraRegistrazione" };
            // At most one row comes back, so the loop runs zero or one time. With no row, the
            // empty defaults above are returned.
            foreach (DataRow dr in GetDataTableFromListofString(mMillewin.ExecuteSelect(strQuery), cols).Rows)
            {
                if (!dr.IsNull(0))
                {
                    // The cast holds because GetDataTableFromListofString creates every column as
                    // string.
                    glicemia = (string)dr[0];
                }

                if (!dr.IsNull(1))
                {
                    DateTime tmp;
                    // Any other date text leaves data null, while the value itself is still
                    // returned.
                    if (DateTime.TryParseExact(dr[1].ToString(), new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" }, System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out tmp))
                    {
                        data = tmp;
                    }
                }
            }

            KeyValuePair<string, DateTime?> res = new KeyValuePair<string, DateTime?>(glicemia, data);

            return res;
        }

        /// <summary>
        /// Returns the newest diagnosis matching condizione as a code and date pair inside a list.
        /// Because of top 1, the list holds at most one entry, and it is empty when nothing
        /// matches.
        /// </summary>
        private List<KeyValuePair<string, DateTime?>> ExecScript2Cmplc(string idProgPaziente, string condizione)
        {
            List<KeyValuePair<string, DateTime?>> res = new List<KeyValuePair<string, DateTime?>>();
            string diagnosiCmplc = "";
            DateTime? dataCmplc = null;
            // condizione is a raw SQL predicate. Wrapping it in parentheses keeps its OR terms
            // from escaping the patient filter.
            string strQuery = "select top 1 CodiceMalattia, DataOraRegistrazione from Diagnosi where IdProgPaziente = " + idProgPaziente + " " +
                              "and ( " + condizione + " ) order by DataOraRegistrazione desc";
            string[] cols = { "CodiceMalattia", "DataOraRegistrazione" };
            foreach (DataRow dr in GetDataTableFromListofString(mMillewin.ExecuteSelect(strQuery), cols).Rows)
            {
                // Reset for each row so that a row with null fields does not inherit values from
                // an earlier row.
                diagnosiCmplc = "";
                dataCmplc = null;

                if (!dr.IsNull(0))
                {
                    diagnosiCmplc = (string)dr[0];
                }

                if (!dr.IsNull(1))
                {
                    DateTime tmp;
                    if (DateTime.TryParseExact(dr[1].ToString(), new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" }, System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out tmp))
                    {
                        dataCmplc = tmp;
                    }
                }

                // A pair is added even when both parts are empty. CaricaPDTA filters on the date,
                // and for BPCO also on the code.
                KeyValuePair<string, DateTime?> row = new KeyValuePair<string, DateTime?>(diagnosiCmplc, dataCmplc);
                res.Add(row);
            }

            return res;
        }

        /// <summary>
        /// Returns the value and date of one Accertamenti row for the patient. accertamento is
        /// spliced in raw after the equals sign, so the caller passes an already quoted code and
        /// may append an ORDER BY, as CaricaPDTA does to get the newest row. Without an ORDER BY,
        /// the server decides which row top 1 picks.
        /// </summary>
        private KeyValuePair<string, DateTime?> ExecScript2(string idProgPaziente, string accertamento)
        {
            string fumo = "";
            DateTime? data = null;
            string strQuery = "select top 1 valoreBreve, dataRegistrazione from Accertamenti " +
                              "where IdProgPaziente " +
                              "= " + idProgPaziente + " and CodiceAccertamento = " +
                              "" + accertamento;
            string[] cols = { "valoreBreve", "dataRegistrazione" };
            foreach (DataRow dr in GetDataTableFromListofString(mMillewin.ExecuteSelect(strQuery), cols).Rows)
            {
                if (!dr.IsNull(0))
                {
                    fumo = (string)dr[0];
                }

                if (!dr.IsNull(1))
                {
                    DateTime tmp;
                    // Only the date-only format is tried here, so a date text that includes a time
                    // part leaves data null.
                    if (DateTime.TryParseExact(dr[1].ToString(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out tmp))
                    {
                        data = tmp;
                    }
                }
            }

            KeyValuePair<string, DateTime?> res = new KeyValuePair<string, DateTime?>(fumo, data);

            return res;
        }

        /// <summary>
        /// Turns the text lines returned by ExecuteSelect into a DataTable of string columns named
        /// by cols, matching fields to columns by position.
        /// </summary>
        private DataTable GetDataTableFromListofString(List<string> righe, string[] cols)
        {
            DataTable res = new DataTable();
            foreach (string col in cols)
            {
                res.Columns.Add(col, typeof(string));
            }

            // Each line is one record whose fields are separated by tabs. Carriage returns are
            // removed before splitting.
            foreach (string riga in righe)
            {
                List<string> campi = Elvetia.Millewin.Contract.Utils.StringToList(riga.Replace("\r", "").Split(new char[] { '\t' }));
                DataRow dr = res.NewRow();
                // Fields beyond cols.Length are ignored. If the converted list has fewer entries
                // than cols, the List indexer throws ArgumentOutOfRangeException.
                for (int i = 0; i < cols.Length; i++)
                {
                    // Newlines inside a field are dropped.
                    string valore = campi[i].Replace("\n", "");
                    // Empty fields are never written, so they stay DBNull in the new row and
                    // callers' IsNull checks treat them as missing. For a line of 7, tab, tab, X,
                    // column 0 is 7, column 1 is null and column 2 is X.
                    if (!string.IsNullOrEmpty(valore))
                    {
                        dr[i] = valore;
                    }
                }
                res.Rows.Add(dr);
            }
            return res;
        }

        /// <summary>
        /// Builds one PDTA for each non-deleted patient of idMedico through per-patient queries,
        /// after refreshing the datamart tables. Without an IMillewin connection it hands over to
        /// EstraiDatiFast with a fixed start date.
        /// </summary>
        public List<Beans.PDTA> EstraiDati2(string idMedico, DateTime dataEstrazione)
        {
            if (this.mMillewin == null)
                return EstraiDatiFast(idMedico, new DateTime(2015, 1, 1), dataEstrazione);

            // SetDatamart sits inside the try so that a failure there still reaches the cleanup in
            // the catch.
            try
            {
                // Step 1 - Preparazione datamart per tracciamento ultimo aggiornamento DIABETE ed ATTIVITA' FISICA
                SetDatamart(dataEstrazione, idMedico);

                // Step 2 - Estrazione dei dati da passare al PDTA.DLL
                List<Beans.PDTA> fine = new List<Beans.PDTA>();
                // Patients are handled one at a time. Each CaricaPDTA call issues up to five
                // queries, so the query count grows with the number of patients.
                foreach (DataRow dr in GetUtenti(idMedico).Rows)
                {
                    // Column 0 is used both as the patient code and as the id for the queries,
                    // following the column order of GetUtenti.
                    string codicePaziente = (string)dr[0];
                    string idUtente = (string)dr[0];

                    // Step 2.1 - Carico il paziente
                    Beans.PDTA ixrivex = CaricaPDTA(idUtente);
                    ixrivex.CodicePaziente = new Beans.IdMwPatient(codicePaziente);
                    fine.Add(ixrivex);
                }

                // Step 3 - Pulizia delle tabelle di appoggio
                SetDatamartExtra(idMedico);

                return fine;
            }
            catch (Exception ex)
            {
                // Step 3 - Pulizia delle tabelle di appoggio
                SetDatamartExtra(idMedico);
                // The cleanup above has already run, so the datamart is purged before the caller
                // sees the exception.
                throw ex;
            }
        }

        /// <summary>
        /// Returns the Accertamenti rows for the given codes whose DataRegistrazione lies strictly
        /// between dataDa and dataA, newest first. Without an IMillewin connection it delegates to
        /// the adapter-based overload.
        /// </summary>
        public List<Beans.PPIP> EstraiDati(DateTime dataDa, DateTime dataA, List<string> accertamenti, string idMedico)
        {
            if (this.mMillewin == null)
                return EstraiDatiFast(dataDa, dataA, accertamenti, idMedico);

            try
            {
                List<Beans.PPIP> fine = new List<Beans.PPIP>();

                // Builds a comma-separated list of quoted codes: for A and B the loop gives
                // 'A','B', plus a trailing comma that the Remove drops. An empty list leaves
                // codici empty, so Remove is called with index -1 and throws
                // ArgumentOutOfRangeException, which the catch rethrows.
                string codici = string.Empty;
                foreach (string s in accertamenti)
                {
                    codici += Quote(s) + ",";
                }
                codici = codici.Remove(codici.Length - 1, 1);
                // Both bounds are exclusive, so a registration dated exactly dataDa or dataA is
                // left out. The doctor filter is on Accertamenti.CodiceUtente, not on the Paziente
                // table.
                string strQuery = "select "
                        + " Accertamenti.IdProgPaziente, "
                        + " Accertamenti.CodiceAccertamento, "
                        + " Accertamenti.ValoreBreve, "
                        + " Accertamenti.DataOraRegistrazione "
                        + " from Accertamenti where "
                        + " Accertamenti.CodiceUtente = " + Quote(idMedico) + " "
                        + " and "
                        + " Accertamenti.CodiceAccertamento in (" + codici + ") "
                        + " and "
                        + " (Accertamenti.DataRegistrazione < '"
                        + dataA.ToString("yyyy-MM-dd") + "') "
                        + " and "
                        + " (Accertamenti.DataRegistrazione > '"
                        + dataDa.ToString("yyyy-MM-dd") + "') "
                        + " order by Accertamenti.DataOraRegistrazione desc ";

                // Column names matched by position to the select list above.
                string[] cols = { "IdProgPaziente", "CodiceAccertamento", "ValoreBreve", "DataOraRegistrazione" };

                  // This path uses the connection's own ExecuteSelectLarge and
                  // GetDataTableFromListofString, not the private helper of this class.
                  foreach (DataRow dr in this.mMillewin.GetDataTableFromListofString(this.mMillewin.ExecuteSelectLarge(strQuery),cols).Rows)
                  {
                      Beans.PPIP pppip = new Beans.PPIP();
                      // Rows with any null among the four columns are skipped entirely.
                      // DataEffettuazione stays at its default when the date is not
                      // yyyy-MM-dd, with or without its time part.
                      if ((!dr.IsNull(0)) && (!dr.IsNull(1)) && (!dr.IsNull(2)) && (!dr.IsNull(3)))
                      {
                          // The patient id text is wrapped in IdMwPatient, and ValoreBreve goes
                          // into Descrizione.
                          pppip.IdPaziente = new Beans.IdMwPatient((string)dr[0]);
                          pppip.Codice = (string)dr[1];
                          pppip.Descrizione = (string)dr[2];
                          DateTime date;
                          if (DateTime.TryParseExact((dr[3].ToString()), new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
                          {
                              pppip.DataEffettuazione = date;
                          }

                          fine.Add(pppip);
                      }
                  }

                return fine;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one patient's PDTA from Diagnosi and Accertamenti. The diagnosis lookups run
        /// first because every diabetes or BPCO field filled below is written into element 0 of
        /// ListDiabete or ListBPCO. Those fields are skipped when the list is empty.
        /// </summary>
        private Beans.PDTA CaricaPDTA(string idUtente)
        {
            Beans.PDTA res = new Beans.PDTA();

            // Step 2.1.2 - Necessito di sapere il tipo di paziente: BPCO vs Diabete
            List<KeyValuePair<String, DateTime?>> lsDiabete = ExecScript2Cmplc(idUtente,
                         "LEFT (CodiceMalattia, 2) = 'DN' OR LEFT(CodiceMalattia, 2) = 'D1' OR LEFT (CodiceMalattia, 2) = 'D2' OR " +
                         "left(CodiceMalattia, 2) = 'D3' OR left(CodiceMalattia, 2) = 'D4' OR left(CodiceMalattia, 2) = 'D5' OR left(CodiceMalattia, 2) = 'D6' " +
                         "OR left(CodiceMalattia, 2) = 'D7' OR left(CodiceMalattia, 2) = 'D8' OR left(CodiceMalattia, 2) = 'D9' OR " +
                         "left(CodiceMalattia, 2) = 'DM' OR left(CodiceMalattia, 2) = 'DA' OR left(CodiceMalattia, 2) = 'DB' OR left(CodiceMalattia, 2) = 'DC'");
            // ExecScript2Cmplc returns at most one pair, so at most one diabetes row is added, and
            // only when its date parsed.
            foreach (KeyValuePair<String, DateTime?> kvp in lsDiabete)
            {
                if (kvp.Value.HasValue)
                {
                    Beans.DiabetePDTA row = new Beans.DiabetePDTA();
                    row.RegICDIXdiabete = kvp.Key;
                    row.DataDiagnosi = kvp.Value;

                    res.ListDiabete.Add(row);
                }
            }
            if (res.ListDiabete.Count > 0)
            {
                // RegPao records whether a non-empty value was found. DataRegPao can still be null
                // when that entry's date did not parse.
                KeyValuePair<String, DateTime?> pao = ExecScript2Glicemia(idUtente);
                if (!string.IsNullOrEmpty(pao.Key))
                {
                    res.ListDiabete[0].RegPao = true;
                    res.ListDiabete[0].DataRegPao = pao.Value;
                }
                else
                {
                    res.ListDiabete[0].RegPao = false;
                }
            }

            // The BPCO test mixes two-character prefixes with three-character prefixes that end in
            // a dot, so a code starting with 82 matches only when a dot follows.
            List<KeyValuePair<String, DateTime?>> lsBpco = ExecScript2Cmplc(idUtente,
                              "LEFT (CodiceMalattia, 2) = '80' OR LEFT (CodiceMalattia, 2) = '81' OR LEFT (CodiceMalattia, 3) = '82.' " +
                              "OR LEFT (CodiceMalattia, 3) = '83.' OR LEFT (CodiceMalattia, 3) = '84.' OR LEFT(CodiceMalattia, 3) = '85.' OR " +
                              "LEFT (CodiceMalattia, 3) = '86.' OR LEFT (CodiceMalattia, 3) = '87.' OR LEFT (CodiceMalattia, 3) = '88.' OR " +
                              "LEFT (CodiceMalattia, 3) = '89.' OR LEFT (CodiceMalattia, 3) = '90.' OR LEFT(CodiceMalattia, 3) = '91.' OR " +
                              "LEFT (CodiceMalattia, 3) = '92.' OR LEFT (CodiceMalattia, 3) = '93.' OR LEFT (CodiceMalattia, 3) = '94.' OR " +
                              "LEFT(CodiceMalattia, 3) = '95.' OR LEFT (CodiceMalattia, 3) = '96.' OR LEFT (CodiceMalattia, 3) = '97.' OR " +
                              "LEFT (CodiceMalattia, 3) = '98.' OR LEFT (CodiceMalattia, 3) = '99.'");
            // Unlike the diabetes loop, this one also requires a non-empty code as well as a
            // parsed date.
            foreach (KeyValuePair<String, DateTime?> kvp in lsBpco)
            {
                Beans.BPCOpdta row = new Beans.BPCOpdta();
                if (!string.IsNullOrEmpty(kvp.Key))
                {
                    if (kvp.Value.HasValue)
                    {
                        row.RegICDIXbpco = kvp.Key;
                        row.DataDiagnosi = kvp.Value;

                        res.ListBPCO.Add(row);
                    }
                }
            }
            if (res.ListBPCO.Count > 0)
            {
                // The code is passed already quoted and with an ORDER BY appended, which makes
                // ExecScript2's top 1 the newest ATCR03 row.
                KeyValuePair<String, DateTime?> diagnosi = ExecScript2(idUtente, "'ATCR03' order by DataOraRegistrazione desc");
                if (!string.IsNullOrEmpty(diagnosi.Key))
                {
                    res.ListBPCO[0].BroncoDilatatoreATCR03 = true;
                    res.ListBPCO[0].DataATCR03 = diagnosi.Value;
                }
                else
                {
                    res.ListBPCO[0].BroncoDilatatoreATCR03 = false;
                }
            }

            // Step 2.1.3 - Mi occorre il pregresso per bmi, fumo, alcol ed attività fisica
            DataTable dt = AccertToDataTable(idUtente);
            // AccertToDataTable returns every Accertamenti row of the patient with no ORDER BY,
            // and the switch overwrites fields as it goes. When a code appears more than once, the
            // last row returned wins.
            foreach (DataRow dr in dt.Rows)
            {
                // Colonne usate
                // CodiceAccertamento (varchar)
                // ValoreBreve (varchar)
                // DataOraRegistrazione (datetime), può essere null

                string diagnosi = "";
                if (!dr.IsNull(0))
                {
                    diagnosi = (string)dr[0];
                }

                // valore stays null, not empty, when the field is missing, and that null is copied
                // into fields such as Bmi and RegMCV10Anni.
                string valore = null;
                if (!dr.IsNull(1))
                {
                    valore = (string)dr[1];
                }

                DateTime? data = null;
                if (!dr.IsNull(2))
                {
                    DateTime tmpDate;
                    // Tries the format with a time part first, then the date-only one. Anything
                    // else leaves data null.
                    if (DateTime.TryParseExact(dr[2].ToString(), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None, out tmpDate))
                    {
                        data = tmpDate;
                    }
                    else if (DateTime.TryParseExact(dr[2].ToString(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None, out tmpDate))
                    {
                        data = tmpDate;
                    }
                }

                // Trimming lets a code stored with padding spaces still reach its case.
                if (!string.IsNullOrEmpty(diagnosi))
                {
                    diagnosi = diagnosi.Trim();
                }

                switch (diagnosi)
                {
                    case "BMI":
                        res.Bmi = valore;
                        res.DateBmi = data;
                        break;

                    // Both codes set the same fields, and RegCounsellingTabagismo is set to N
                    // whenever either one is present, whatever the value.
                    case "PyT-69.2":
                    case "-PyT-69.2":
                        res.RegAbitudineFumo = true;
                        res.DateFumo = data;
                        res.RegCounsellingTabagismo = "N";
                        break;

                    // All three codes set RegConsumoAlcool and reset RegCounsellingAlcool to N.
                    // The value column is not read.
                    case "LABA65-PES":
                    case "LABA65":
                    case "LA6355-PES":
                        res.RegConsumoAlcool = true;
                        res.DateAlcool = data;
                        res.RegCounsellingAlcool = "N";
                        break;

                    // An empty value sets RegAttivitaFisica to false. Because later rows overwrite
                    // earlier ones, a later empty T.A. row clears a true set by an earlier one,
                    // while DateAttivitaFisica keeps the earlier date.
                    case "T.A.":
                        if (!string.IsNullOrEmpty(valore))
                        {
                            res.RegAttivitaFisica = true;
                            res.DateAttivitaFisica = data;
                        }
                        else
                        {
                            res.RegAttivitaFisica = false;
                        }
                        break;

                    // Both codes write the same value and date pair, so whichever comes later in
                    // the result wins.
                    case "OPOM":
                    case "Pe":
                        res.RegMCV10Anni = valore;
                        res.DateMCV10Anni = data;
                        break;

                    // Diabetes fields are filled only when the diagnosis lookup above produced a
                    // row. For patients without one, these cases do nothing.
                    case "LA1739":
                        if (res.ListDiabete.Count > 0)
                        {
                            res.ListDiabete[0].RegGlicata = valore;
                            res.ListDiabete[0].DataRegGlicata = data;
                        }
                        break;

                    // Three codes share the RegCreatinina fields, and the last row returned wins.
                    case "LA1193-PES":
                    case "LA1128":
                    case "92072":
                        if (res.ListDiabete.Count > 0)
                        {
                            res.ListDiabete[0].RegCreatinina = valore;
                            res.ListDiabete[0].DataRegCreatinina = data;
                        }
                        break;

                    case "LA1869":
                        if (res.ListDiabete.Count > 0)
                        {
                            res.ListDiabete[0].RegMicroAlbuminuria = valore;
                            res.ListDiabete[0].DataRegMicroAlbuminuria = data;
                        }
                        break;

                    case "Chol-LDL":
                        if (res.ListDiabete.Count > 0)
                        {
                            res.ListDiabete[0].RegColesteroloLDL = valore;
                            res.ListDiabete[0].DataRegColesteroloLDL = data;
                        }
                        break;

                    // diagnosi here is the trimmed code, so FormatFundusState receives FUND-PES,
                    // FO or Fund as its second argument.
                    case "FUND-PES":
                    case "FO":
                    case "Fund":
                        if (res.ListDiabete.Count > 0)
                        {
                            res.ListDiabete[0].RegFundus = FormatFundusState(valore, diagnosi);
                            res.ListDiabete[0].DataFundus = data;
                        }
                        break;

                    // BPCO fields are filled only when the BPCO lookup above produced a row.
                    case "RFCS":
                        if (res.ListBPCO.Count > 0)
                        {
                            res.ListBPCO[0].Per100FEV1 = valore;
                            res.ListBPCO[0].DataSpirometria = data;
                        }
                        break;

                    case ".A3204.":
                        if (res.ListBPCO.Count > 0)
                        {
                            res.ListBPCO[0].RegStadioAgenas = valore;
                            res.ListBPCO[0].DataRegStadio = data;
                        }
                        break;

                    // An empty V048 value sets VaccInfluenza to false, so a later empty row can
                    // clear an earlier true.
                    case "V048":
                        if (res.ListBPCO.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(valore))
                            {
                                res.ListBPCO[0].VaccInfluenza = true;
                                res.ListBPCO[0].DataVaccinoInfluenza = data;
                            }
                            else
                            {
                                res.ListBPCO[0].VaccInfluenza = false;
                            }
                        }
                        break;

                    default:
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// Loads every Accertamenti row of one patient as three string columns: code, short value
        /// and registration time. It reads mMillewin, so it needs the connection-based setup.
        /// </summary>
        public System.Data.DataTable AccertToDataTable(string idProgPaziente)
        {
            // The CASE strips the BMI prefix, so a stored value of BMI, a space and 27.4 comes
            // back as 27.4. REPLACE removes every occurrence of that prefix text, not just the
            // leading one. Unlike the other per-patient queries, the id is quoted here.
            string strQuery = "select " +
                    "CodiceAccertamento, " +
                    "(case when left(valoreBreve, 4) = 'BMI ' then replace(valoreBreve, 'BMI ', '') else ValoreBreve end) as ValoreBreve, " +
                    "DataOraRegistrazione " +
            "from Accertamenti " +
            "where IdProgPaziente = " + Quote(idProgPaziente) + "";
            string[] cols = { "CodiceAccertamento", "ValoreBreve", "DataOraRegistrazione" };
            return GetDataTableFromListofString(mMillewin.ExecuteSelect(strQuery), cols);

        }

        /// <summary>
        /// Normalises a fundus value m, where o is the exam code. The tests run in order on a
        /// lower-cased copy. A value containing retinopatic, or any value when o is Personalizzati,
        /// is returned as it stands. A value containing non followed by a space becomes NR, and one
        /// containing scaduto becomes S. Anything else is read as a sequence of two-character
        /// pairs.
        /// </summary>
        private string FormatFundusState(string m, string o)
        {
            // A null or empty value gives an empty string.
            if (String.IsNullOrEmpty(m)) { return String.Empty; }
            if (m.ToLower().Contains("retinopatic")) return m;
            if (m.ToLower().Contains("non ")) return "NR";
            if (m.ToLower().Contains("scaduto")) return "S";
            if (o == "Personalizzati") return m;
            string tmp1 = "";
            // Setting the bound to Length minus 2 keeps tmpi plus 2 inside the string on every
            // pass. A one-character m gives -1, so the loop does not run and the result is empty.
            int tmp_count = m.Length - 2;
            // tmpi advances by two at the end of the body, not in the for header.
            for (int tmpi = 0; tmpi <= tmp_count;)
            {
                string tmp2 = "";
                string tmp3 = m.Substring(tmpi, 2);
                if (tmp3.Length < 2)
                    break;
                // The first character of a pair picks a token: N becomes NR; D, the digits 1 to 4
                // and the letters M, A, B, C, F and O are kept; E to L and any other character
                // give nothing.
                switch (tmp3[0])
                {
                    case 'N':
                        tmp2 = "NR";
                        break;
                    case 'D':
                        tmp2 = "D";
                        break;
                    case '1':
                        tmp2 = "1";
                        break;
                    case '2':
                        tmp2 = "2";
                        break;
                    case '3':
                        tmp2 = "3";
                        break;
                    case '4':
                        tmp2 = "4";
                        break;
                    case 'M':
                        tmp2 = "M";
                        break;
                    case 'A':
                        tmp2 = "A";
                        break;
                    case 'B':
                        tmp2 = "B";
                        break;
                    case 'C':
                        tmp2 = "C";
                        break;
                    case 'F':
                        tmp2 = "F";
                        break;
                    case 'O':
                        tmp2 = "O";
                        break;
                    case 'E':
                        break;
                    case 'G':
                        break;
                    case 'H':
                        break;
                    case 'I':
                        break;
                    case 'J':
                        break;
                    case 'K':
                        break;
                    case 'L':
                        break;
                }
                // The second character appends L or R when it is one of those, so NL gives NRL.
                // Any other character appends nothing.
                switch (tmp3[1])
                {
                    case 'L':
                        tmp2 += "L";
                        break;
                    case 'R':
                        tmp2 += "R";
                        break;
                }

                tmp1 += tmp2;
                tmpi += 2;
                // A comma follows each pair while characters remain, so 1L2R gives 1L,2R. An odd
                // length such as 1L2 gives 1L, with a trailing comma, and the last single
                // character is never read.
                if (tmpi < m.Length)
                {
                    tmp1 += ",";
                }
            }
            return tmp1;
        }

        /// <summary>
        /// Adapter-based counterpart of EstraiDati2. It fetches each data category for all of the
        /// doctor's patients in one adapter call, then assembles the PDTA records in memory without
        /// touching the datamart tables. With an IMillewin connection it hands over to EstraiDati2,
        /// which has no dataInizioEstrazione parameter.
        /// </summary>
        public List<Beans.PDTA> EstraiDatiFast(string idMedico, DateTime dataInizioEstrazione, DateTime dataEstrazione)
        {
            if (this.mMillewin != null)
                return EstraiDati2(idMedico, dataEstrazione);

            //carico pazienti del godice di questo medico
            List<IPazienteBase> pazienti = this.mPatientAdapter.GetPatientFromIdUser(idMedico, dataEstrazione);

            //elenco degli id mw per usarli nella query
            List<IIdMw> idmws = new List<IIdMw>();
            // Only patients with a birth date are queried. CreateListaPDTAFromDictionaries still
            // walks the full pazienti list, so a patient without a birth date gets a PDTA with no
            // diagnoses or measurements.
            foreach (IPazienteBase paz in pazienti)
            {
                if (paz.DataNascita.HasValue)
                    idmws.Add(paz.IdMw);
            }

            //estraggo in una tabella i dati di tipo accertamento in un solo colpo, cosi da ridurre la dimensione del dataset
            List<string> codAccertamenti1 = new List<string>();
            // ConvertToPDTA reads this group in its second loop, for BMI, physical activity,
            // MCV10Anni and the diabetes and BPCO measurements. This group is passed with the
            // final flag true and the next one with false.
            codAccertamenti1.Add("BMI");
            codAccertamenti1.Add("T.A.");
            codAccertamenti1.Add("TFIS");
            codAccertamenti1.Add(".LA6027.");
            codAccertamenti1.Add("Pe");
            codAccertamenti1.Add("OPOM");
            codAccertamenti1.Add("Glyc");
            codAccertamenti1.Add("Creat");
            codAccertamenti1.Add("LA1128");
            codAccertamenti1.Add("92072");
            codAccertamenti1.Add("Micralb");
            codAccertamenti1.Add("LA1650");
            codAccertamenti1.Add("LA2057");
            codAccertamenti1.Add("FUND-PES");
            codAccertamenti1.Add("FUND-VIDEO");
            codAccertamenti1.Add("Fund");
            codAccertamenti1.Add(".A5497.");
            codAccertamenti1.Add(".A3204.");

            Dictionary<IIdMw, List<Beans.Accertamento>> accs = this.mAccertamentoPrescrAdapter.GetLastAccertamentoPerPaziente(idmws, codAccertamenti1, dataInizioEstrazione, dataEstrazione, true);

            //estraggo seconda categoria di accertamenti, solo gli ultimi
            List<string> codAccertamenti2 = new List<string>() { "PyT-69.2", "-PyT-69.2", "A-Fuma", "85025", "A-FUMA", "LA6355-PES" };
            // These are the only codes that feed RegAbitudineFumo and RegConsumoAlcool in
            // ConvertToPDTA.
            Dictionary<IIdMw, List<Beans.Accertamento>> accs2 = this.mAccertamentoPrescrAdapter.GetLastAccertamentoPerPaziente(idmws, codAccertamenti2, dataInizioEstrazione, dataEstrazione, false);

            //estraggo le diagnosi
            List<string> cpbc = new List<string>(); //ceck per BPCO e Diabete
            // ConvertToPDTA turns five of these codes, matched exactly, into BPCO rows, and any
            // code starting with 250. into a diabetes row.
            cpbc.Add("492.8");
            cpbc.Add("490");
            cpbc.Add("496");
            cpbc.Add("491.20");
            cpbc.Add("437.20");
            cpbc.Add("250.50");
            cpbc.Add("250.70");
            cpbc.Add("250.80");
            cpbc.Add("250.90");
            cpbc.Add("E10");
            cpbc.Add("E11");
            cpbc.Add("E12");
            cpbc.Add("E13");
            cpbc.Add("E14");
            cpbc.Add("J40");
            cpbc.Add("J41");
            cpbc.Add("J42");
            cpbc.Add("J43");
            cpbc.Add("J44");
            cpbc.Add("J47");
            // Only dataEstrazione is passed here, while the other adapter calls also receive
            // dataInizioEstrazione.
            Dictionary<IIdMw, List<Beans.Problema>> diagnosi = this.mProblemaAdapter.GetProblemiPazienteDaICD9(idmws, cpbc, dataEstrazione, false);

            //estraggo le terapie
            List<string> atcTerapie = new List<string>() { "R03" };
            // ConvertToPDTA checks again that each therapy's ATC code starts with R03.
            Dictionary<IIdMw, List<Beans.Terapia>> terapie = this.mTerapiaAdapter.GetTerapiePazienteDaATC(idmws, null, atcTerapie, dataInizioEstrazione, dataEstrazione);

            //estraggo le vaccinazioni
            List<string> cods = new List<string>() { "V048", "CAT94", "CAT96", "INA82", "INA81", "INA84" };
            // ConvertToPDTA does not look at the vaccine code: any returned vaccination sets the
            // BPCO influenza fields.
            Dictionary<IIdMw, List<Beans.Vaccino>> vaccinazioni = this.mVaccinoAdapter.GetVacciniEffettuatiDaCodice(idmws, cods, dataInizioEstrazione, dataEstrazione);

            //estraggo le PRESSIONI
            Dictionary<IIdMw, List<Beans.MisurePressione>> press = this.mPressioneAdapter.GetPressInPeriodo(idmws, dataInizioEstrazione, dataEstrazione, true, false, false, true);

            return CreateListaPDTAFromDictionaries(pazienti, accs, accs2, diagnosi, terapie, vaccinazioni, press);
        }

        /// <summary>
        /// Pairs each patient with that patient's entries from the six dictionaries, using an empty
        /// list when the patient's key is absent, and converts each set with ConvertToPDTA. Lookups
        /// rely on the dictionaries' key comparison for IIdMw.
        /// </summary>
        private List<Beans.PDTA> CreateListaPDTAFromDictionaries(List<IPazienteBase> pazienti, Dictionary<IIdMw, List<Beans.Accertamento>> accs, Dictionary<IIdMw, List<Beans.Accertamento>> accs2, Dictionary<IIdMw, List<Beans.Problema>> diagnosi, Dictionary<IIdMw, List<Beans.Terapia>> terapie
            , Dictionary<IIdMw, List<Beans.Vaccino>> vaccinazioni, Dictionary<IIdMw, List<Beans.MisurePressione>> press)
        {
            List<Beans.PDTA> ret = new List<Beans.PDTA>();
            foreach (IPazienteBase paz in pazienti)
            {
                // Patients with a null IdMw are left out of the result.
                if (paz.IdMw != null)
                {
                    //leggo i pregressi del paziente corrente
                    List<Beans.Accertamento> accertamentiPaziente1 = new List<Beans.Accertamento>();
                    if (accs.ContainsKey(paz.IdMw))
                        accertamentiPaziente1 = accs[paz.IdMw];

                    //leggo i pregressi del paziente corrente
                    List<Beans.Accertamento> accertamentiPaziente2 = new List<Beans.Accertamento>();
                    if (accs2.ContainsKey(paz.IdMw))
                        accertamentiPaziente2 = accs2[paz.IdMw];

                    List<Beans.Problema> diagnosiPaziente = new List<Beans.Problema>();
                    if (diagnosi.ContainsKey(paz.IdMw))
                        diagnosiPaziente = diagnosi[paz.IdMw];

                    List<Beans.Terapia> terapiePaziente = new List<Beans.Terapia>();
                    if (terapie.ContainsKey(paz.IdMw))
                        terapiePaziente = terapie[paz.IdMw];

                    List<Beans.Vaccino> vaccinazioniPaziente = new List<Beans.Vaccino>();
                    if (vaccinazioni.ContainsKey(paz.IdMw))
                        vaccinazioniPaziente = vaccinazioni[paz.IdMw];

                    List<Beans.MisurePressione> pressioniPaziente = new List<Beans.MisurePressione>();
                    if (press.ContainsKey(paz.IdMw))
                        pressioniPaziente = press[paz.IdMw];

                    //creo la sostanza del PDTA
                    Beans.PDTA fine = ConvertToPDTA(paz.IdMw, accertamentiPaziente1, accertamentiPaziente2, diagnosiPaziente, terapiePaziente, vaccinazioniPaziente, pressioniPaziente);
                    ret.Add(fine);
                }
            }
            return ret;
        }

        /// <summary>
        /// Folds one patient's adapter data into a PDTA. Diagnoses are read first because the
        /// measurement, vaccination, pressure and therapy steps write into element 0 of ListDiabete
        /// or ListBPCO and skip those fields when the list is empty.
        /// </summary>
        private Beans.PDTA ConvertToPDTA(IIdMw idMw, List<Beans.Accertamento> accertamentiPaziente1, List<Beans.Accertamento> accertamentiPaziente2, List<Beans.Problema> diagnosi, List<Beans.Terapia> terapie, List<Beans.Vaccino> vaccinazioni, List<Beans.MisurePressione> pressioni)
        {

            Beans.PDTA ret = new Beans.PDTA();
            ret.CodicePaziente = idMw;


            // Each matching Problema adds its own row, so a patient with two BPCO problems gets
            // two BPCO rows, but only the first one receives measurements. A null Icd9 fails the
            // exact tests and then throws at StartsWith.
            foreach (Beans.Problema prob in diagnosi)
            {
                if (prob.Icd9 == "492.8")
                {
                    //BPCO
                    Beans.BPCOpdta row = new Beans.BPCOpdta();
                    row.RegICDIXbpco = prob.Icd9;
                    row.DataDiagnosi = prob.DataInizio;
                    ret.ListBPCO.Add(row);
                }
                else if (prob.Icd9 == "490")
                {
                    //BPCO
                    Beans.BPCOpdta row = new Beans.BPCOpdta();
                    row.RegICDIXbpco = prob.Icd9;
                    row.DataDiagnosi = prob.DataInizio;
                    ret.ListBPCO.Add(row);
                }
                else if (prob.Icd9 == "496")
                {
                    //BPCO
                    Beans.BPCOpdta row = new Beans.BPCOpdta();
                    row.RegICDIXbpco = prob.Icd9;
                    row.DataDiagnosi = prob.DataInizio;
                    ret.ListBPCO.Add(row);
                }
                else if (prob.Icd9 == "491.20")
                {
                    //BPCO
                    Beans.BPCOpdta row = new Beans.BPCOpdta();
                    row.RegICDIXbpco = prob.Icd9;
                    row.DataDiagnosi = prob.DataInizio;
                    ret.ListBPCO.Add(row);
                }
                else if (prob.Icd9 == "437.20")
                {
                    //BPCO
                    Beans.BPCOpdta row = new Beans.BPCOpdta();
                    row.RegICDIXbpco = prob.Icd9;
                    row.DataDiagnosi = prob.DataInizio;
                    ret.ListBPCO.Add(row);
                }
                else if (prob.Icd9.StartsWith("250."))
                {
                    // diabete
                    Beans.DiabetePDTA row = new Beans.DiabetePDTA();
                    row.RegICDIXdiabete = prob.Icd9;
                    row.DataDiagnosi = prob.DataInizio;
                    ret.ListDiabete.Add(row);
                }
            }
            // The smoking and alcohol loop runs before the second loop. The two loops touch
            // different fields, so their order does not change the result.
            foreach (Beans.Accertamento  accPrescr in accertamentiPaziente2)
            {
                if (accPrescr.CodiceAccertamento == "A-Fuma")
                {
                    ret.RegConsumoAlcool = true;
                    // Keeps the latest date across the four codes, so dates on the 3rd and then
                    // the 10th leave DateAlcool on the 10th. A null date in the first matching
                    // entry is stored, and the next entry then replaces it whatever its date.
                    if (ret.DateAlcool != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateAlcool))
                        {
                            ret.DateAlcool = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateAlcool = accPrescr.DataRegistrazione;
                    }
                    // Each matching code sets RegCounsellingAlcool to N.
                    ret.RegCounsellingAlcool = "N";

                } else if (accPrescr.CodiceAccertamento == "85025")
                {
                    ret.RegConsumoAlcool = true;
                    if (ret.DateAlcool != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateAlcool))
                        {
                            ret.DateAlcool = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateAlcool = accPrescr.DataRegistrazione;
                    }
                    ret.RegCounsellingAlcool = "N";
                }
                else if (accPrescr.CodiceAccertamento == "A-FUMA")
                {
                    ret.RegConsumoAlcool = true;
                    if (ret.DateAlcool != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateAlcool))
                        {
                            ret.DateAlcool = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateAlcool = accPrescr.DataRegistrazione;
                    }
                    ret.RegCounsellingAlcool = "N";

                }
                else if (accPrescr.CodiceAccertamento == "LA6355-PES")
                {
                    ret.RegConsumoAlcool = true;
                    if (ret.DateAlcool != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateAlcool))
                        {
                            ret.DateAlcool = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateAlcool = accPrescr.DataRegistrazione;
                    }
                    ret.RegCounsellingAlcool = "N";

                }
                else if (accPrescr.CodiceAccertamento == "PyT-69.2")
                {
                    // The two smoking codes follow the same latest-date rule for DateFumo and set
                    // RegCounsellingTabagismo to N.
                    ret.RegAbitudineFumo = true;
                    if (ret.DateFumo != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateFumo))
                        {
                            ret.DateFumo = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateFumo = accPrescr.DataRegistrazione;
                    }
                    ret.RegCounsellingTabagismo = "N";

                }
                else if (accPrescr.CodiceAccertamento == "-PyT-69.2")
                {
                    ret.RegAbitudineFumo = true;
                    if (ret.DateFumo != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateFumo))
                        {
                            ret.DateFumo = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateFumo = accPrescr.DataRegistrazione;
                    }
                    ret.RegCounsellingTabagismo = "N";

                }
            }
          
            foreach (Beans.Accertamento accPrescr in accertamentiPaziente1)
            { 
                // BMI has no date comparison, so the last BMI entry in the list wins, whatever its
                // date.
                if (accPrescr.CodiceAccertamento == "BMI")
                {
                    ret.Bmi = accPrescr.ValoreBreve;
                    ret.DateBmi = accPrescr.DataRegistrazione;

                }
                else if (accPrescr.CodiceAccertamento == "T.A.")
                {
                    // T.A., TFIS and .LA6027. all set RegAttivitaFisica to true and share one
                    // latest-date rule. The value is not examined here, unlike in CaricaPDTA,
                    // where an empty T.A. value means false.
                    ret.RegAttivitaFisica = true;
                    if (ret.DateAttivitaFisica != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateAttivitaFisica))
                        {
                            ret.DateAttivitaFisica = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateAttivitaFisica = accPrescr.DataRegistrazione;
                    }
                } else if (accPrescr.CodiceAccertamento == "TFIS")
                {
                    ret.RegAttivitaFisica = true;
                    if (ret.DateAttivitaFisica != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateAttivitaFisica))
                        {
                            ret.DateAttivitaFisica = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateAttivitaFisica = accPrescr.DataRegistrazione;
                    }
                }
                else if (accPrescr.CodiceAccertamento == ".LA6027.")
                {
                    ret.RegAttivitaFisica = true;
                    if (ret.DateAttivitaFisica != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateAttivitaFisica))
                        {
                            ret.DateAttivitaFisica = accPrescr.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.DateAttivitaFisica = accPrescr.DataRegistrazione;
                    }

                }
                else if (accPrescr.CodiceAccertamento == "Pe")
                {
                    // Pe and OPOM share RegMCV10Anni. The value and date are replaced together,
                    // and only by a later date, so the pair comes from a single entry.
                    if (ret.DateMCV10Anni != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateMCV10Anni))
                        {
                            ret.RegMCV10Anni = accPrescr.ValoreBreve;
                            ret.DateMCV10Anni = accPrescr.DataRegistrazione;
                        }

                    }
                    else
                    {
                        ret.RegMCV10Anni = accPrescr.ValoreBreve;
                        ret.DateMCV10Anni = accPrescr.DataRegistrazione;
                    }
                } else if (accPrescr.CodiceAccertamento == "OPOM")
                {
                    if (ret.DateMCV10Anni != null)
                    {
                        if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.DateMCV10Anni))
                        {
                            ret.RegMCV10Anni = accPrescr.ValoreBreve;
                            ret.DateMCV10Anni = accPrescr.DataRegistrazione;
                        }

                    }
                    else
                    {
                        ret.RegMCV10Anni = accPrescr.ValoreBreve;
                        ret.DateMCV10Anni = accPrescr.DataRegistrazione;
                    }
                }
                else if (accPrescr.CodiceAccertamento == "Glyc")
                {
                    // Glyc, LA2057, .A3204. and .A5497. overwrite without comparing dates, so the
                    // order of the list decides which entry is kept.
                    if (ret.ListDiabete.Count > 0)
                    {
                        ret.ListDiabete[0].RegGlicata = accPrescr.ValoreBreve;
                        ret.ListDiabete[0].DataRegGlicata = accPrescr.DataRegistrazione;
                    }
                }
                else if (accPrescr.CodiceAccertamento == "Creat")
                {

                    // Creat, LA1128 and 92072 share the RegCreatinina fields under the latest-date
                    // rule.
                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataRegCreatinina != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataRegCreatinina))
                            {
                                ret.ListDiabete[0].RegCreatinina = accPrescr.ValoreBreve;
                                ret.ListDiabete[0].DataRegCreatinina = accPrescr.DataRegistrazione;
                            }
                        }
                        else
                        {
                            ret.ListDiabete[0].RegCreatinina = accPrescr.ValoreBreve;
                            ret.ListDiabete[0].DataRegCreatinina = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == "LA1128")
                {
                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataRegCreatinina != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataRegCreatinina))
                            {
                                ret.ListDiabete[0].RegCreatinina = accPrescr.ValoreBreve;
                                ret.ListDiabete[0].DataRegCreatinina = accPrescr.DataRegistrazione;
                            }
                        }
                        else
                        {
                            ret.ListDiabete[0].RegCreatinina = accPrescr.ValoreBreve;
                            ret.ListDiabete[0].DataRegCreatinina = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == "92072")
                {
                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataRegCreatinina != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataRegCreatinina))
                            {
                                ret.ListDiabete[0].RegCreatinina = accPrescr.ValoreBreve;
                                ret.ListDiabete[0].DataRegCreatinina = accPrescr.DataRegistrazione;
                            }
                        }
                        else
                        {
                            ret.ListDiabete[0].RegCreatinina = accPrescr.ValoreBreve;
                            ret.ListDiabete[0].DataRegCreatinina = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == "Micralb")
                {
                    // Micralb and LA1650 share the RegMicroAlbuminuria fields under the same
                    // latest-date rule.
                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataRegMicroAlbuminuria != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataRegMicroAlbuminuria))
                            {
                                ret.ListDiabete[0].RegMicroAlbuminuria = accPrescr.ValoreBreve;
                                ret.ListDiabete[0].DataRegMicroAlbuminuria = accPrescr.DataRegistrazione;
                            }

                        }
                        else
                        {
                            ret.ListDiabete[0].RegMicroAlbuminuria = accPrescr.ValoreBreve;
                            ret.ListDiabete[0].DataRegMicroAlbuminuria = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == "LA1650")
                {
                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataRegMicroAlbuminuria != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataRegMicroAlbuminuria))
                            {
                                ret.ListDiabete[0].RegMicroAlbuminuria = accPrescr.ValoreBreve;
                                ret.ListDiabete[0].DataRegMicroAlbuminuria = accPrescr.DataRegistrazione;
                            }

                        }
                        else
                        {
                            ret.ListDiabete[0].RegMicroAlbuminuria = accPrescr.ValoreBreve;
                            ret.ListDiabete[0].DataRegMicroAlbuminuria = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == "LA2057")
                {
                    if (ret.ListDiabete.Count > 0)
                    {
                        
                        ret.ListDiabete[0].RegColesteroloLDL = accPrescr.ValoreBreve;
                        ret.ListDiabete[0].DataRegColesteroloLDL = accPrescr.DataRegistrazione;
                    }
                }
                else if (accPrescr.CodiceAccertamento == "FUND-PES")
                {
                    // Only FUND-PES values pass through FormatFundusState. FUND-VIDEO and Fund
                    // values are stored as they come, and all three compete for the same fields by
                    // date.
                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataFundus != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataFundus))
                            {
                                ret.ListDiabete[0].RegFundus = FormatFundusState(accPrescr.ValoreBreve, "FUND-PES");
                                ret.ListDiabete[0].DataFundus = accPrescr.DataRegistrazione;
                            }
                        }
                        else
                        {
                            ret.ListDiabete[0].RegFundus = FormatFundusState(accPrescr.ValoreBreve, "FUND-PES");
                            ret.ListDiabete[0].DataFundus = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == "FUND-VIDEO")
                {

                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataFundus != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataFundus))
                            {
                                ret.ListDiabete[0].RegFundus = accPrescr.ValoreBreve;
                                ret.ListDiabete[0].DataFundus = accPrescr.DataRegistrazione;
                            }
                        }
                        else
                        {
                            ret.ListDiabete[0].RegFundus = accPrescr.ValoreBreve;
                            ret.ListDiabete[0].DataFundus = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == "Fund")
                {
                    if (ret.ListDiabete.Count > 0)
                    {
                        if (ret.ListDiabete[0].DataFundus != null)
                        {
                            if ((accPrescr.DataRegistrazione != null) && (accPrescr.DataRegistrazione > ret.ListDiabete[0].DataFundus))
                            {
                                ret.ListDiabete[0].RegFundus = accPrescr.ValoreBreve;
                                ret.ListDiabete[0].DataFundus = accPrescr.DataRegistrazione;
                            }
                        }
                        else
                        {
                            ret.ListDiabete[0].RegFundus = accPrescr.ValoreBreve;
                            ret.ListDiabete[0].DataFundus = accPrescr.DataRegistrazione;
                        }
                    }
                }
                else if (accPrescr.CodiceAccertamento == ".A3204.")
                {
                    if (ret.ListBPCO.Count > 0)
                    {
                        ret.ListBPCO[0].RegStadioAgenas = accPrescr.ValoreBreve;
                        ret.ListBPCO[0].DataRegStadio = accPrescr.DataRegistrazione;
                    }
                }
                else if (accPrescr.CodiceAccertamento == ".A5497.")
                {
                    // .A5497. fills Per100FEV1 and DataSpirometria here, while CaricaPDTA reads
                    // those fields from RFCS.
                    if (ret.ListBPCO.Count > 0)
                    {
                        ret.ListBPCO[0].Per100FEV1 = accPrescr.ValoreBreve;
                        ret.ListBPCO[0].DataSpirometria = accPrescr.DataRegistrazione;
                    }
                }
                
            }
            // Vaccinations count only for patients with a BPCO row.
            if (ret.ListBPCO.Count > 0)
            {
                foreach (Beans.Vaccino vax in vaccinazioni)
                {
                    // The first vaccination sets the flag and the date even when its date is null.
                    // Later ones replace the date only when it is later.
                    if (ret.ListBPCO[0].DataVaccinoInfluenza != null)
                    {
                        if ((vax.DataRegistrazione != null) && (vax.DataRegistrazione > ret.ListBPCO[0].DataVaccinoInfluenza))
                        {
                            ret.ListBPCO[0].VaccInfluenza = true;
                            ret.ListBPCO[0].DataVaccinoInfluenza = vax.DataRegistrazione;
                        }
                    }
                    else
                    {
                        ret.ListBPCO[0].VaccInfluenza = true;
                        ret.ListBPCO[0].DataVaccinoInfluenza = vax.DataRegistrazione;
                    }
                }
            }
            if (ret.ListDiabete.Count > 0 )
            {

                // Like the other fields, this keeps the latest measurement date.
                foreach (Beans.MisurePressione vax in pressioni)
                {
                    // The first measurement sets RegPao and its date unconditionally. Later ones
                    // replace the date only when they are later.
                    if (ret.ListDiabete[0].DataRegPao != null)
                    {
                        if (ret.ListDiabete[0].DataRegPao < vax.DataEsecuzione)
                        {
                            ret.ListDiabete[0].RegPao = true;
                            ret.ListDiabete[0].DataRegPao = vax.DataEsecuzione;
                        }
                    }
                    else
                    {
                        ret.ListDiabete[0].RegPao = true;
                        ret.ListDiabete[0].DataRegPao = vax.DataEsecuzione;
                    }
                }
            }
            if (ret.ListBPCO.Count > 0)
            {

                foreach (Beans.Terapia terapia in terapie)
                {
                    // Therapies with a null ATC are skipped. For each matching therapy the flag is
                    // set, while the date is replaced only by a later prescription date.
                    if (terapia.ATC != null && terapia.ATC.CodiceAtc.StartsWith("R03"))
                    {
                        ret.ListBPCO[0].BroncoDilatatoreATCR03 = true;
                        if (ret.ListBPCO[0].DataATCR03 != null)
                        {
                            if (terapia.DataPrecrizione > ret.ListBPCO[0].DataATCR03)
                            {
                                ret.ListBPCO[0].DataATCR03 = terapia.DataPrecrizione;
                            }
                        }
                        else
                        {
                            ret.ListBPCO[0].DataATCR03 = terapia.DataPrecrizione;
                        }
                    }
                }
            }

            
            return ret;
        }

        /// <summary>
        /// Adapter-based counterpart of EstraiDati for PPIP entries, leaving the date bounds and
        /// ordering to GetAccertamentiFromMedico. With an IMillewin connection it hands over to
        /// EstraiDati.
        /// </summary>
        public List<Beans.PPIP> EstraiDatiFast(DateTime dataDa, DateTime dataA, List<string> accertamenti, string idMedico)
        {

            if (this.mMillewin != null)
                return EstraiDati(dataDa, dataA, accertamenti, idMedico);

            try
            {
                List<Beans.PPIP> fine = new List<Beans.PPIP>();

                List<Beans.Accertamento> pressioniPaziente = this.mAccertamentoPrescrAdapter.GetAccertamentiFromMedico(idMedico, accertamenti, dataDa, dataA);

                foreach (Beans.Accertamento row in pressioniPaziente)
                {
                    Beans.PPIP pressione = new Beans.PPIP();

                    pressione.IdPaziente = row.IdPazienteMw;
                    // Without a registration date, DataEffettuazione keeps its default.
                    if (row.DataRegistrazione.HasValue)
                        pressione.DataEffettuazione = row.DataRegistrazione.Value;
                    pressione.Codice  = row.CodiceAccertamento;
                    // Descrizione takes Nome here, while EstraiDati fills it from ValoreBreve.
                    pressione.Descrizione = row.Nome;


                    fine.Add(pressione);
                }

                return fine;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
