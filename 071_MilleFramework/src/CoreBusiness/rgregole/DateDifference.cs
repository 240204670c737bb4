using System;

namespace CoreBusiness.rgregole
{
    /// <summary>
    /// Calendar difference between two dates in whole years, months and days (later date first),
    /// as RGRBridge.SettaProfiloPaziente passes the patient's age to the rules engine:
    /// 10 Jan 2000 -> 15 Mar 2024 gives 24 years, 2 months, 5 days.
    /// </summary>
    public class DateDifference
    {
        public int Years { get; }
        public int Months { get; }
        public int Days { get; }

        public DateDifference(DateTime d1, DateTime d2)
        {
            DateTime to = d1 > d2 ? d1.Date : d2.Date;
            DateTime from = d1 > d2 ? d2.Date : d1.Date;
            int months = (to.Year - from.Year) * 12 + to.Month - from.Month;
            if (to.Day < from.Day)
                months--;
            DateTime anchor = from.AddMonths(months);
            Years = months / 12;
            Months = months % 12;
            Days = (to - anchor).Days;
        }
    }
}
