using System;


namespace Beans
{
/// <summary>
/// Parametri Usati in classe PluginUpgradeCionfigurations per la gestione degli Upgrade dei plugins
/// </summary>
    public class Conflict
    {        
         /// <summary>
         /// Arguments are stored as given, with no ordering check between the times.
         /// </summary>
         public Conflict( string table_name, DateTime time_last_my, DateTime time_last_other, DateTime time_rilascio )
        {
            this.TableName = table_name;
            this.TimeLastMy = time_last_my;
            this.TimeLastOther = time_last_other;
            this.TimeRilascio = time_rilascio;
        }

        public string TableName { get; set; }
        public DateTime TimeLastMy { get; set;}
        public DateTime TimeLastOther { get; set; }
        public DateTime TimeRilascio { get; set; }
   }
}
