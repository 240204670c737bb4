/*
 * Provides a single process-wide PostgreSQL connection to a database holding a registry table and
 * workstation configurations. GetIstance creates the single instance under a lock and opens the
 * connection through Initialize. GetMgCode and GetConfigurations then run queries on that static
 * connection, and Close closes it. The nested classes mirror the JSON stored for each workstation,
 * so GetConfigurations can deserialize it with Newtonsoft.Json and count users on workstations
 * below the required version numbers.
 */
using System;
using System.Data;
using System.Linq;
using Npgsql;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

using Newtonsoft.Json;
using NewRRS;
using System.Collections.Generic;


namespace LibNewRRS
{
    public class Asso
    {
        /// <summary>
        /// Guards creation of the single instance; the connection and logger are static as well, so
        /// every caller shares them.
        /// </summary>
        private static readonly object _lockObject = new object();
        private static NpgsqlConnection AssoDbConnection;
        private static ILogger? _iLogger = null;
        private static Asso? instance = null;

        // Classi per mappare il JSON
        public class Versione
        {
            public string key { get; set; }
            public string value { get; set; }
        }

        public class Database
        {
            public string tipo { get; set; }
            public string connection { get; set; }
            public string versione { get; set; }
        }

        public class User
        {
            public string codicefiscale { get; set; }
            public string userid { get; set; }
            public string tipo { get; set; }

            public Properties properties { get; set; }
        }
        public class Properties
        {
            public string contratto { get; set; }
            public string asl { get; set; }
        }


        public class UltimoUtente
        {
            public string codicefiscale { get; set; }
            public string userid { get; set; }
            public string tipo { get; set; }

        }

        public class Property
        {
            public string key { get; set; }
            public string value { get; set; }
        }

        /// <summary>
        /// Top-level shape of the configurazione JSON; GetConfigurations reads only versioni and
        /// users from it.
        /// </summary>
        public class Root
        {
            public string versione { get; set; }
            public bool modalitaportatile { get; set; }
            public string machineguid { get; set; }
            public string idmacchina { get; set; }
            public string millewin { get; set; }
            public string mwgate { get; set; }
            public string rgregole { get; set; }
            public string milleupdater { get; set; }
            public object? norvatec { get; set; }
            public string regione { get; set; }
            public string milledss { get; set; }
            public List<string> addresses { get; set; }
            public List<Versione> versioni { get; set; }
            public Database database { get; set; }
            public List<User> users { get; set; }
            public UltimoUtente ultimoutente { get; set; }
            public List<Property> properties { get; set; }
        }

        /// <summary>
        /// Get the current instance of Asso. Creates a new instance if it does not exist.
        /// In this case it also initializes the instance.
        /// </summary>
        /// <param name="log"></param>
        /// <returns>Asso instance</returns>
        public static Asso GetIstance(ILogger log)
        {
            // Double-checked: the unlocked test avoids taking the lock once the instance exists,
            // and the test inside the lock stops racing callers from creating a second instance.
            // The logger is replaced and Initialize runs only on this path, so later calls get the
            // existing connection and ignore their log argument.
            if (instance == null)
            { 
                lock (_lockObject) 
                { 
                    _iLogger = log;
                    if (instance == null)
                    {
                        instance = new Asso();
                    }
                    instance.Initialize();
                }
            }
            return instance;
        }


        /// <summary>
        /// Initialize the Asso instance by opening a connection to the PostgreSQL database.
        /// </summary>
        public void Initialize()
        {
            // The connection string comes from the NewRRS global settings, and the opened
            // connection is stored in the shared static field; Open throws if the server cannot be
            // reached.
            string asso_connectionString = NewRRS.Settings.global.NEWRRS_ASSO_CONNECTIONSTRING;
            AssoDbConnection = new NpgsqlConnection(asso_connectionString);
            AssoDbConnection.Open();
            if (AssoDbConnection == null)
                _iLogger?.LogError("Error open DBMS: " + asso_connectionString);
       }

        public string GetMgCode(string CodiceFiscale)
        {
            // Looks up mwcodmg for the given codicefiscale; with no row or a NULL value it returns
            // an empty string, and with several rows ExecuteScalar takes the first.
            using (var command = new NpgsqlCommand("SELECT mwcodmg FROM tblanagrafica WHERE codicefiscale = @codicefiscale", AssoDbConnection))
            {
                command.Parameters.AddWithValue("@codicefiscale", CodiceFiscale);
                object result = command.ExecuteScalar();
                return result != null && result != DBNull.Value ? result.ToString() : string.Empty;
            }
        }

        public Dictionary<string,int> GetConfigurations( int Mw_version, int NewRRS_version, int nDaysCheck) 
        {
            Dictionary<string, int> resultList = new Dictionary<string, int>();
            using (var command = new NpgsqlCommand("", AssoDbConnection))
            {
                // Only workstations whose dateupd falls within the last nDaysCheck days are read;
                // the parameter multiplies a one-day interval, so 7 keeps rows updated after
                // CURRENT_DATE minus 7 days.
                command.CommandText = "select p.configurazione from lm.postazioni p where p.dateupd > CURRENT_DATE - @nDaysCheck * INTERVAL '1 day'";
                command.Parameters.AddWithValue("@nDaysCheck", nDaysCheck);
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    Root jsonData = JsonConvert.DeserializeObject<Root>(reader.GetString(0));
                    // Both flags start true, meaning out of date; a flag turns false only when its
                    // version entry parses and is at least the required number, so a missing or
                    // unparsable entry counts as outdated.
                    bool bupMW = true;
                    bool bupRRS = true;
                    foreach (Versione vers in jsonData.versioni)
                    {
                        if (vers.key == "Patch_MW")
                        {
                            // Patch_MW uses the third dot-separated part: with Mw_version 31,
                            // "1.2.30" stays outdated and "1.2.31" does not.
                            string[] volore = vers.value.Split('.');
                            if(volore.Length > 2 )
                            {
                                if(int.TryParse(volore[2], out int valore))
                                {
                                    if (valore >= Mw_version)
                                        bupMW = false;
                                }
                            }

                        }
                        else
                        if (vers.key == "NewRRS")
                        {
                            string[] volore = vers.value.Split('.');
                            if (volore.Length > 3)
                            {
                                if (int.TryParse(volore[3], out int valore))
                                {
                                    if(valore >= NewRRS_version)
                                        bupRRS = false;                                    
                                }
                            }

                        }
                    }
                    // A workstation outdated on either version counts each of its users of tipo
                    // "T" once, keyed by codicefiscale, so a person listed on three such
                    // workstations ends with 3.
                    if((bupRRS|| bupMW))
                    {
                        if(jsonData.users != null)
                        {
                            foreach (User user in jsonData.users)
                            {
                                if (user.tipo == "T")
                                {
                                    if (resultList.TryGetValue(user.codicefiscale, out var count))
                                    {
                                        resultList[user.codicefiscale] = count + 1;
                                    }
                                    else
                                    {
                                        resultList[user.codicefiscale] = 1;
                                    }
                                }
                            }
                        }                        
                    }
                }
            }
            return resultList;

        }

        public void Close()
        {
            // Closes the shared connection; the instance stays set, so a later GetIstance returns
            // it without calling Initialize again.
            AssoDbConnection?.Close();
        }
               
    }
}
