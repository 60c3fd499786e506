/*
 * Turns table designs and row edits into MySQL statement text. BuildCreateTableDDL reads a
 * field-design table through five helpers, each of which takes the field name from column 0, and
 * joins their results per field into one CREATE TABLE statement. GetAddRowsSQL, GetModifyRowSQL
 * and GetDeleteRowSQL turn added, changed and removed rows into INSERT IGNORE, UPDATE and DELETE
 * text. Values go through ToSqlText for culture-independent text and EscapeSqlValue before
 * quoting. Identifiers are placed in backticks as given. The type mappings used for column types
 * are loaded once by the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using PELLANIA.Common.Base.Interfaces;
using BELVINOR.PELLANIA.MySQL.KeyWord;

namespace PELLANIA.Client.MySQL
{
    internal static class MySQLDDLBuilder
    {
        /// <summary>
        /// Runs once, before the class is first used, so the lists below are loaded a single time
        /// and shared by every call.
        /// </summary>
        static MySQLDDLBuilder()
        {
            KeyWord = new KeyWord();
            Charset = KeyWord.GetCharSets();
            Mapping = KeyWord.GetMappings();
            KeyWords = KeyWord.GetKeyWords();
        }

        private static IKeyWord KeyWord { get; set; }

        public static List<IMySQLCharSet> Charset { get; private set; }

        public static List<IMySQLTypeMapping> Mapping { get; private set; }

        public static List<string> KeyWords { get; private set; }

        public static string BuildCreateTableDDL(DataTable fields, string TableName, string DataBase, string CharSet = "", string Collate = "", string Engine = "")
        {
            // Blank arguments fall back to utf8, utf8_general_ci and InnoDB.
            CharSet = string.IsNullOrEmpty(CharSet) ? "utf8" : CharSet;
            Collate = string.IsNullOrEmpty(Collate) ? "utf8_general_ci" : Collate;
            Engine = string.IsNullOrEmpty(Engine) ? "InnoDB" : Engine;

            //字段拼接
            string sql = $"CREATE TABLE `{DataBase}`.`{TableName}`  (\r\n";

            // The helpers rely on this design-table layout: column 0 is the name, 1 the MySQL
            // type, 2 and 3 the values for the L and F placeholders, and 7 the comment. There are
            // also the bool columns FieldIsPrimary, FieldIsNull and FieldIsAuto. A repeated field
            // name makes the dictionary Add calls throw.
            Dictionary<string, string> field = GetFieldTypeAndLength(fields);
            List<string> primaries = GetPrimaryKey(fields);
            Dictionary<string, string> autoIncrements = GetAutoIncrement(fields);
            Dictionary<string, string> NULL = GetNotNull(fields);
            Dictionary<string, string> Comment = GetComment(fields);

            // Iterates the type dictionary, so a field whose type has no mapping is left out of
            // the statement even though the other dictionaries still hold it.
            foreach (var item in field)
            {
                sql += $"`{item.Key}` {item.Value} ";
                // GetNotNull adds every row, so this lookup cannot miss for a name that reached
                // the type dictionary.
                sql += NULL[item.Key];
                string autoIncrement = autoIncrements.ContainsKey(item.Key) ? autoIncrements[item.Key] : "";
                sql += autoIncrement;
                // The comment text is escaped like a value. Every field gets an entry, even an
                // empty one, so an empty comment still emits COMMENT ''.
                string comment = Comment.ContainsKey(item.Key) ? "COMMENT '" + EscapeSqlValue(Comment[item.Key]) + "'," : ",";
                sql += comment + "\r\n";
            }

            // With keys, the last field keeps its comma and PRIMARY KEY (`id`) follows. Without
            // keys, the trailing comma of the last field line is trimmed so the column list closes
            // cleanly.
            sql = primaries.Count > 0 ? sql + "PRIMARY KEY (" + string.Join(",", primaries.Select(id => "`" + id + "`")) + ")\r\n" : sql.TrimEnd().TrimEnd(',') + "\r\n";
            sql += $")ENGINE = {Engine} CHARACTER SET = {CharSet} COLLATE = {Collate};";
            return sql;
        }
        /// <summary>
        /// A column is listed only when both FieldIsPrimary and FieldIsNull are true; FieldIsNull
        /// true is what GetNotNull renders as NOT NULL.
        /// </summary>
        private static List<string> GetPrimaryKey(DataTable dataTable)
        {
            List<string> primaries = new List<string>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                //判断是否主键
                bool primary = dataTable.Rows[i].Field<bool>("FieldIsPrimary");
                bool NULL = dataTable.Rows[i].Field<bool>("FieldIsNull");

                if (primary && NULL)
                {
                    primaries.Add(dataTable.Rows[i][0].ToString());
                }
            }
            return primaries;
        }

        private static Dictionary<string, string> GetComment(DataTable dataTable)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Column 7 holds the comment; a DBNull cell becomes an empty string here.
                fields.Add(dataTable.Rows[i][0].ToString(), dataTable.Rows[i][7].ToString());
            }
            return fields;
        }

        private static Dictionary<string, string> GetAutoIncrement(DataTable dataTable)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                bool autoIncrement = dataTable.Rows[i].Field<bool>("FieldIsAuto");
                if (autoIncrement)
                {
                    // Surrounding spaces keep the fragment apart from the NOT NULL text before it
                    // and the COMMENT text after it.
                    fields.Add(dataTable.Rows[i][0].ToString(), " AUTO_INCREMENT ");
                }
            }
            return fields;
        }

        private static Dictionary<string, string> GetNotNull(DataTable dataTable)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                //判断是否不能为NULL
                bool NULL = dataTable.Rows[i].Field<bool>("FieldIsNull");
                // FieldIsNull true yields NOT NULL; false yields an explicit NULL.
                string NULL_S = NULL ? " NOT NULL " : " NULL ";
                fields.Add(dataTable.Rows[i][0].ToString(), NULL_S);
            }
            return fields;
        }

        private static Dictionary<string, string> GetFieldTypeAndLength(DataTable dataTable)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                //获取字段类型
                string type = dataTable.Rows[i][1].ToString();
                //匹配类型
                var t = Mapping.Where(p => p.MySQL == type).FirstOrDefault();
                if (t != null)
                {
                    // Every L in Format becomes column 2 and every F becomes column 3. For
                    // example, a Format of "(L,F)" with 10 and 2 turns decimal into decimal(10,2).
                    string format = t.Format.Replace("L", dataTable.Rows[i][2].ToString()).Replace("F", dataTable.Rows[i][3].ToString());
                    fields.Add(dataTable.Rows[i][0].ToString(), type + format);
                }
            }

            return fields;
        }
        /// <summary>
        /// Builds one multi-row INSERT with the column list taken from addTable. With no rows, the
        /// text ends right after "values".
        /// </summary>
        internal static string GetAddRowsSQL(string DataBase, string TableName, DataTable addTable)
        {
            // IGNORE makes rows that hit duplicate keys or other ignorable errors get skipped
            // rather than abort the batch. Every value is quoted as a string, and DBNull is
            // written as NULL.
            string SQL = $"INSERT IGNORE INTO `{DataBase}`.`{TableName}` (";
            foreach (DataColumn column in addTable.Columns)
            {
                SQL += "`" + column.ColumnName + "`,";
            }
            SQL = SQL.TrimEnd(',') + ") values ";
            foreach (DataRow row in addTable.Rows)
            {
                SQL += "(";
                foreach (DataColumn column in addTable.Columns)
                {
                    SQL += row[column.ColumnName] == DBNull.Value ? "NULL," : $"'{EscapeSqlValue(row[column.ColumnName].ToString())}',";
                }
                // Drops the comma after the last value of the row before the closing parenthesis.
                SQL = SQL.TrimEnd(',');
                SQL += "),";
            }
            SQL = SQL.TrimEnd(',');

            return SQL;

        }
        /// <summary>
        /// Rows come in pairs: row i holds the original values to match and row i+1 the new values,
        /// giving one UPDATE per pair, all concatenated. An odd row count makes the Rows[i + 1]
        /// read throw.
        /// </summary>
        internal static string GetModifyRowSQL(string DataBase, string TableName, DataTable modifyTable)
        {
            string SQL = "";
            Type strType = typeof(string);
            for (int i = 0; i < modifyTable.Rows.Count; i = i + 2)
            {
                SQL += $"UPDATE `{DataBase}`.`{TableName}` SET ";
                string update = "";
                string where = "";
                for (int c = 0; c < modifyTable.Columns.Count; c++)
                {
                    //是否用单引号
                    string appendChar = "";

                    // Only the column's declared type decides quoting, not the type of the cell
                    // value.
                    var type = modifyTable.Columns[c].DataType;
                    //判断是否为string
                    if (strType == type || typeof(DateTime) == type)
                    {
                        // Only string and DateTime columns are quoted. Other types are written raw,
                        // culture-independent, and a DBNull new value is written as NULL.
                        appendChar = "'";
                    }

                    where += string.IsNullOrEmpty(modifyTable.Rows[i][c].ToString()) ?
                        $" (`{modifyTable.Columns[c].ColumnName}` is NULL OR `{modifyTable.Columns[c].ColumnName}`='') AND" :
                          $" `{modifyTable.Columns[c].ColumnName}`={appendChar}{EscapeSqlValue(ToSqlText(modifyTable.Rows[i][c]))}{appendChar} AND";

                    // The WHERE part above matches an empty or DBNull original value as IS NULL OR
                    // = ''. Here each column is set from row i+1, with DBNull written as NULL.
                    update += modifyTable.Rows[i + 1][c] == DBNull.Value ? $" `{modifyTable.Columns[c].ColumnName}`=NULL ," :
                        $" `{modifyTable.Columns[c].ColumnName}`={appendChar}{EscapeSqlValue(ToSqlText(modifyTable.Rows[i + 1][c]))}{appendChar} ,";
                }
                // Removes the final comma; the space before it stays, which MySQL accepts.
                update = update.TrimEnd(',');
                where = where.TrimEnd('D').TrimEnd('N').TrimEnd('A');
                // The WHERE text ended in " AND", trimmed char by char above. For example, "
                // `id`=5 AND `name`='a' AND" becomes " `id`=5 AND `name`='a' ".
                SQL += $" {update} where {where};";
            }
            return SQL;
        }
        /// <summary>
        /// One DELETE per row, matching that row's value in every column. The trailing " and" is
        /// trimmed the same way as " AND" in GetModifyRowSQL.
        /// </summary>
        internal static string GetDeleteRowSQL(string DataBase, string TableName, DataTable deleteTable)
        {
            string SQL = "";

            for (int i = 0; i < deleteTable.Rows.Count; i++)
            {
                SQL += $"delete from `{DataBase}`.`{TableName}` ";
                string where = "";
                for (int c = 0; c < deleteTable.Columns.Count; c++)
                {

                    // Returns the operator together with the value, e.g. "is NULL" or "= 1", so it
                    // is appended straight after the column name.
                    string formattedValue = FormatValueForSql(deleteTable.Rows[i][c], deleteTable.Columns[c].DataType);
                    where += $" `{deleteTable.Columns[c].ColumnName}` {formattedValue} and";
                }
                where = where.TrimEnd('d').TrimEnd('n').TrimEnd('a');
                SQL += " where " + where + ";";
            }
            return SQL;
        }
        /// <summary>
        /// Example: DBNull gives "is NULL", true gives "= 1", an int 7 gives "= 7", and the string
        /// O'Brien gives "= 'O''Brien'". Only Int32 stays unquoted; other numeric types are quoted.
        /// </summary>
        internal static string FormatValueForSql(object value, Type dataType)
        {
            // 检查是否为NULL
            if (value == DBNull.Value)
            {
                return "is NULL";
            }

            // 根据数据类型格式化值
            if (dataType == typeof(bool))
            {
                // 布尔值格式化
                return (bool)value == false ? "= 0" : "= 1";
            }
            else if (dataType == typeof(int))
            {
                // 整数类型，直接使用，因为不需要引号
                return $"= {value}";
            }
            else
            {
                // 默认情况下，将值转换为字符串并用单引号括起来
                // DateTime values included, in the same literal form as in updates.
                return $"= '{EscapeSqlValue(ToSqlText(value))}'";
            }
        }

        /// <summary>
        /// A DateTime keeps all six fractional-second digits, so a match against a stored value
        /// with microseconds is exact.
        /// </summary>
        private static string ToSqlText(object value)
        {
            // DateTime values take MySQL's literal form; others are written as in the invariant
            // culture, so a decimal keeps its point.
            return value is DateTime dateTime ? dateTime.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null or empty input is returned unchanged. Otherwise backslashes and single quotes are
        /// doubled, so a\b' becomes a\\b''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
