/*
 * Formats DateTime values as SQL Server CONVERT expressions padded with spaces, for direct
 * insertion into command text. Each style code matches its pattern.
 */
using System;

namespace Eu.Teltaza.X1V1Gateway.DAL
{
    [Serializable]
    public class SqlDateFormatter : DbDateFormatter
    {
        public override string FormatDateTimeAsString(DateTime tm)
        {
            return String.Format(" CONVERT( datetime, '{0:yyyy-MM-dd} {0:HH}:{0:mm}:{0:ss}', 120) ", tm);
        }

        public override string FormatDateAsString(DateTime tm)
        {
            // The time is forced to midnight.
            return String.Format(" CONVERT( datetime, '{0:yyyy-MM-dd} 00:00:00', 120) ", tm);
        }

        public override string FormatTimeAsString(DateTime tm)
        {
            return String.Format(" CONVERT( datetime, '{0:HH}:{0:mm}:{0:ss}', 108) ", tm);
        }

        public override string FormatNowAsString()
        {
            return " GetDate() ";
        }

        public override string FormatToDayAsString()
        {
            // Style 112 renders getdate() as yyyymmdd, dropping the time, so converting back gives
            // today at midnight.
            return " convert(datetime, convert(varchar(20), getdate(), 112), 112) ";
        }
    }

}
