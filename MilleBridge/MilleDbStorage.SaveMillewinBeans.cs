using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MilleBridge
{
    public partial class MilleDbStorage
    {
        /// <summary>
        /// Stores lists of DBModel rows (one list per table) in one transaction, each row updated by
        /// its key or inserted (the two times are not read). Returns the rows written, -1 when the save
        /// failed (LastError says why).
        /// </summary>
        public int SaveMillewinBeans(List<object> beans, DateTime timeStart, DateTime timeRilascio)
        {
            var rows = (beans ?? new List<object>()).SelectMany(b => b is IEnumerable list && !(b is string) ? list.Cast<object>() : new[] { b }).ToList();
            return InTransaction((cnn, tx) =>
            {
                foreach (var row in rows)
                    Upsert(cnn, tx, row);
                return rows.Count;
            }, -1);
        }
    }
}
