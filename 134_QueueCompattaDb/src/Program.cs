/*
 * Shrinks the SQLite queue database beside the executable and logs its size before and after. Main
 * records the starting size, then Check_for_delete removes entries through the queue DAO, then
 * Vacuum compacts the file. A delete failure is logged and swallowed, so the vacuum still runs. A
 * vacuum failure, or a missing database file, goes to Main's catch, which logs it and ends the
 * run.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;

using Elvetia.Queue.Consumer.Dao;

namespace Queue.Compatta.Db
{
    class Program
    {
        /// <summary>
        /// Relative path, so the log lands in the current working directory, not beside the
        /// database.
        /// </summary>
        private static string logFile = "Queue.Compatta.Db.log";
        private static string dbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3");

        static void Main(string[] args)
        {
            try 
            {
                // WriteAllText overwrites the previous run's log, so only the latest run is kept.
                File.WriteAllText(logFile, DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + ": Avvio procedura di pulizia del queue.db3.\n");

                FileInfo fInfo = new FileInfo(dbFile);
                File.AppendAllText(logFile, DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + ": Dimensione iniziale queue.db3: " + BytesToString(fInfo.Length) + " \n");

                Check_for_delete();
                Vacuum();

                // FileInfo caches Length on first read; without Refresh the final size would
                // repeat the initial one.
                fInfo.Refresh();
                
                File.AppendAllText(logFile, DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + ": Dimensione finale queue.db3: " + BytesToString(fInfo.Length) + " \n");
                File.AppendAllText(logFile, DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + ": Procedura terminata.\n");
            }
            catch (Exception e) 
            {
                File.AppendAllText(logFile, DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + ": Errore (" + e.Message + ")");
            }
        }

        private static void Check_for_delete() 
        {                       
            using (IQueueDao dao = new SQLiteQueueDao("System.Data.SQLite", "Data Source=" + dbFile + ";Version=3;"))
            {
                try
                {
                    dao.Delete(
                        "X"
                        , true
                        , true
                        , false
                        , 7 );
                }
                catch (Exception e) 
                {
                    // Swallowing the error here lets Main go on to Vacuum.
                    File.AppendAllText(logFile, DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + ": ERRORE: " + e.Message);
                };
            }
        }

        public static void Vacuum() 
        {
            try
            {
                using (DbConnection conn = CreateConnection())
                using (DbCommand cmd = conn.CreateCommand())
                {
                    // VACUUM rebuilds the file so pages freed by the delete are given back and the
                    // file shrinks.
                    String cmdText = "vacuum";
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = cmdText;
                    cmd.Prepare();
                    int result = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e) {
                throw e;
            }
        }

        protected static DbConnection CreateConnection()
        {
            DbProviderFactory dbFactory = DbProviderFactories.GetFactory("System.Data.SQLite");
            string connString = "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3") + ";Version=3;";
            DbConnection connection = dbFactory.CreateConnection();
            connection.ConnectionString = connString;
            // The connection is returned already open; the caller's using block closes it.
            connection.Open();
            return connection;
        }

        private static string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB
            if (byteCount == 0)
                return "0" + suf[0];
            long bytes = Math.Abs(byteCount);
            // For 1536 bytes, log base 1024 is about 1.06, so place is 1; 1536/1024 = 1.5, which
            // gives "1.5KB".
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num).ToString() + suf[place];
        }
    }
}
