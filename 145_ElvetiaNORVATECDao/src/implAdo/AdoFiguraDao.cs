/*
 * Reads rows of the "figure" table through DbManager with the "Npgsql" provider name and maps them
 * to Beans.Figura. Each public query opens its own connection from the connection string the
 * constructor built. It then runs a parameterized, prepared command and passes the reader to
 * GetList or GetSingle, and both of these call NewFigura once per row. Failures inside the public
 * queries are logged with the looked-up codes and then rethrown.
 */
using Elvetia.NORVATEC.Dao;
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using log4net;
using Elvetia.NORVATEC.Contract;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;

namespace Elvetia.NORVATEC.Dao.implAdo
{
    /// <summary>
    /// The class has no access modifier, so it is internal to the assembly; outside code obtains it
    /// as IFiguraDao through DaoFactory.getFiguraDao, which uses the parameterless constructor.
    /// </summary>
    class AdoFiguraDao : IFiguraDao, IDisposable
    {
        /// <summary>
        /// Set once by a constructor and reused by every query of this instance.
        /// </summary>
        protected string _connectionString = String.Empty;

        /// <summary>
        /// Static, so all instances write to the same logger.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(AdoFiguraDao));

        public AdoFiguraDao()
        {
            // Built once per instance from GlobalsNorvatec.BackEnd; later changes to those settings are
            // not seen by an existing instance.
            _connectionString = "Server=" + GlobalsNorvatec.BackEnd.HostName +
                                    ";UID=" + GlobalsNorvatec.BackEnd.UserName +
                                    ";PWD=" + GlobalsNorvatec.BackEnd.UserPassword +
                                    ";Database=" + GlobalsNorvatec.BackEnd.DataBaseName +
                                    ";Port=" + GlobalsNorvatec.BackEnd.PortNumber.ToString();
        }

        public AdoFiguraDao(string serverip, string database, string uid, string pwd, string port)
        {
            // Uses the same key layout as the parameterless constructor, but takes caller values
            // and inserts the port as the given text.
            _connectionString = "Server=" + serverip + ";UID=" + uid + ";PWD=" + pwd + ";Database=" + database + ";Port=" + port;
        }

        /// <summary>
        /// Ritorna la lista delle figure appartenenti al medico specificato
        /// </summary>
        public IList<Beans.Figura> getFigureFromMedico(IdMwUser codiceMedico)
        {
            try
            {
                // Each call opens its own connection. The using blocks dispose the command and
                // connection when the method returns, and also when an exception leaves it.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                using (DbCommand command = connection.CreateCommand())
                {
                    // fi_funz is read as text and compared with the enum name, the letter code and
                    // the integer of Amministratore, so rows in any of these stored forms are excluded.
                    string query =
                            "SELECT * FROM figure WHERE CAST(fi_funz AS text) NOT IN (@fi_funz, @fi_funz_cod, @fi_funz_num) " +
                            "AND fi_medi = @fi_medi";

                    // fi_funz may hold an Amministratore figure in three forms, so all three
                    // parameters carry one of them: the enum name, the letter "A" and the enum's
                    // integer as text.
                    DbManager.AddParameter(command, "@fi_funz", DbType.String, TipoUtente.Amministratore.ToString());
                    DbManager.AddParameter(command, "@fi_funz_cod", DbType.String, "A");
                    DbManager.AddParameter(command, "@fi_funz_num", DbType.String, ((int)TipoUtente.Amministratore).ToString());
                    // There is no null check here, unlike in FindById: a null codiceMedico fails
                    // at this line and goes through the catch below, which logs and rethrows.
                    DbManager.AddParameter(command, "@fi_medi", DbType.String, codiceMedico.IdStr);
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;
                    command.Prepare();
                    using (DbDataReader dataReader = command.ExecuteReader())
                    {
                        // GetList reads every row into a list before the reader and connection are
                        // disposed, so the returned list no longer depends on them.
                        return GetList(dataReader);
                    }
                }
            }
            catch (Exception EX)
            {
                logger.Error(String.Format("Errore nel caricamento della lista di figure con codice medico {0}", codiceMedico), EX);
                throw EX;
            }
        }

        public Beans.Figura FindById(IdMwUser codiceUtente, IdMwUser codiceMedico)
        {
            // This check is outside the try, so a null argument is thrown without being logged.
            if (codiceMedico == null || codiceUtente==null) throw new ArgumentNullException();

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                using (DbCommand command = connection.CreateCommand())
                {
                    string query =
                            "SELECT * FROM figure WHERE fi_medi = @fi_medi AND ut_code = @ut_code";

                    DbManager.AddParameter(command, "@fi_medi", DbType.String, codiceMedico.IdStr);
                    DbManager.AddParameter(command, "@ut_code", DbType.String, codiceUtente.IdStr);
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;
                    command.Prepare();
                    using (DbDataReader dataReader = command.ExecuteReader())
                    {
                        // Returns null when no row matches and throws DataException when more than
                        // one does.
                        return GetSingle(dataReader);
                    }
                }
            }
            catch (Exception EX)
            {
                logger.Error(String.Format("Errore nel caricamento della figura con id {0}-{1}", codiceMedico, codiceUtente), EX);
                throw EX;
            }
        }

        private bool Exists(Beans.Figura figura, DbConnection connection)
        {
            if (figura == null || figura.CodiceMedico == null || figura.CodiceUtente == null) throw new ArgumentNullException();

            using (DbCommand command = connection.CreateCommand())
            {
                string query = "SELECT * FROM figure WHERE ut_code = @ut_code AND fi_medi = @fi_medi";
                DbManager.AddParameter(command, "@ut_code", DbType.String, figura.CodiceUtente.IdStr);
                DbManager.AddParameter(command, "@fi_medi", DbType.String, figura.CodiceMedico.IdStr);
                command.CommandType = CommandType.Text;
                command.CommandText = query;
                command.Prepare();
                using (DbDataReader dataReader = command.ExecuteReader())
                {
                    return dataReader.Read();
                }
            }
        }

        private void AddParameters(DbCommand command, Beans.Figura figura)
        {
            if (figura == null || figura.CodiceMedico == null || figura.CodiceUtente == null) throw new ArgumentNullException();

            DbManager.AddParameter(command, "@ut_code", DbType.String, figura.CodiceUtente.IdStr);
            DbManager.AddParameter(command, "@fi_medi", DbType.String, figura.CodiceMedico.IdStr);
            DbManager.AddParameter(command, "@fi_funz", DbType.Int32, (int)figura.TipoUtente);
            DbManager.AddParameter(command, "@data_upd", DbType.DateTime, figura.DataUpd);
            DbManager.AddParameter(command, "@time_last", DbType.DateTime, figura.TimeLast);

            DbManager.AddParameter(command, "@prn_red", DbType.String, figura.PrnRed);
            DbManager.AddParameter(command, "@prn_white", DbType.String, figura.PrnWhite);
            DbManager.AddParameter(command, "@prn_prom", DbType.String, figura.PrnProm);
        }

        private Beans.Figura NewFigura(DbDataReader reader)
        {
            try
            {
                if (reader["fi_medi"] == null || reader["ut_code"] == null)
                {
                    throw new DataException("I campi fi_medi e ut_code non possono essere nulli");
                }

                Beans.Figura figura = new Beans.Figura();
                // Both codes are cast straight to string, so a value that is not text makes the
                // cast throw and aborts the whole mapping.
                figura.CodiceMedico = IdMwUser.GetIdMw((string)reader["fi_medi"]);
                figura.CodiceUtente = IdMwUser.GetIdMw((string)reader["ut_code"]);

                // fi_funz can arrive as an integer, which is cast directly to the enum, or as a
                // letter code. For example, "S" maps to Secretaria, while any unlisted text leaves
                // TipoUtente unchanged.
                if (reader["fi_funz"] is int) figura.TipoUtente = (TipoUtente)reader["fi_funz"];
                else 
                {
                    switch (reader["fi_funz"].ToString())
                    {
                        case "T": figura.TipoUtente = TipoUtente.Tecnico; break;
                        case "S": figura.TipoUtente = TipoUtente.Secretaria; break;
                        case "C": figura.TipoUtente = TipoUtente.Chief; break;
                        case "A":
                            figura.TipoUtente = TipoUtente.Amministratore; break;
                    }
                }
                
                // A date can arrive as DBNull, as a string or as a date value. Strings go through
                // Convert.ToDateTime, which uses the current culture, and any other value is
                // unboxed as a nullable DateTime.
                if (reader["data_upd"] is DBNull)
                    figura.DataUpd = null;
                else
                {
                    if (reader["data_upd"].GetType().Name.ToLower() == "string")
                        figura.DataUpd = Convert.ToDateTime(reader["data_upd"]);
                    else
                        figura.DataUpd = (DateTime?)reader["data_upd"];
                }
                // Same three-way handling as data_upd.
                if (reader["time_last"] is DBNull)
                    figura.TimeLast = null;
                else
                {
                    if (reader["time_last"].GetType().Name.ToLower() == "string")
                        figura.TimeLast = Convert.ToDateTime(reader["time_last"]);
                    else
                        figura.TimeLast = (DateTime?)reader["time_last"];
                }

                // Any failure while reading the printer columns, such as a missing column or a
                // non-text value, is swallowed. The fields assigned before the failure are kept:
                // if prn_white is missing, PrnRed is set but PrnWhite and PrnProm are left
                // untouched.
                try
                {
                    figura.PrnRed = reader["prn_red"] is DBNull ? null : (string)reader["prn_red"];
                    figura.PrnWhite = reader["prn_white"] is DBNull ? null : (string)reader["prn_white"];
                    figura.PrnProm = reader["prn_prom"] is DBNull ? null : (string)reader["prn_prom"];
                }
                catch (Exception) { 
                    // Stampanti non trovate
                }
                return figura;
            }
            catch (Exception EX) { throw EX; }
        }

        /// <summary>
        /// Ritorna la lista di figure
        /// </summary>
        public IList<Beans.Figura> FindAll()
        {
            try
            {
                // No filter is applied, so unlike getFigureFromMedico the result includes
                // Amministratore rows and rows of every medico.
                string query = "SELECT * FROM figure";

                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.Text;
                    command.CommandText = query;
                    command.Prepare();
                    using (DbDataReader dataReader = command.ExecuteReader())
                    {
                        return GetList(dataReader);
                    }
                }
            }
            catch (Exception EX)
            {
                logger.Error("Errore nel caricamento della lista di figure", EX);
                throw EX;
            }
        }

        /// <summary>
        /// Metodo per i risultati
        /// </summary>
        private Beans.Figura GetSingle(DbDataReader reader)
        {
            try
            {
                Beans.Figura figura = null;

                // Only the first row is mapped, and the second Read below checks that the result
                // is unique; for example, two rows for the same medico and user make it throw
                // DataException.
                if (reader.Read())
                {
                    figura = this.NewFigura(reader);
                }

                if (reader.Read())
                {
                    throw new DataException("Errore nel DB: ottenute più figure dove prevista una");
                }
                return figura;
            }
            catch (Exception EX) { throw EX; }
        }

        private List<Beans.Figura> GetList(DbDataReader reader)
        {
            try
            {
                List<Beans.Figura> lista = new List<Beans.Figura>();

                // Reads until the result set is exhausted, so an empty result gives an empty list,
                // never null.
                while (reader.Read())
                {
                    Beans.Figura figura = this.NewFigura(reader);
                    lista.Add(figura);
                }

                return lista;
            }
            catch (Exception EX) { throw EX; }
        }

        public void Dispose()
        {

        }
    }
}
