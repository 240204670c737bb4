/*
 * Holds a license's flags, expiry date and messages; GetStatus compares the expiry date with the
 * current local time and uses the same 5-day thresholds as CalendarContract.GetStatus.
 */
using System;
using System.Collections.Generic;

namespace HealthBook
{
    public class License
    {
        public System.String Code { get; set; }

        public System.String MessageKey { get; set; }

        public System.Boolean Free { get; set; }

        public System.Boolean PractitionerExists { get; set; }

        public System.Boolean ScheduleActivated { get; set; }

        public System.Boolean ReleasePlanActive { get; set; }


        public System.DateTime ExpireDate { get; set; }

        public List<LicenseMessage> Messages { get; set; }

        public LicenseStatus GetStatus()
        {
            System.Int32 daysBeforeExpiring = 5;
            System.Int32 daysToExpire = (Int32)(this.ExpireDate - System.DateTime.Now).TotalDays;

            // The checks run from the most days to the fewest: 6 or more days gives Valid, 1 to 5
            // gives Expiring, and 0 or less gives Expired.
            if (daysToExpire > daysBeforeExpiring)
                return LicenseStatus.Valid;
            else if (daysToExpire > 0)
                return LicenseStatus.Expiring;
            else
                return LicenseStatus.Expired;

        }



    }



    public class LicenseMessage
    {

        public System.String Id { get; set; }

        public System.String Value { get; set; }

    }


}
