/*
 * Holds service message texts as public static strings set once in the static constructor, where
 * three messages are built by joining a line break with the call-center description and number.
 */
namespace Elvetia.NORVATEC.Gate
{
    using System;
    using System.Runtime.CompilerServices;

    public static partial class DematNorlebexMessage
    {
        public static string NORLEBEX_CallCenter_Number;
        public static string NORLEBEX_CallCenter_Description;
        public static string MSG_SERV_CRED_NOT_VALID;
        public static string MSG_SERV_AUTHENTICATION_ERROR;
        public static string MSG_SERV_PASSW_EXPIRED;
        public static string MSG_SERV_USER_DISABLED;
        public static string MSG_SERV_NON_RAGG;
        public static string MSG_SERV_NON_RAGG_TIMEOUT;

        static DematNorlebexMessage()
        {
            // The two call-center fields are assigned first because the composed messages below
            // read them.
            NORLEBEX_CallCenter_Number = "";
            NORLEBEX_CallCenter_Description = "";
            MSG_SERV_CRED_NOT_VALID = "";
            MSG_SERV_AUTHENTICATION_ERROR = "";
            MSG_SERV_PASSW_EXPIRED = "" + Environment.NewLine + "";
            // The concatenation captures the call-center values current at this moment, so
            // reassigning those fields later leaves this message and the two below unchanged.
            MSG_SERV_USER_DISABLED = "" + Environment.NewLine + "" + NORLEBEX_CallCenter_Description + "" + NORLEBEX_CallCenter_Number + "";
            MSG_SERV_NON_RAGG = "" + Environment.NewLine + "" + NORLEBEX_CallCenter_Description + "" + NORLEBEX_CallCenter_Number + "";
            MSG_SERV_NON_RAGG_TIMEOUT = "" + Environment.NewLine + "" + NORLEBEX_CallCenter_Description + "" + NORLEBEX_CallCenter_Number + "";
        }
    }
}
