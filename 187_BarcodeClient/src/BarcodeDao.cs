/*
 * Keeps Barcode records keyed by Stampante in a database reached through a DbProviderFactory and a
 * connection string. Every operation opens its own connection through getConnection and disposes
 * it within a using block, so the object holds no open connection between calls and Dispose has
 * nothing to release. InsertBarcode looks the key up with GetBarcode and then calls Insert or
 * Update, both of which stamp DataUpd on the passed object. CheckDb queries sqlite_master, so it
 * works only with an SQLite provider; it creates the table that the other methods read and write.
 */
using System;
using System.Data.Common;
using System.IO;

namespace Barcode.Client
{
    public class BarcodeDao : IDisposable
    {
        private DbProviderFactory Factory;
        private string ConnectionString;

        /// <summary>
        /// Returns an already opened connection, and the caller owns and disposes it; an open
        /// failure surfaces from here unwrapped.
        /// </summary>
        private DbConnection getConnection()
        {
            DbConnection conn = Factory.CreateConnection();
            conn.ConnectionString = ConnectionString;
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Only builds the parameter and does not add it, so each caller adds it to cmd.Parameters
        /// and then sets Value by looking the name up.
        /// </summary>
        private DbParameter createParameter(DbCommand cmd, string name, System.Data.DbType dbType)
        {
            DbParameter param = cmd.CreateParameter();
            param.DbType = dbType;
            param.ParameterName = name;
            return param;
        }

        /// <summary>
        /// GetFactory throws if providerName is not a registered provider, so a bad name fails at
        /// construction rather than on first use.
        /// </summary>
        public BarcodeDao(string providerName, string connectionString)
        {
            Factory = DbProviderFactories.GetFactory(providerName);
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Upsert in two round trips: a lookup, then an insert when nothing matched or an update
        /// otherwise. It returns the same instance with DataUpd set to the time of the write.
        /// </summary>
        public Barcode InsertBarcode(Barcode barcode)
        {
            if (this.GetBarcode(barcode.Stampante) == null)
                barcode=this.Insert(barcode);
            else
                barcode = this.Update(barcode);
            return barcode;
        }

        /// <summary>
        /// Every row whose Stampante equals barcode.Stampante is rewritten, since the table has no
        /// key that limits matches to one.
        /// </summary>
        private Barcode Update(Barcode barcode)
        {
            using (DbConnection conn = this.getConnection())
            {
                string sql = @"UPDATE BarCode set 
                        Valore=@Valore, 
                        OrdineInverso=@OrdineInverso, 
                        DataUpd=@DataUpd 
                where Stampante=@Stampante";

                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(createParameter(cmd, "Stampante", System.Data.DbType.String));
                    cmd.Parameters.Add(createParameter(cmd, "Valore", System.Data.DbType.String));
                    cmd.Parameters.Add(createParameter(cmd, "OrdineInverso", System.Data.DbType.Boolean));
                    cmd.Parameters.Add(createParameter(cmd, "DataUpd", System.Data.DbType.DateTime));

                    // Stamped on the object before binding, so the stored DataUpd and the returned
                    // object carry the same instant.
                    barcode.DataUpd = DateTime.Now;

                    cmd.Parameters["Stampante"].Value = barcode.Stampante;
                    cmd.Parameters["Valore"].Value = barcode.Valore;
                    cmd.Parameters["OrdineInverso"].Value = barcode.OrdineInverso;
                    cmd.Parameters["DataUpd"].Value = barcode.DataUpd;
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // The new exception's message is the SQL text and the provider error is
                        // its InnerException; parameter values are not included.
                        throw new Exception(cmd.CommandText, e);
                    }
                    conn.Close();
                    return barcode;
                }
            }
        }

        /// <summary>
        /// Adds a new row; InsertBarcode calls it only after GetBarcode found none for this
        /// Stampante.
        /// </summary>
        private Barcode Insert(Barcode barcode)
        {
            using (DbConnection conn = this.getConnection())
            {
                string sql = @"
                    insert into BarCode 
                    (
                        Stampante, Valore, OrdineInverso, DataUpd
                    )
                    values
                    (
                        @Stampante,@Valore,@OrdineInverso,@DataUpd
                    )
                ";

                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    
                    cmd.Parameters.Add(createParameter(cmd, "Stampante", System.Data.DbType.String));
                    cmd.Parameters.Add(createParameter(cmd, "Valore", System.Data.DbType.String));
                    cmd.Parameters.Add(createParameter(cmd, "OrdineInverso", System.Data.DbType.Boolean));
                    cmd.Parameters.Add(createParameter(cmd, "DataUpd", System.Data.DbType.DateTime));

                    barcode.DataUpd = DateTime.Now;
                    
                    cmd.Parameters["Stampante"].Value = barcode.Stampante;
                    cmd.Parameters["Valore"].Value = barcode.Valore;
                    cmd.Parameters["OrdineInverso"].Value = barcode.OrdineInverso;
                    cmd.Parameters["DataUpd"].Value = barcode.DataUpd;

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        throw new Exception(cmd.CommandText,e);
                    }
                    conn.Close();
                    return barcode;
                }
            }
        }

        public void Dispose()
        {
            ;
        }

        /// <summary>
        /// Returns null when no row matches; if several rows share the key, only the first one the
        /// reader returns is parsed.
        /// </summary>
        public Barcode GetBarcode(string stampante)
        {
            Barcode barcode=null;
            using (DbConnection conn = this.getConnection())
            {
                string sql = @"SELECT Stampante, Valore, OrdineInverso, DataUpd 
                from BarCode where Stampante=@Stampante";

                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(createParameter(cmd, "Stampante", System.Data.DbType.String));
                    cmd.Parameters["Stampante"].Value = stampante;
                    using(DbDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows && reader.Read())
                        {
                            barcode = this.parseBarcode(reader);
                        }
                    }
                }
                conn.Close();
            }

            return barcode;
        }

        /// <summary>
        /// Of the four columns only DataUpd is checked for DBNull; a null Valore or Stampante
        /// becomes an empty string through Convert.ToString.
        /// </summary>
        private Barcode parseBarcode(DbDataReader reader)
        {
            Barcode barcode = new Barcode();

            barcode.Stampante = Convert.ToString(reader["Stampante"]);
            barcode.OrdineInverso = Convert.ToBoolean(reader["OrdineInverso"]);
            barcode.Valore= Convert.ToString(reader["Valore"]);
            if (reader["DataUpd"] != DBNull.Value)
                barcode.DataUpd = Convert.ToDateTime(reader["DataUpd"]);
            return barcode;
        }

        /// <summary>
        /// Picks the value of the first token whose lowercased form starts with "data source=",
        /// e.g. "Data Source=bc.db;Version=3" gives "bc.db". A token with spaces before the key or
        /// around "=" does not match, and the result is then an empty string.
        /// </summary>
        private string getfilename(string ConnectionString)
        {
            string fileName = string.Empty;
            string[] tokens = ConnectionString.Split(';');
            if (tokens.Length > 0)
            {
                foreach (string token in tokens)
                {
                    if (token.ToLower().StartsWith("data source="))
                    {
                        int pos = token.IndexOf("=");
                        if (pos > 0)
                        {
                            fileName = token.Substring(pos + 1);
                        }
                        break;
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// First checks, ignoring case, whether a BARCODE table exists; if not, the file named in
        /// the connection string is deleted and the table is created on a new connection. The first
        /// connection is disposed before the delete, so the file is no longer held open by this
        /// object when File.Delete runs.
        /// </summary>
        public void CheckDb()
        {
            bool fileDiForma = false;
            using (DbConnection conn = this.getConnection())
            {
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master where type='table' and upper(name)='BARCODE'";
                    fileDiForma = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
            }
            if (!fileDiForma)
            {
                string fileName = this.getfilename(ConnectionString);

                try
                {
                    // Any error is swallowed, including the ArgumentException for an empty file
                    // name when no Data Source token was found.
                    File.Delete(fileName);
                }
                catch { }
            }

            using (DbConnection conn = this.getConnection())
            {
                // This check compares the name exactly, unlike the upper() check above, so it
                // matches only the name as created below.
                string sql = @"SELECT COUNT(*) FROM sqlite_master where type='table' and name='BARCODE'";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        // The table has no primary key or unique constraint; only Stampante is
                        // declared not null.
                        cmd.CommandText = @"CREATE TABLE BARCODE (
                        Stampante text not null,
                        Valore text ,
                        OrdineInverso boolean ,
                        DataUpd datetime  
                        )";

                        cmd.ExecuteNonQuery();
                    }
                }
                conn.Close();
            }
        }
    }
}
