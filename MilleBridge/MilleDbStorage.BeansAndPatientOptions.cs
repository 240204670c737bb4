using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Beans.Interface;

namespace MilleBridge
{
    /// <summary>Chronic-patients import (039 IntegrazioneFENRATRA).</summary>
    public partial class MilleDbStorage
    {
        /// <summary>The rows gathered by table (see the adapters' GetDbModel), one list per table, for SaveMillewinBeans.</summary>
        public List<object> GetMillewinBeans(Dictionary<Type, IList> dbModel) => dbModel.Values.Cast<object>().ToList();

        /// <summary>Patient code and value of the option for every patient on which the user set it.</summary>
        public Dictionary<string, string> POPTS_GetAll(IIdMw userid, string opzione) =>
            Read("SELECT codice, valore FROM paz_opzioni WHERE userid = @u AND opzione = @o ORDER BY codice", r => new KeyValuePair<string, string>(r.GetString(0), r["valore"] as string),
                P("u", userid?.IdStr), P("o", opzione)).ToDictionary(kv => kv.Key, kv => kv.Value);
    }
}
