// Written for this build: the NewRRS run-time settings the code reads as
// NewRRS.Settings.global.X. ClientNewRRS fills the fields by reflection from the cloud's
// get_synchro_settings reply (field name = parameter name), so each setting is an instance field.
using System.Collections.Generic;

namespace NewRRS
{
    public class NewRRS_Settings
    {
        public int MAXMESSAGESIZERGRPC = 4 * 1024 * 1024;
        public int NEWRRS_SLEEP = 0;
        public int TOTAL_CONCURRENT_PATIENTS_EMIT = 100;
        public int TOTAL_CONCURRENT_RECORDS_EMIT = 1000;
        public int MAX_DIFFERENCE_TIMING = 5;
        public int MAX_SYNCHRO_TIMING_MINUTES = 60;
        public int MAX_ALLOWED_DB_TIME_DIFF_SECONDS = 60;
        public bool CHECK = false;
        public string DEFAULTSYNCPRESCRIPTIONSENABLED = "no";
        public string TIME_RILASCIO = null;
        public string NEWRRS_APPQUEUE_STATUS = "";
        public string NEWRRS_ENABLED_SYNCHRO_ATT_MPA = "no";
        public string NEWRRS_INTERVAL_TOKENS_DELETE = "";
        public string NEWRRS_RETE_AUTORIZZA_NON_REGISTRATI = "no";
        public string NEWRRS_SHAREDPATH = "";
        public string NEWRRS_MAX_DAYS_OLD_TOKENS = "";
        public string NEWRRS_MILLEWINDB_CONNECTIONSTRING = "";
        public string NEWRRS_PATIENTSINDEX_CONNECTIONSTRING = "";
        public string NEWRRS_ASSO_CONNECTIONSTRING = "";
        public string NEWRRS_MILLENET_CONNECTIONSTRING = "";
        public List<string> NEWRRS_WHITELIST_MGCODES = new List<string>();
    }

    public class Settings
    {
        public static NewRRS_Settings global = new NewRRS_Settings();
    }
}
