// Offline prescription identifier (IUP) that Servizi and SistNorvatec generate when the SIST service
// cannot be reached. Missing from the repo: written from its callers. The code is the prescriber's
// code followed by the local time to the millisecond, so two calls for one prescriber differ.
using System;
using System.Threading;

namespace PridaLix
{
    public static class IUP
    {
        private static long last;

        public static string GeneraIUP(string codiceMedico)
        {
            long ticks = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            long previous, next;
            do
            {
                previous = Interlocked.Read(ref last);
                next = Math.Max(ticks, previous + 1);
            } while (Interlocked.CompareExchange(ref last, next, previous) != previous);
            var at = new DateTime(next * TimeSpan.TicksPerMillisecond);
            return (codiceMedico ?? string.Empty).Trim() + at.ToString("yyMMddHHmmssfff");
        }
    }
}
