/*
 * Adapts a MySQL server to the IVDMClient contract by keeping one connection and one
 * connection-string builder and passing them to static handler classes. TestConnect must run
 * first: through Convert it builds the builder from the connect info, then opens the shared
 * connection that most other methods reuse. ExecuteSQL and ExecuteSQLFile instead set the
 * builder's Database and open a new connection from it. That database choice stays in the builder
 * for later calls that read it. Methods with an out message catch exceptions and report them as
 * text with a false result, while the plain getters let exceptions reach the caller.
 */
using System;
using PELLANIA.Common.Base.Attributes;
using MySql.Data.MySqlClient;
using PELLANIA.Common.Base.Interfaces;
using PELLANIA.Common.Base.Enums;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;

namespace PELLANIA.Client.MySQL
{
    /// <summary>
    /// Tags the class with the MySQL client type.
    /// </summary>
    [ClientTypeAttribute(Type = PELLANIAClientType.MySQL)]
    public class MySQLClient : IVDMClient
    {
        /// <summary>
        /// Only ColumnKey is set here; connection and builder stay null until TestConnect, so
        /// earlier calls hand null to the handlers.
        /// </summary>
        public MySQLClient() { ColumnKey = new MySQLColumnKey(); }

        #region property

        public IDataBaseColumnKey ColumnKey { get; private set; }

        /// <summary>
        /// Shared by most methods. Each TestConnect replaces it, first closing the previous
        /// connection if it is open.
        /// </summary>
        private MySqlConnection connection { get; set; }

        /// <summary>
        /// Created anew by Convert on each TestConnect. Backups and GetLinkProperty read it, and
        /// ExecuteSQL and ExecuteSQLFile overwrite its Database.
        /// </summary>
        private MySqlConnectionStringBuilder builder { get; set; }

        #endregion property

        /// <summary>
        /// Runs sql on the shared connection. flag stays false on any exception, and a MySQL error
        /// is reported as "&lt;error number&gt;-&lt;text&gt;".
        /// </summary>
        public bool RunCommand(string sql, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                flag = MySQLHandler.ExecuteCommandBySQL(connection, sql);
            }
            catch (MySqlException ex)
            {
                message = $"{ex.Number}-{ex.Message}";
            }
            catch (Exception ex2)
            {
                message = ex2.Message;
            }
            return flag;
        }


        public bool ExecuteSQL(string sql, string DataBase, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                // This Database change persists in the shared builder, so later calls that read
                // the builder see this database rather than the one given to TestConnect.
                builder.Database = DataBase;
                // Uses a connection built from the builder, not the shared one, so the shared
                // connection is left as it was.
                flag = MySQLHandler.ExecuteSQL(new MySqlConnection(builder.ConnectionString), sql);
            }
            catch (MySqlException ex)
            {
                message = $"{ex.Number}-{ex.Message}";
            }
            catch (Exception ex2)
            {
                message = ex2.Message;
            }
            return flag;
        }

        public bool ExecuteSQLFile(string sql, string DataBase, Action<Object, EventArgs> ErrorCallBack, Action<Object, EventArgs> StatementExecuted, Action<Object, EventArgs> Completed, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                builder.Database = DataBase;
                // The three callbacks are handed through unchanged to the handler together with
                // the new connection.
                flag = MySQLHandler.ExecuteSQLFile(new MySqlConnection(builder.ConnectionString), sql, ErrorCallBack, StatementExecuted, Completed);
            }
            catch (MySqlException ex)
            {
                message = $"{ex.Number}-{ex.Message}";
            }
            catch (Exception ex2)
            {
                message = ex2.Message;
            }
            return flag;
        }

        public bool BackupsDataBase(string DataBase, string filePath, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                // The handler sets message itself. If it throws, that text is replaced by the
                // exception message and flag stays false.
                flag = MySQLIOHandler.BackupsDataBase(builder, DataBase, filePath, out message);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return flag;
        }

        /// <summary>
        /// Same pattern as BackupsDataBase, and so are the other backup methods below; only the
        /// handler call differs.
        /// </summary>
        public bool BackupsDataBaseNoData(string DataBase, string filePath, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                flag = MySQLIOHandler.BackupsDataBaseNoData(builder, DataBase, filePath, out message);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return flag;
        }

        public bool BackupsDataBaseRoutines(string DataBase, string filePath, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                flag = MySQLIOHandler.BackupsDataBaseRoutines(builder, DataBase, filePath, out message);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return flag;
        }

        public bool BackupsDataBaseEvents(string DataBase, string filePath, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                flag = MySQLIOHandler.BackupsDataBaseEvents(builder, DataBase, filePath, out message);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return flag;
        }
        public bool BackupsTable(string DataBase, string TableName, string filePath, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                flag = MySQLIOHandler.BackupsTable(builder, DataBase, TableName, filePath, out message);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return flag;
        }

        public bool BackupsTableNoData(string DataBase, string TableName, string filePath, out string message)
        {
            bool flag = false;
            message = "";
            try
            {
                flag = MySQLIOHandler.BackupsTableNoData(builder, DataBase, TableName, filePath, out message);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return flag;
        }

        public string BuildCreateTableSQL(DataTable fields, string TableName, string DataBase, string CharSet, string Collate, string Engine)
        {
            // Needs no connection: the statement is built purely as text from the field table, and
            // no server is queried.
            return MySQLDDLBuilder.BuildCreateTableDDL(fields, TableName, DataBase, CharSet, Collate, Engine);
        }
        
        public DataSet GetCharSets()
        {
            return MySQLHandler.GetCharSet(connection);
        }

        public DataSet GetCreateTableDataSet()
        {
            // Takes no connection, unlike the other getters.
            return MySQLHandler.GetCreateTableDataSet();
        }

        public INodeProperty GetDataBaseProperty(string DataBase)
        {
            return MySQLPropertyHandler.GetDataBaseInfo(connection, DataBase);
        }

        public DataSet GetDataBases()
        {
            return MySQLHandler.GetDataBase(connection);
        }

        public DataSet GetEngines()
        {
            return MySQLHandler.GetEngines(connection);
        }

        public DataSet GetEventByDataBase(string DataBaseName)
        {
            return MySQLHandler.GetEventByDataBase(connection, DataBaseName);
        }

        public DataSet GetFunctionByDataBase(string DataBaseName)
        {
            return MySQLHandler.GetFunctionByDataBase(connection, DataBaseName);
        }

        public INodeProperty GetLinkProperty()
        {
            // Reads the builder as well as the connection, so its result reflects any Database set
            // by ExecuteSQL or ExecuteSQLFile.
            return MySQLPropertyHandler.GetLinkInfo(connection, builder);
        }

        public DataSet GetPlugins()
        {
            return MySQLHandler.GetPlugins(connection);
        }

        public DataSet GetProcedureByDataBase(string DataBaseName)
        {
            return MySQLHandler.GetProcedureByDataBase(connection, DataBaseName);
        }

        public DataSet GetTablesByDataBase(string DataBaseName)
        {
            return MySQLHandler.GetTablesByDataBase(connection, DataBaseName);
        }

        public DataSet GetViewsByDataBase(string DataBaseName)
        {
            return MySQLHandler.GetViewsByDataBase(connection, DataBaseName);
        }
        public DataSet GetTableFieldInfo(string DataBaseName, string TableName)
        {
            return MySQLHandler.GetTableFieldDataSet(connection, DataBaseName, TableName);
        }

        public DataSet GetTableTriggerInfo(string DataBaseName, string TableName)
        {
            return MySQLHandler.GetTriggerContent(connection, DataBaseName, TableName);
        }

        public bool TestConnect(IConnectInfo connectInfo, out DbConnection conn, out string message)
        {
            conn = null;
            message = "";

            // Convert also replaces the builder property; this local name shadows it but refers to
            // the same object.
            MySqlConnectionStringBuilder builder = Convert(connectInfo);

            // Closes the old connection before replacing it, so reconnecting does not leave the
            // previous one open.
            if (connection != null && connection.State == ConnectionState.Open)
            {
                connection.Close();
            }
            // The field takes the new connection even if opening it fails below, so later calls
            // would use that unopened connection.
            connection = new MySqlConnection(builder.ConnectionString);
            try
            {
                // A freshly created connection is Closed, so this branch opens it.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                conn = connection;
            }
            catch (MySqlException ex)
            {
                message = $"{ex.Number}-{ex.Message}";
                conn = null;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                conn = null;
            }
            // True only when Open succeeded; conn is then the same object as the shared field.
            return conn != null;
        }

        private MySqlConnectionStringBuilder Convert(IConnectInfo connectInfo)
        {
            // A new builder on every call drops any Database that ExecuteSQL or ExecuteSQLFile set
            // earlier.
            builder = new MySqlConnectionStringBuilder();
            builder.Server = connectInfo.Server;
            builder.Port = connectInfo.Port;
            builder.UserID = connectInfo.UserID;
            builder.Password = connectInfo.Password;
            builder.Database = connectInfo.DataBase;
            return builder;
        }

        public DataSet GetDesignTableDataSet(string DataBase, string TableName)
        {
            return MySQLHandler.GetDesignTableDataSet(connection, DataBase, TableName);
        }

        public DataSet GetTableContent(string DataBase, string TableName)
        {
            return MySQLHandler.GetTableContent(connection, DataBase, TableName);
        }

        public DataSet CommitTableContent(string DataBase, string TableName, DataSet oldDataSet)
        {
            return MySQLHandler.CommitTableContent(connection, DataBase, TableName, oldDataSet);
        }

        public bool RunCommand(string sql, out string message, out DataSet result)
        {
            message = "";
            result = null;
            try
            {
                // The handler's bool is returned directly and it fills result through the out
                // parameter.
                return MySQLHandler.ExecuteCommandBySQL(connection, sql, out result);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            // Reached only after an exception. It returns true only if the handler had already
            // written result before throwing.
            return result != null;
        }

        public INodeProperty GetTableProperty(string DataBase, string TableName)
        {
            return MySQLPropertyHandler.GetTableInfo(connection, DataBase, TableName);
        }

        public DataSet RunCommand(string sql)
        {
            return MySQLHandler.RunCommand(sql, connection);
        }

        public DataSet GetValueInServer(string Content, string Validition)
        {
            return MySQLHandler.GetValueInServer(connection, Content, Validition);
        }

        public DataSet GetValueInDataBase(string Content, string Validition, string DataBase)
        {
            return MySQLHandler.GetValueInDataBase(connection, Content, Validition, DataBase);
        }

        public DataSet GetTableData(string DataBase, List<string> tableList)
        {
            return MySQLHandler.GetTableData(connection, DataBase, tableList);
        }

        public DataSet GetProcedureSQL(string DataBase, string ProcedureName)
        {
            return MySQLHandler.GetProcedureSQL(connection, DataBase, ProcedureName);
        }

        public DataSet GetFunctionSQL(string DataBase, string FunctionName)
        {
            return MySQLHandler.GetFunctionSQL(connection, DataBase, FunctionName);
        }

        public DataSet GetEventSQL(string DataBase, string EventName)
        {
            return MySQLHandler.GetEventSQL(connection, DataBase, EventName);
        }

        public DataSet GetTriggerSQL(string DataBase, string TriggerName)
        {
            return MySQLHandler.GetTriggerSQL(connection, DataBase, TriggerName);
        }
    }

    /// <summary>
    /// Names the result-set columns that callers read for each kind of object. The values match
    /// MySQL's information_schema column names, while Engine and Name match the SHOW ENGINES and
    /// SHOW PLUGINS output.
    /// </summary>
    internal class MySQLColumnKey : IDataBaseColumnKey
    {
        public string DataBaseNameColumnName => "SCHEMA_NAME";

        public string TableNameColumnName => "TABLE_NAME";

        public string ProcedureAndFunctionName => "ROUTINE_NAME";

        public string EventName => "EVENT_NAME";


        public string EngineName => "Engine";

        public string CharSetName => "CHARACTER_SET_NAME";

        public string PluginName => "Name";

        public string FieldName => "COLUMN_NAME";

        public string FieldType => "COLUMN_TYPE";

        public string TriggerName => "TRIGGER_NAME";
    }
}
