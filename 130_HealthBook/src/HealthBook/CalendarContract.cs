/*
 * Defines plain data shapes for a calendar contract, its token, status and messages, and an
 * organization; only CalendarContract has logic, which sorts its expiry date into a LicenseStatus.
 */
using System;
using System.Collections.Generic;

namespace HealthBook
{
    public class CalendarContract
    {
        public System.Boolean Active { get; set; }
        public System.String Code { get; set; }
        public System.DateTime ExpireDate { get; set; }


        public LicenseStatus GetStatus()
        {
            System.Int32 daysBeforeExpiring = 5;
            // The cast truncates whole days toward zero, so 5.9 days left counts as 5 (Expiring)
            // and 0.5 days left counts as 0 (Expired), as does a date up to one day past.
            System.Int32 daysToExpire =(Int32)(this.ExpireDate - System.DateTime.Now).TotalDays;

            // Expired is checked first so that zero or negative days never fall into the Expiring
            // band of 1 to 5 days.
            if (daysToExpire <= 0)
                return LicenseStatus.Expired;
            else if (daysToExpire <= daysBeforeExpiring)
                return LicenseStatus.Expiring;
            else
                return LicenseStatus.Valid;


        }
    }

    public class ContractMessages
    {
        public System.String Id { get; set; }
        public string Message { get; set; }
    }

    public class ContractStatus
    {
        public System.String Value { get; set; }
    }

    public class ContractToken
    {
        public ContractStatus ContractStatus { get; set; }
        public System.DateTime ExpireDate { get; set; }
        public List<ContractMessages> ContractMessages { get; set; }
    }



    public class Organization
    {
        public System.String id { get; set; }
        public System.String display { get; set; }
        public System.String alias { get; set; }
    }




}
