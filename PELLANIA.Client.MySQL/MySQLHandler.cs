/*
 * Runs SQL text against a MySqlConnection and returns the results as DataSet objects or as
 * booleans, opening the connection first when it is closed. Most query methods take a template
 * from MySQLSR, substitute database, table or object names for its placeholder tokens by plain
 * string replacement, and pass the text to the private ExecuteSQL, which fills a DataSet through a
 * MySqlDataAdapter and falls back to ExecuteSQLCommand when a Guid column cannot be converted.
 * Higher-level methods build on these: GetDesignTableDataSet merges field metadata, table info and
 * the create statement into an editable design table, the search methods walk databases, tables
 * and string-typed columns to build one search query per table, and CommitTableContent writes a
 * grid's added, modified and deleted rows back. Script execution goes through MySqlScript;
 * ExecuteSQLFile stores its three callbacks in static fields, and the private event handlers
 * forward to them.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using PELLANIA.Client.MySQL.Models;
using PELLANIA.Common.Base.Interfaces;
using PELLANIA.MySQL.Models;

namespace PELLANIA.Client.MySQL
{
    internal static class MySQLHandler
    {
        #region MySQL Script Action 【6/11/2024】
        /// <summary>
        /// 捕获脚本执行环节的Action
        /// </summary>
        private static Action<object, EventArgs>? ErrorCallBack;//错误状态的回调
        /// <summary>
        /// These fields are shared by every call. The handlers read them only when an event fires,
        /// so events from a script that fire after a later ExecuteSQLFile call reach the later
        /// callbacks.
        /// </summary>
        private static Action<object, EventArgs>? Completed;//完成的回调
        private static Action<object, EventArgs>? StatementExecuted;//指令执行状态的回调

        /// <summary>
        /// Returns one DataTable per result set produced by the text. A statement with no result
        /// set gives a DataSet with no tables, and a null connection gives an empty DataSet without
        /// any error. Only a Closed connection is opened; any other state is passed to the adapter
        /// as it is.
        /// </summary>
        private static DataSet ExecuteSQL(string SQLText, MySqlConnection connection)
        {
            var ds = new DataSet();
            try
            {
                if (connection != null && connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                if (connection != null)
                {
                    var Adapter = new MySqlDataAdapter(SQLText, connection);
                    Adapter.Fill(ds);
                }
            }
            catch (MySqlException msqlEx)
            {
                // The original exception is reduced to its error number and message, so error 1146
                // yields text beginning "1146-". The inner exception, the stack trace and the
                // MySqlException type are all dropped.
                throw new Exception($"{msqlEx.Number}-{msqlEx.Message}");
            }
            catch (Exception ex)
            {
                // A Guid column that the adapter cannot convert raises this message; a single
                // statement is then run a second time through ExecuteSQLCommand, which turns Guid
                // values into strings. A batch is not run again, so its changes take effect once.
                if (ex.Message.Contains("Unrecognized Guid format") && !SQLText.Trim().TrimEnd(';').Contains(';'))
                {
                    // Only exceptions that are not MySqlException reach this branch, because the
                    // catch above handles those first. The second run uses the same connection,
                    // which is still open from the first attempt.
                    ds = ExecuteSQLCommand(SQLText, connection);
                }
                else
                {
                    // Every other failure is rethrown as a plain Exception with only the message,
                    // so callers cannot tell the kinds of error apart by type.
                    throw new Exception(ex.Message);
                }
            }
            return ds;
        }

        /// <summary>
        ///  这个方法会捕获Guid异常,（Guid类型无法进行隐式转换，所以需要特殊方法进行输出）。
        /// </summary>
        /// <param name="SQLText"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet ExecuteSQLCommand(string SQLText, MySqlConnection connection)
        {
            // Builds exactly one table from the first result set; any later result sets in a batch
            // are not read. Every column is declared as string, so the table's column types do not
            // follow the database types.
            var ds = new DataSet();
            try
            {
                if (connection != null && connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                if (connection != null)
                {
                    using (var reader = new MySqlCommand(SQLText, connection).ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // DataColumnCollection.Add throws DuplicateNameException when two
                            // result columns share a name, such as two columns both called id from
                            // a join. The catch below then turns that into a plain Exception.
                            dt.Columns.Add(reader.GetName(i), typeof(string));
                        }
                        while (reader.Read())
                        {
                            DataRow dr = dt.NewRow();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // The Guid check is made per field on every row, as the
                                // reported type can change with the values read. A NULL Guid stays
                                // DBNull.
                                if (reader.GetFieldType(i) == typeof(Guid))
                                {
                                    dr[i] = reader.IsDBNull(i) ? DBNull.Value : ((Guid)reader.GetValue(i)).ToString();
                                }
                                else
                                {
                                    // Fields whose reported type is not Guid are stored as the
                                    // reader returns them, including DBNull for NULL values.
                                    dr[i] = reader.GetValue(i);
                                }
                            }
                            dt.Rows.Add(dr);
                        }
                        // The reader is closed before the table is attached, so the connection has
                        // no open reader left when this method returns.
                        reader.Close();
                        ds.Tables.Clear();
                        ds.Tables.Add(dt);
                    }
                }
            }
            catch (Exception ex)
            {
                // As in ExecuteSQL, only the message text survives the rethrow.
                throw new Exception(ex.Message);
            }
            return ds;
        }

        /// <summary>
        /// 内部接口：执行服务器端指令
        /// </summary>
        /// <param name="SQLText">数据库查询语句</param>
        /// <param name="connection">MySQL连接对象</param>
        /// <returns>将返回的结果装载进DataSet对象之中并返回</returns>
        public static DataSet RunCommand(string SQLText, MySqlConnection connection)
        {
            try
            {
                // Adds one more wrap around ExecuteSQL that keeps only the message. The Guid
                // fallback and the opening of a closed connection still apply.
                return ExecuteSQL(SQLText, connection);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 通过指定的SQL语句直接执行数据库更新操作
        /// </summary>
        /// <param name="connection">数据库连接对象</param>
        /// <param name="SQL">SQL语句</param>
        /// <param name="result">底层数据库返回数据集。</param>
        /// <returns>当操作无误时返回true，否则返回false。</returns>
        public static bool ExecuteCommandBySQL(MySqlConnection connection, string SQL, out DataSet result)
        {
            // Passes through ExecuteSQL, so a failure throws instead of returning false. The out
            // DataSet carries any result sets the statement produced.
            result = ExecuteSQL(SQL, connection);
            // ExecuteSQL throws on failure, so any statement that runs, with or without a result
            // set, yields true.
            return (result != null);
        }

        /// <summary>
        /// 通过指定的SQL语句直接执行数据库更新操作
        /// </summary>
        /// <param name="connection">数据库连接对象</param>
        /// <param name="SQL">SQL语句</param>
        /// <returns>当操作无误时返回true，否则返回false。</returns>
        public static bool ExecuteCommandBySQL(MySqlConnection connection, string SQL)
        {
            // Unlike the DataSet methods, this overload has no try block, so a MySqlException
            // reaches the caller with its type and error number intact.
            var command = new MySqlCommand(SQL, connection);

            if (connection != null && connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }

            // Runs the whole text as one command. A multi-statement text gives a single combined
            // count, not one count per statement.
            var result = command.ExecuteNonQuery();

            // ExecuteNonQuery returns the affected-row count, 0 for DDL and for an UPDATE that
            // matches no rows, so those report true; only a negative count reports false.
            return (result >= 0);

        }

        /// <summary>
        /// 以脚本的形式直接执行数据库的SQL操作
        /// </summary>
        /// <param name="connection">数据库连接对象</param>
        /// <param name="SQL">SQL语句</param>
        /// <returns>执行的语句数大于0时返回true，否则返回false</returns>
        public static bool ExecuteSQL(MySqlConnection connection, string SQL)
        {
            // Uses the same open-when-Closed rule as ExecuteSQL, but the text is split into
            // statements by MySqlScript rather than sent as one command.
            if (connection != null && connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            var script = new MySqlScript(connection, SQL);
            // MySqlScript.Execute returns the number of statements it ran. A script that is empty
            // or holds only delimiters therefore returns false even though nothing failed.
            return script.Execute() > 0;
        }

        /// <summary>
        /// The SQL argument is the script text itself and is given straight to MySqlScript. The
        /// connection is opened whenever it is not Open, and it is used without a null check.
        /// </summary>
        public static bool ExecuteSQLFile(MySqlConnection connection, string SQL, Action<object, EventArgs> ErrorCallBack, Action<object, EventArgs> StatementExecuted, Action<object, EventArgs> Completed)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            var script = new MySqlScript(connection, SQL);
            // The callbacks must be stored before Execute, because the script raises its events
            // during that call and the handlers read these fields at that moment.
            MySQLHandler.ErrorCallBack = ErrorCallBack;
            MySQLHandler.StatementExecuted = StatementExecuted;
            MySQLHandler.Completed = Completed;
            // Each call subscribes to a new local MySqlScript, so handlers do not pile up across
            // calls. Only the static callback fields carry over from one call to the next.
            script.StatementExecuted += Script_StatementExecuted;
            // The error callback receives the MySqlScriptErrorEventArgs instance typed as
            // EventArgs; casting it back gives access to the library's Ignore flag, which lets
            // execution continue past a failing statement.
            script.Error += Script_Error;
            script.ScriptCompleted += Script_ScriptCompleted;
            // Returns true when at least one statement ran, with the same counting rule as the
            // ExecuteSQL script overload.
            return script.Execute() > 0;
        }

        /// <summary>
        /// 状态查看：检查MySQL当前运行状况(全局)
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetGlobalStatusBySQL(MySqlConnection connection)
        {
            // Sends fixed query text from MySQLSR through ExecuteSQL. A closed connection is
            // therefore opened, and failures surface as a plain Exception carrying the message.
            return ExecuteSQL(MySQLSR.GetGlobalStatusSQL, connection);
        }

        /// <summary>
        /// 状态查看：检查MySQL当前运行状况(会话)
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetPartialStatusBySQL(MySqlConnection connection)
        {
            // Same path as the global status query, using the session-level template.
            return ExecuteSQL(MySQLSR.GetPartialStatusSQL, connection);
        }

        /// <summary>
        /// 状态查看：检查MySQL参数设置(全局)
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetGlobalVariableBySQL(MySqlConnection connection)
        {
            // Fixed global-variable template run through ExecuteSQL.
            return ExecuteSQL(MySQLSR.GetGlobalVariableSQL, connection);
        }

        /// <summary>
        /// 状态查看：检查MySQL参数设置(会话)
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetPartialVariableBySQL(MySqlConnection connection)
        {
            // Fixed session-variable template run through ExecuteSQL.
            return ExecuteSQL(MySQLSR.GetPartialVariableSQL, connection);
        }

        /// <summary>
        /// 状态查看：检查MySQL账户数量状况
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetUsersBySQL(MySqlConnection connection)
        {
            // Fixed user-list template run through ExecuteSQL.
            return ExecuteSQL(MySQLSR.GetUsers, connection);
        }

        /// <summary>
        /// 权限管理：获得服务器中的数据库集合
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetDataBase(MySqlConnection connection)
        {
            // GetValueInServer reads this result as DataBaseInfo rows to decide which databases to
            // search.
            return ExecuteSQL(MySQLSR.GetDataBaseSQL, connection);
        }

        /// <summary>
        /// 权限管理：获得数据库的容量信息
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetDataBaseInfo(MySqlConnection connection)
        {
            // Fixed size template; the method takes no name, so no token is replaced.
            return ExecuteSQL(MySQLSR.GetDataBaseSizeSQL, connection);
        }

        /// <summary>
        /// 权限管理：根据数据库名获得数据库之中的表集合
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <returns></returns>
        public static DataSet GetTablesByDataBase(MySqlConnection connection, string DataBaseName)
        {
            // String.Replace puts the name, exactly as given, in place of every occurrence of the
            // MySQLSR.DataBaseName token. GetDesignTableDataSet and GetValueInDataBase read this
            // result as TablesInfo rows.
            return ExecuteSQL(MySQLSR.GetTablesSQL.Replace(MySQLSR.DataBaseName, DataBaseName), connection);
        }

        /// <summary>
        /// 权限管理：根据数据库名获得数据库之中的视图集合
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <returns></returns>
        public static DataSet GetViewsByDataBase(MySqlConnection connection, string DataBaseName)
        {
            // Same token substitution as GetTablesByDataBase, applied to the views template.
            return ExecuteSQL(MySQLSR.GetViewsSQL.Replace(MySQLSR.DataBaseName, DataBaseName), connection);
        }

        /// <summary>
        /// 权限管理：根据数据库名获得数据库之中的存储过程
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <returns></returns>
        public static DataSet GetProcedureByDataBase(MySqlConnection connection, string DataBaseName)
        {
            // Same token substitution, applied to the procedures template.
            return ExecuteSQL(MySQLSR.GetProcedureSQL.Replace(MySQLSR.DataBaseName, DataBaseName), connection);
        }

        /// <summary>
        /// 权限管理：根据数据库名获得数据库之中的函数
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <returns></returns>
        public static DataSet GetFunctionByDataBase(MySqlConnection connection, string DataBaseName)
        {
            // Same token substitution, applied to the functions template.
            return ExecuteSQL(MySQLSR.GetFunctionSQL.Replace(MySQLSR.DataBaseName, DataBaseName), connection);
        }

        /// <summary>
        /// 权限管理：根据数据库名获得数据库之中的事件
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <returns></returns>
        public static DataSet GetEventByDataBase(MySqlConnection connection, string DataBaseName)
        {
            // Same token substitution, applied to the events template.
            return ExecuteSQL(MySQLSR.GetEventSQL.Replace(MySQLSR.DataBaseName, DataBaseName), connection);
        }

        /// <summary>
        /// 权限管理：获得所有的可使用的存储引擎的类型
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetEngines(MySqlConnection connection)
        {
            // Fixed template with no tokens.
            return ExecuteSQL(MySQLSR.GetEngineSQL, connection);
        }

        /// <summary>
        /// 权限管理：获得所有编码集信息
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static DataSet GetCharSet(MySqlConnection connection)
        {
            // Fixed template with no tokens.
            return ExecuteSQL(MySQLSR.GetCharSetSQL, connection);
        }

        /// <summary>
        /// 权限管理：获得所有插槽信息
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>

        public static DataSet GetPlugins(MySqlConnection connection)
        {
            // Fixed template with no tokens.
            return ExecuteSQL(MySQLSR.GetPluginSQL, connection);
        }
        /// <summary>
        /// 权限管理：查看存储过程指令
        /// </summary>
        /// <param name="DataBaseName"></param>
        /// <param name="ProcedureName"></param>
        /// <returns></returns>
        public static DataSet GetProcedureSQL(MySqlConnection connection, string DataBaseName, string ProcedureName)
        {
            // The replacements run one after another, database first. A database name that itself
            // contains the procedure-name token text would therefore be rewritten by the second
            // Replace as well.
            return ExecuteSQL(MySQLSR.ShowProcedureSQL.Replace(MySQLSR.DataBaseName, DataBaseName).Replace(MySQLSR.ProcedureName, ProcedureName), connection);
        }

        /// <summary>
        /// 权限管理：查看函数指令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <param name="FunctionName"></param>
        /// <returns></returns>
        public static DataSet GetFunctionSQL(MySqlConnection connection, string DataBaseName, string FunctionName)
        {
            // Same two-step substitution as GetProcedureSQL, using the function-name token.
            return ExecuteSQL(MySQLSR.ShowFunctionSQL.Replace(MySQLSR.DataBaseName, DataBaseName).Replace(MySQLSR.FunctionName, FunctionName), connection);
        }

        /// <summary>
        /// 权限管理：查看事件指令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <param name="EventName"></param>
        /// <returns></returns>
        public static DataSet GetEventSQL(MySqlConnection connection, string DataBaseName, string EventName)
        {
            // Same two-step substitution, using the event-name token.
            return ExecuteSQL(MySQLSR.ShowEventSQL.Replace(MySQLSR.DataBaseName, DataBaseName).Replace(MySQLSR.EventName, EventName), connection);
        }

        /// <summary>
        /// 权限管理：查看触发器指令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBaseName"></param>
        /// <param name="TriggerName"></param>
        /// <returns></returns>
        public static DataSet GetTriggerSQL(MySqlConnection connection, string DataBaseName, string TriggerName)
        {
            // Same two-step substitution, using the trigger-name token.
            return ExecuteSQL(MySQLSR.ShowTriggerSQL.Replace(MySQLSR.DataBaseName, DataBaseName).Replace(MySQLSR.TriggerName, TriggerName), connection);
        }

        /// <summary>
        /// 表设计：创建表头
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCreateTableDataSet()
        {
            // Returns a DataSet holding one empty table with eight columns. Their names are the
            // keys GetDesignTableDataSet fills, and the length and size columns are uint, so they
            // cannot hold negative values.
            var ds = new DataSet();
            var dt = new DataTable();
            var dc_FieldName = new DataColumn("FieldName", typeof(string));
            var dc_FieldType = new DataColumn("FieldType", typeof(string));
            var dc_FieldLength = new DataColumn("FieldLength", typeof(uint));
            var dc_FieldSize = new DataColumn("FieldSize", typeof(uint));
            var dc_FieldIsPrimary = new DataColumn("FieldIsPrimary", typeof(bool));
            var dc_FieldIsNull = new DataColumn("FieldIsNull", typeof(bool));
            var dc_FieldIsAuto = new DataColumn("FieldIsAuto", typeof(bool));
            var dc_FieldComment = new DataColumn("FieldComment", typeof(string));
            dt.Columns.Add(dc_FieldName);
            dt.Columns.Add(dc_FieldType);
            dt.Columns.Add(dc_FieldLength);
            dt.Columns.Add(dc_FieldSize);
            dt.Columns.Add(dc_FieldIsPrimary);
            dt.Columns.Add(dc_FieldIsNull);
            dt.Columns.Add(dc_FieldIsAuto);
            dt.Columns.Add(dc_FieldComment);
            ds.Tables.Add(dt);
            return ds;
        }




        /// <summary>
        /// 表设计：获得表的设计内容
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetDesignTableDataSet(MySqlConnection connection, string DataBase, string TableName)
        {
            var ds = new DataSet();
            // Copy makes a table that belongs to no DataSet. Without it, adding the table to ds
            // below would throw, because the template table already belongs to the DataSet that
            // GetCreateTableDataSet created.
            var dt = GetCreateTableDataSet().Tables[0].Copy();
            // The second column of this result's first row is read later as SQL text to extract
            // the charset. An empty result would therefore make that read throw.
            var table = ExecuteSQL(MySQLSR.GetCreateTableSQL.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection).Tables[0].Copy();
            var fields = new List<FieldsInfo>();
            // Only items that are FieldsInfo are kept, in the order the field query returns them;
            // each one becomes one design row.
            GetTableFieldDataSet(connection, DataBase, TableName).Tables[0].ConvertList<FieldsInfo>().ForEach(p => { if (p is FieldsInfo field) { fields.Add(field); } });
            TablesInfo? tablesInfo = null;
            // Scans every table in the database; if several rows match, the last one wins. If none
            // matches the name, tablesInfo stays null and reading ENGINE below throws
            // NullReferenceException.
            GetTablesByDataBase(connection, DataBase).Tables[0].ConvertList<TablesInfo>().ForEach(p => { if ((p as TablesInfo)!.TABLE_NAME == TableName) { tablesInfo = p as TablesInfo; } });

            foreach (var item in fields)
            {
                var dr = dt.NewRow();
                dr["FieldName"] = item.COLUMN_NAME;
                dr["FieldType"] = item.DATA_TYPE;
                // Length and size are both derived from the COLUMN_TYPE text by extension methods;
                // the raw DATA_TYPE is stored separately in FieldType.
                dr["FieldLength"] = item.COLUMN_TYPE.GetFieldLength();
                dr["FieldSize"] = item.COLUMN_TYPE.GetFieldSize();
                dr["FieldIsPrimary"] = item.COLUMN_KEY.GetPrimaryKey();
                dr["FieldIsNull"] = item.IS_NULLABLE.GetIsNullKey();
                dr["FieldIsAuto"] = item.EXTRA.GetAutoKey();
                dr["FieldComment"] = item.COLUMN_COMMENT;
                dt.Rows.Add(dr);
                // Marks the row as Unchanged, so a later GetChanges on this table reports only the
                // edits the user made after loading.
                dr.AcceptChanges();
            }

            // A second table with a single row holding the table-level settings: engine, charset,
            // collation and the ALTER prefix.
            var dt_Charset = new DataTable();
            var dc_EngineName = new DataColumn("EngineName", typeof(string));
            var dc_CharSetName = new DataColumn("CharSetName", typeof(string));
            var dc_CollateName = new DataColumn("CollateName", typeof(string));
            var dc_CreateSQL = new DataColumn("CreateSQL", typeof(string));
            dt_Charset.Columns.Add(dc_EngineName);
            dt_Charset.Columns.Add(dc_CharSetName);
            dt_Charset.Columns.Add(dc_CollateName);
            dt_Charset.Columns.Add(dc_CreateSQL);
            var row = dt_Charset.NewRow();
            row[dc_EngineName] = tablesInfo!.ENGINE;
            row[dc_CharSetName] = table.Rows[0][1].ToString().GetCharsetFromSQL();
            row[dc_CollateName] = tablesInfo.TABLE_COLLATION;
            // CreateSQL holds the modify prefix with the database and table tokens replaced, ready
            // for column clauses to be appended.
            row[dc_CreateSQL] = MySQLSR.GetModifySQLPrefix.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName);
            dt_Charset.Rows.Add(row);
            row.AcceptChanges();
            // The order of tables is part of the result: index 0 holds the field rows and index 1
            // holds the table settings.
            ds.Tables.Add(dt);
            ds.Tables.Add(dt_Charset);
            return ds;
        }
        /// <summary>
        /// 表设计：字段内容
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetTableFieldDataSet(MySqlConnection connection, string DataBase, string TableName)
        {
            // GetDesignTableDataSet and GetValueInTable both read this result as FieldsInfo rows.
            return ExecuteSQL(MySQLSR.GetFieldSQL.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection);
        }

        /// <summary>
        /// 表设计：表的内容
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetTableContent(MySqlConnection connection, string DataBase, string TableName)
        {
            // This template is also used by CommitTableContent and GetTableData to reload or read
            // a table's rows.
            return ExecuteSQL(MySQLSR.GetTableContent.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection);
        }

        /// <summary>
        /// 数据填写：提交数据修改
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <param name="oldDataSet"></param>
        /// <returns></returns>
        public static DataSet CommitTableContent(MySqlConnection connection, string DataBase, string TableName, DataSet oldDataSet)
        {
            // Expects oldDataSet to hold the edited rows in Tables[0], the modification data in
            // Tables[1] and the deleted rows in Tables[2]. Nothing here opens the connection, so
            // it must already be open before ExecuteNonQuery runs.
            try
            {
                // GetChanges returns null when no row is in that state, which is why each command
                // below is guarded. Modified rows are detected in Tables[0], but the UPDATE text
                // is built from Tables[1].
                var addedDT = oldDataSet.Tables[0].GetChanges(DataRowState.Added);
                var modifyDT = oldDataSet.Tables[0].GetChanges(DataRowState.Modified);
                if (addedDT != null)
                    _ = new MySqlCommand(MySQLDDLBuilder.GetAddRowsSQL(DataBase, TableName, addedDT), connection).ExecuteNonQuery();
                if (modifyDT != null)
                    _ = new MySqlCommand(MySQLDDLBuilder.GetModifyRowSQL(DataBase, TableName, oldDataSet.Tables[1]), connection).ExecuteNonQuery();
                if (oldDataSet.Tables[2].Rows.Count > 0)
                    _ = new MySqlCommand(MySQLDDLBuilder.GetDeleteRowSQL(DataBase, TableName, oldDataSet.Tables[2]), connection).ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                // Only a MySqlException is rewrapped; its message holds the error number followed
                // by a comma and the BatchCommand value, but not the server's message text. Any
                // other exception propagates unchanged.
                throw new InvalidOperationException($"{ex.Number},{ex.BatchCommand}");
            }
            // Reloads the table after the commit so the caller gets the rows as the server now
            // holds them. This bypasses ExecuteSQL, so there is no Guid fallback and no rewrapping
            // of errors.
            var adapter = new MySqlDataAdapter(MySQLSR.GetTableContent.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection);
            var ds = new DataSet();
            adapter.Fill(ds);
            return ds;
        }
        /// <summary>
        /// 表设计：表主键
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetPrimaryContent(MySqlConnection connection, string DataBase, string TableName)
        {
            // Uses the GetPrimaryKeySQL template; GetTablePrimary below uses a different one,
            // GetTablePrimarySQL.
            return ExecuteSQL(MySQLSR.GetPrimaryKeySQL.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection);
        }

        /// <summary>
        /// 表设计：表外键
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetForgenContent(MySqlConnection connection, string DataBase, string TableName)
        {
            // Same database and table substitution, applied to the foreign-key template.
            return ExecuteSQL(MySQLSR.GetForgenKeySQL.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection);
        }

        /// <summary>
        /// 表设计：表触发器
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetTriggerContent(MySqlConnection connection, string DataBase, string TableName)
        {
            // Same database and table substitution, applied to the trigger template.
            return ExecuteSQL(MySQLSR.GetTriggerSQL.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection);
        }
        /// <summary>
        /// 表设计：表主键
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetTablePrimary(MySqlConnection connection, string DataBase, string TableName)
        {
            // Same substitution as GetPrimaryContent, applied to the GetTablePrimarySQL template.
            return ExecuteSQL(MySQLSR.GetTablePrimarySQL.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, TableName), connection);
        }
        /// <summary>
        /// 数据库搜索：全盘搜索 适用于MySQL
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="Content"></param>
        /// <param name="Validition"></param>
        /// <returns></returns>
        public static DataSet GetValueInServer(MySqlConnection connection, string Content, string Validition)
        {
            // Collects the matches from every searched database into one list and converts it to a
            // single DataSet at the end.
            List<FoundInfo> founds = new();

            List<DataBaseInfo> dataBases = new();
            GetDataBase(connection).Tables[0].ConvertList<DataBaseInfo>().ForEach(p => { if (p is DataBaseInfo dataBase) { dataBases.Add(dataBase); } });

            if (dataBases != null && dataBases.Count > 0)
            {
                foreach (var dataBase in dataBases)
                {
                    // A database is skipped when its upper-cased name is one of the names in the
                    // comma-separated system-database list.
                    if (!MySQLSR.MySQLSystemDataBase.ToUpper().Split(',').Contains(dataBase.Database.ToUpper()))
                    {
                        // Each database's results go through a DataSet and then back to FoundInfo
                        // items before being added to the combined list.
                        GetValueInDataBase(connection, Content, Validition, dataBase.Database).Tables[0]
                            .ConvertList<FoundInfo>().ForEach(p => { if (p is FoundInfo info) { founds.Add(info); } });
                    }
                }
            }
            return founds.ConvertDataSet();
        }

        /// <summary>
        /// 数据库搜索：查找指定的数据库 适用于MySQL
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="Content"></param>
        /// <param name="Validition"></param>
        /// <param name="DataBase"></param>
        /// <returns></returns>
        public static DataSet GetValueInDataBase(MySqlConnection connection, string Content, string Validition, string DataBase)
        {
            // Runs one search per table in the database and gathers all the matches into a single
            // DataSet.
            List<FoundInfo> AllFounds = new();
            var tables = new List<TablesInfo>();
            GetTablesByDataBase(connection, DataBase).Tables[0].ConvertList<TablesInfo>().ForEach(p => { if (p is TablesInfo table) { tables.Add(table); } });
            if (tables != null && tables.Count > 0)
            {
                for (var i = 0; i < tables.Count; i++)
                {
                    var table = tables[i];
                    // GetValueInTable takes the table name before the database name, the reverse
                    // of the other methods here.
                    GetValueInTable(connection, Content, Validition, table.TABLE_NAME, table.TABLE_SCHEMA).ForEach(AllFounds.Add);
                }
            }
            return AllFounds.ConvertDataSet();
        }
        /// <summary>
        /// Builds and runs one query for the table covering all of its string-typed columns. A
        /// table with no such column sends no query and returns an empty list.
        /// </summary>
        public static List<FoundInfo> GetValueInTable(MySqlConnection connection, string Content, string Validition, string TableName, string DataBase)
        {
            List<FoundInfo> founds = new();
            //获得表的字段集合信息
            var fields = new List<FieldsInfo>();
            GetTableFieldDataSet(connection, DataBase, TableName).Tables[0].ConvertList<FieldsInfo>().ForEach(p => { if (p is FieldsInfo field) { fields.Add(field); } });
            //构建筛选字段内容
            string columnQueries = "";
            foreach (var field in fields)
            {
                // DataStringTypes is a space-separated list, and DATA_TYPE is lowercased before an
                // exact match. If the list held "varchar", a column reported as VARCHAR would be
                // searched.
                if (MySQLSR.DataStringTypes.Split(' ').Any(s => s == field.DATA_TYPE.ToLower()))
                {
                    // Each fragment has its field, table and database tokens replaced. The
                    // fragments are concatenated, so each one is expected to end with a separator.
                    columnQueries += MySQLSR.FindContext_Content.Replace(MySQLSR.FieldName, field.COLUMN_NAME).Replace(MySQLSR.TableName, TableName).Replace(MySQLSR.DataBaseName, DataBase);
                }
            }
            if (!string.IsNullOrEmpty(columnQueries))
            {
                // Cuts off the separator left after the last fragment by dropping as many
                // characters as FindFieldContent_Suffix has. With a 120-character string and a
                // 7-character suffix, the range 0..113 keeps characters 0 through 112.
                var removeLength = columnQueries.Length - MySQLSR.FindFieldContent_Suffix.Length;
                columnQueries = columnQueries[0..removeLength];
                // Validition is substituted into the suffix exactly as given, while Content is
                // escaped before it is inserted below.
                var CommandText = MySQLSR.FindContext_Prefix.Replace(MySQLSR.DataBaseName, DataBase) + columnQueries + MySQLSR.FindContext_Suffix_EX.Replace(MySQLSR.ValiditionName, Validition);
                //搜索非全部时进行检索
                if (!string.IsNullOrEmpty(Content))
                {
                    // MySqlHelper.EscapeString escapes quote and backslash characters, so the
                    // search text cannot end the quoted literal in the template. When Content is
                    // null or empty, no filter is added and every row is returned.
                    var contentFilter = MySQLSR.FindContext_By_Content.Replace(MySQLSR.ContentName, MySqlHelper.EscapeString(Content));
                    CommandText = CommandText + contentFilter;
                }
                // RunCommand goes through ExecuteSQL, so a failed search throws a plain Exception
                // rather than returning an empty list.
                RunCommand(CommandText, connection).Tables[0].ConvertList<FoundInfo>().ForEach(p => { if (p is FoundInfo info) { founds.Add(info); } });
            }
            return founds;
        }

        /// <summary>
        /// 获得指定数据库中的指定表的数据并转换为DataSet对象
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="DataBase"></param>
        /// <param name="tableList">表名集合</param>
        /// <returns></returns>
        public static DataSet GetTableData(MySqlConnection connection, string DataBase, List<string> tableList)
        {
            // Returns one DataTable per requested name, each named after its table. Duplicate
            // names in tableList make result.Tables.Add throw DuplicateNameException.
            DataSet result = new();
            if (connection != null && connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            tableList.ForEach(p =>
            {
                // Each table is read with its own reader. Reading needs an open connection, which
                // is why it is opened above whenever it is Closed.
                var reader = new MySqlCommand(MySQLSR.GetTableContent.Replace(MySQLSR.DataBaseName, DataBase).Replace(MySQLSR.TableName, p), connection).ExecuteReader();
                // The schema is read once; it gives the columns and their count.
                var schema = reader.GetColumnSchema().ToList();
                var table = new DataTable();
                table.TableName = p;
                // A DataColumn created without a type defaults to string, so the column types here
                // do not follow the database types.
                schema.ForEach(m => { var dataColumn = new DataColumn(); dataColumn.ColumnName = m.ColumnName; table.Columns.Add(dataColumn); });
                while (reader.Read())
                {
                    var dr = table.NewRow();
                    for (var i = 0; i < schema.Count; i++)
                    {
                        dr[i] = reader.GetValue(i);
                    }
                    table.Rows.Add(dr);
                }
                // The reader must be closed before the next table's ExecuteReader, because a MySQL
                // connection allows only one open reader at a time.
                reader.Close();
                // Marks all loaded rows as Unchanged, so later change tracking reports only the
                // user's edits.
                table.AcceptChanges();
                result.Tables.Add(table);
            });

            return result;
        }
        #endregion

        #region Event

        private static void Script_StatementExecuted(object sender, MySqlScriptEventArgs args)
        {
            // Forwards to whatever callback ExecuteSQLFile stored last; when none is stored,
            // nothing happens.
            StatementExecuted?.Invoke(sender, args);
        }

        private static void Script_Error(object sender, MySqlScriptErrorEventArgs args)
        {
            // The args passed on are the library's error arguments, so whatever the callback sets
            // on them is what the script sees after this handler returns.
            ErrorCallBack?.Invoke(sender, args);
        }

        private static void Script_ScriptCompleted(object? sender, EventArgs e)
        {
            // The null-forgiving operator only satisfies the Action signature; a null sender is
            // still passed through as it is.
            Completed?.Invoke(sender!, e);
        }
        #endregion
    }
}
