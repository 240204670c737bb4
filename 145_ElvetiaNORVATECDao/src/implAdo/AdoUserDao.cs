/*
 * Maps rows of the users and figure tables to User and IdMwUser values and writes the ut_ini
 * column back. Each public method opens its own connection through DbManager.GetDatabaseConnection
 * with provider "Npgsql" and the instance's connection string, runs one parameterized command and
 * disposes everything before returning. Readers are handed to GetList or GetSingleUser, which call
 * NewUser for each row. For the write path, SaveOrUpdateFromMW first calls Exists on the same open
 * connection, then AddParameters builds the @id and @ut_ini values for the update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Elvetia.NORVATEC.Contract;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Beans.ConfigManager;

using Utility;
using log4net;
using Newtonsoft.Json;

namespace Elvetia.NORVATEC.Dao.implAdo
{
    /// <summary>
    /// Reads and updates rows of the users table over Npgsql connections built from
    /// GlobalsNorvatec.BackEnd settings; role codes and the JSON in ut_ini are mapped to and from User
    /// here.
    /// </summary>
    class AdoUserDao: IUserDao, IDisposable
    {
        /// <summary>
        /// Used by GetList(role), SaveOrUpdateFromMW, FindById and FindAll to log a failure before
        /// rethrowing it.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(AdoUserDao));

        /// <summary>
        /// Holds a Server/UID/PWD/Database/Port string that either constructor sets and that every
        /// query method passes to DbManager.
        /// </summary>
        protected string _connectionString = string.Empty;

        public AdoUserDao()
        {
            // The connection string is built once per instance, so changes to GlobalsNorvatec.BackEnd
            // after construction are not picked up by this DAO.
            _connectionString = "Server=" + GlobalsNorvatec.BackEnd.HostName + ";UID=" + GlobalsNorvatec.BackEnd.UserName + ";PWD=" + GlobalsNorvatec.BackEnd.UserPassword + ";Database=" + GlobalsNorvatec.BackEnd.DataBaseName + ";Port=" + GlobalsNorvatec.BackEnd.PortNumber.ToString();
        }

        /// <summary>
        /// The values are concatenated as given, so port must already be in text form.
        /// </summary>
        public AdoUserDao(string serverip, string database, string uid, string pwd, string port)
        {
            _connectionString = "Server=" + serverip + ";UID=" + uid + ";PWD=" + pwd + ";Database=" + database + ";Port=" + port;
        }
       

        private void AddParameters(DbCommand command, User user)
        {
            if (user == null || command == null)
            {
                throw new ArgumentNullException();
            }
            DbManager.AddParameter(command, "@id", DbType.String, user.IdMw.IdStr);

            UserExtraInfo up = new UserExtraInfo();

            up.defaultprinter = user.DefaultPrinter;
            up.defaultprinter_nossn = user.DefaultPrinterNoSSN;
            up.defaultprinter_demat = user.DefaultPrinterDemat;
            up.defaultprinter_demat_coll = user.DefaultPrinterDematColl;
            up.stampadiretta = (user.StampaDiretta == 1 ? (true) : (false));
            up.substitute = (user.SostitutoAttualeIdMw == null ? user.IdMw.IdStr : user.SostitutoAttualeIdMw.IdStr);

            string upStr = JsonConvert.SerializeObject(up);

            DbManager.AddParameter(command, "@ut_ini", DbType.String, upStr);
        }

        /// <summary>
        /// Returns true when at least one row has this userid. The reader is disposed before
        /// returning, so the caller can run its next command on the same open connection.
        /// </summary>
        private bool Exists(User user, DbConnection connection)
        {
            if (user == null || user.IdMw == null || connection == null)
            {
                throw new ArgumentNullException();
            }

            string query = "SELECT * FROM users WHERE userid = @id";
            using (DbCommand command = connection.CreateCommand())
            {
                DbManager.AddParameter(command, "@id", DbType.String, user.IdMw.IdStr);

                command.CommandType = CommandType.Text;
                command.CommandText = query;
                command.Prepare();
                using (DbDataReader reader = command.ExecuteReader())
                {
                    return reader.Read();
                }
            }
        }

        /// <summary>
        /// Maps the reader's current row to a new User. Read must already have returned true.
        /// </summary>
        private User NewUser(DbDataReader reader)
        {
            if (reader["userid"] == null)
            {
                throw new DataException("Errore nel db: id utente nullo");
            }

            try
            {
                User user = new User();
                // A NULL userid arrives as DBNull, and the string cast then throws
                // InvalidCastException, which the outer catch rethrows.
                user.IdMw = IdMwUser.GetIdMw((string)reader["userid"]);
                user.Username = reader["nomepass"] is DBNull ? null : (string)reader["nomepass"];
                user.Password = reader["parola"] is DBNull ? null : (string)reader["parola"];

                // The "as string" cast turns NULL into null, so a NULL or unlisted code matches no
                // case and leaves Tipo at User's default. Code "T" is split by sono_ospite into
                // Ospite or Titolare, and a NULL sono_ospite is passed to String2Logic as an empty
                // string.
                switch ((reader["tipo_utente"] as string))
                {
                    case "X"://admin
                        user.Tipo = TipoUtente.Admin;
                        break;
                    case "C":
                        user.Tipo = TipoUtente.Committente;
                        break;
                    case "T":
                        bool is_ospite;
                        if (reader["sono_ospite"] is DBNull)
                        {
                            is_ospite = Utility.GenericUtils.String2Logic(string.Empty);
                        }
                        else
                        {
                            is_ospite = Utility.GenericUtils.String2Logic((string)reader["sono_ospite"]);
                        }
                        if (is_ospite)
                        {
                            user.Tipo = TipoUtente.Ospite;
                        }
                        else
                        {
                            user.Tipo = TipoUtente.Titolare;
                        }
                        break;
                    case "S":
                        user.Tipo = TipoUtente.Sostituto;
                        break;
                }


                // A NULL or all-blank ut_ini skips the JSON block and leaves the printer,
                // StampaDiretta and substitute fields as a new User holds them.
                string upStr = reader["ut_ini"] is DBNull ? null : ((string)reader["ut_ini"]).Trim();

                UserExtraInfo up = new UserExtraInfo();
                bool isUpStrEmpty = string.IsNullOrEmpty(upStr);
                if (!isUpStrEmpty)
                {
                    try
                    {
                        // The fields are copied only after deserialization succeeds. Any exception
                        // in this block, including a result of null, is swallowed and leaves them
                        // unset.
                        up = JsonConvert.DeserializeObject<UserExtraInfo>(upStr);

                        user.DefaultPrinter = up.defaultprinter;
                        user.DefaultPrinterNoSSN = up.defaultprinter_nossn;
                        user.DefaultPrinterDemat = up.defaultprinter_demat;
                        user.DefaultPrinterDematColl = up.defaultprinter_demat_coll;
                        user.StampaDiretta = (up.stampadiretta ? (1) : (0));
                        // Always wraps the stored substitute, which AddParameters fills with the
                        // user's own id when there is none.
                        user.SostitutoAttualeIdMw = new IdMwUser(up.substitute);
                    }
                    catch//Utilizzo dell'ini obsoleto
                    {
                    }
                }


                // Nome becomes "surname name". For example, "Surname" and "Name" give "Surname
                // Name". A NULL surname leaves a leading space, as in " Name".
                user.Nome = reader["cognomeuser"] is DBNull ? string.Empty : (string)reader["cognomeuser"];
                user.Nome += reader["nomeuser"] is DBNull ? string.Empty : " " + (string)reader["nomeuser"];
                // The += appends to whatever a new User already holds in CodiceFiscale; a NULL
                // column leaves it unchanged.
                user.CodiceFiscale += reader["ut_cf"] is DBNull ? string.Empty : (string)reader["ut_cf"];
                return user;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns null when there are no rows. By default a second row raises DataException after
        /// the first has been mapped. With processOnlyFirst set, the remaining rows are ignored.
        /// </summary>
        private User GetSingleUser(DbDataReader reader, bool processOnlyFirst = false)
        {
            try
            {
                User user = null;
                if (reader.Read())
                {
                    user = NewUser(reader);
                }
                if (!processOnlyFirst)
                {
                    if (reader.Read())
                    {
                        throw new DataException("Errore nel DB: ottenuti più utenti dove previsto uno");
                    }
                }
                return user;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns an empty list when there are no rows. A mapping error on any row aborts the
        /// whole list.
        /// </summary>
        private List<User> GetList(DbDataReader reader)
        {
            try
            {
                List<User> users = new List<User>();
                while (reader.Read())
                {
                    User user = NewUser(reader);
                    users.Add(user);
                }
                return users;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public IList<User> GetList(TipoUtente role)
        {
            try
            {
                string roleCode = string.Empty;
                // Ospite has no case, so it is queried with an empty code rather than "T", and
                // Titolare returns guests as well.
                switch (role)
                {
                    case TipoUtente.Admin:
                        roleCode = "X";
                        break;
                    case TipoUtente.Committente:
                        roleCode = "C";
                        break;
                    case TipoUtente.Titolare:
                        roleCode = "T";
                        break;
                    case TipoUtente.Sostituto:
                        roleCode = "S";
                        break;
                }

                // Because the provider is "Npgsql", DbManager takes its Npgsql branch, so
                // read_only=true does not change the connection string. The connection is opened
                // there and disposed by the using block.
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string query = "SELECT * FROM users WHERE tipo_utente = @tipo_utente";

                        DbManager.AddParameter(command, "@tipo_utente", DbType.String, roleCode);

                        command.CommandType = CommandType.Text;
                        command.CommandText = query;
                        command.Prepare();
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento della lista di utenti con ruolo {0}", Enum.GetName(typeof(TipoUtente), role)), e);
                throw e;
            }
        }

        /// <summary>
        /// Returns the fi_medi values of the figure rows whose ut_code equals the given user. NULL
        /// values are skipped, and so is any value whose conversion in GetIdMw throws, so the list
        /// can be shorter than the row count.
        /// </summary>
        public List<IdMwUser> GetUserIdMwListFromFigure(IdMwUser userId)
        {
            List<IdMwUser> users = new List<IdMwUser>();
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string query = "select fi_medi from figure where ut_code = @user";

                        DbManager.AddParameter(command, "@user", DbType.String, userId.IdStr);

                        command.CommandType = CommandType.Text;
                        command.CommandText = query;
                        command.Prepare();
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    if (!Object.Equals(reader["fi_medi"], DBNull.Value))
                                    {
                                        users.Add(IdMwUser.GetIdMw((string)reader["fi_medi"]));
                                    }
                                }
                                catch
                                {
                                    //Invalid group
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return users;
        }

        /// <summary>
        /// Reverse lookup of GetUserIdMwListFromFigure: returns the ut_code values of the rows
        /// whose fi_medi equals the given user, with the same skipping rules.
        /// </summary>
        public List<IdMwUser> GetUserIdMwListFromFigure_Fi_Medi(IdMwUser userId)
        {
            List<IdMwUser> users = new List<IdMwUser>();
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string query = "select ut_code from figure where fi_medi = @user";

                        DbManager.AddParameter(command, "@user", DbType.String, userId.IdStr);

                        command.CommandType = CommandType.Text;
                        command.CommandText = query;
                        command.Prepare();
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                try
                                {
                                    if (!Object.Equals(reader["ut_code"], DBNull.Value))
                                    {
                                        users.Add(IdMwUser.GetIdMw((string)reader["ut_code"]));
                                    }
                                }
                                catch
                                {
                                    //Invalid group
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return users;
        }

        /// <summary>
        /// Only updates ut_ini on an existing row and never inserts. syncOnlyMWData plays no part
        /// in the query.
        /// </summary>
        public User SaveOrUpdateFromMW(User user, bool syncOnlyMWData = false)
        {
            if (user == null)
            {
                throw new ArgumentNullException();
            }

            string query;

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(false, _connectionString, "Npgsql"))
                {
                    // Exists and the update share this one open connection.
                    if (Exists(user, connection))
                    {
                        using (DbCommand command = connection.CreateCommand())
                        {
                            query = @"UPDATE users SET ut_ini = @ut_ini WHERE userid = @id";
                            AddParameters(command, user);


                            command.CommandType = CommandType.Text;
                            command.CommandText = query;
                            command.Prepare();


                            // Success requires exactly one affected row; zero or several rows
                            // throw.
                            if (command.ExecuteNonQuery() == 1)
                            {
                                return user;
                            }
                            throw new Exception("Errore nel salvataggio dell'utente");
                        }
                    }
                    // Reached only when Exists returned false, because the block above either
                    // returns or throws.
                    throw new Exception("Utente non valido o esistente");
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel salvataggio dell'utente con id {0}", user.IdMw.IdStr), e);
                throw e;
            }
        }

        /// <summary>
        /// Returns null when no row has this id, and raises DataException when more than one does.
        /// </summary>
        public User FindById(IdMwUser idMw)
        {
            if (idMw == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string query = "SELECT * FROM users WHERE userid = @id";

                        DbManager.AddParameter(command, "@id", DbType.String, idMw.IdStr);

                        command.CommandType = CommandType.Text;
                        command.CommandText = query;
                        command.Prepare();
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetSingleUser(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Errore nel caricamento dell' utente con id {0}", idMw.IdStr), e);
                throw e;
            }
        }

        /// <summary>
        /// Loads every row of users; an empty table gives an empty list.
        /// </summary>
        public IList<User> FindAll()
        {
            try
            {
                using (DbConnection connection = DbManager.GetDatabaseConnection(true, _connectionString, "Npgsql"))
                {
                    using (DbCommand command = connection.CreateCommand())
                    {
                        string query = "SELECT * FROM users";

                        command.CommandType = CommandType.Text;
                        command.CommandText = query;
                        command.Prepare();
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            return GetList(reader);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Errore nel caricamento della lista degli utenti", e);
                throw e;
            }
        }

        /// <summary>
        /// Left empty because the instance holds only strings, and each method opens and disposes
        /// its own connection.
        /// </summary>
        public void Dispose()
        {
        }


    }
}
