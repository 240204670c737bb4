/*
 * Plain property bag grouping a user id, a gettoni token, a last discharge time and two strings;
 * it holds no logic.
 */
using Beans;
using MilleBridge.DBModel;
using System;

namespace NewSync
{
    public class UserInfoForSyncro
    {
        public String CodiceFiscale { get; set; }
        public IdMwUser IdUser { get; set; }
        public gettoni Token { get; set; }
        public DateTime LastTimeDischargePatient { get; set; }
        public String Credenziali_rrs { get; set; }

    }
}
