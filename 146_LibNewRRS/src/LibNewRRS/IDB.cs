/*
 * Declares the abstract contract a database description must fill: DDL text for each table in
 * Postgres, temporary Postgres, column and index forms, plus key lists, table lists, function DDL
 * and a primary-key column check; it holds no state and sets no call order.
 */
using System.Collections.Generic;
using System.Data.Common;


using Npgsql;

using static LibNewRRS.Logger;

namespace LibNewRRS
{
    public abstract class IDB
    {
        #region "SQLite tables"

        /// <summary>
        /// The explicit values give SQLITE 0, POSTGRES 1, POSTGRESTMP 2, INDEXES 3 and COLUMNS 4,
        /// so the last two members sort in reverse of their declaration order.
        /// </summary>
        public enum type { SQLITE, POSTGRES , POSTGRESTMP , COLUMNS = 4 , INDEXES = 3 };

        public abstract string get_DDL_PostgresTemporary(string table);
        public abstract string get_DDL_Postgres(string table);
        public abstract string get_DDL_Columns(string table);
        public abstract string get_DDL_Indexes(string table);
        public abstract string[] get_Table_Keys(string table);

        public abstract string[] get_List_Sincro_Tables();

        public abstract bool check_empty_table_copy_to_binary_result(int lenght);

        public abstract Dictionary<string, string[]> get_List_Tables();

        #endregion

        public abstract string get_DDL_Functions();

        public abstract bool CeckColumnInPrimaryKeys(string tableName, string columName);
    }
}
