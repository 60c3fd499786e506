/*
 * Contract for a database client, reachable from IConnectInfo.Handler: test a connection, list
 * databases and their objects, read and commit table content, run SQL, build CREATE TABLE text,
 * search values, back up to files and fetch object definitions. ColumnKey exposes the name set
 * this client supplies. Reads mostly return a DataSet, while operations that can fail report
 * through a bool result with an out message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace PELLANIA.Common.Base.Interfaces
{
    public interface IVDMClient
    {
        /// <summary>
        /// Reports success as a bool, with the opened DbConnection and a message through out
        /// parameters; any implementation must assign both out values before returning, whatever
        /// the result.
        /// </summary>
        public bool TestConnect(IConnectInfo connectInfo,out DbConnection conn, out string message);
        public IDataBaseColumnKey ColumnKey { get; }
        public DataSet GetDataBases();
        public DataSet GetTablesByDataBase(string DataBaseName);
        public DataSet GetViewsByDataBase(string DataBaseName);
        public DataSet GetProcedureByDataBase(string DataBaseName);
        public DataSet GetFunctionByDataBase(string DataBaseName);
        public DataSet GetEventByDataBase(string DataBaseName);
        public DataSet GetEngines();
        public DataSet GetCharSets();
        public DataSet GetPlugins();
        public DataSet GetCreateTableDataSet();
        public DataSet GetDesignTableDataSet(string DataBase,string TableName);
        public DataSet GetTableContent(string DataBase, string TableName);
        public DataSet CommitTableContent(string DataBase, string TableName, DataSet oldDataSet);
        public DataSet GetTableFieldInfo(string DataBaseName,string TableName);
        public DataSet GetTableTriggerInfo(string DataBaseName, string TableName);
        /// <summary>
        /// The three RunCommand overloads differ only in reporting: a bare DataSet, a bool with
        /// message and DataSet, or a bool with message alone.
        /// </summary>
        public DataSet RunCommand(string sql);
        public bool RunCommand(string sql,out string message,out DataSet result);
        public bool RunCommand(string sql, out string message);
        public bool ExecuteSQL(string sql,string DataBase,out string message);
        /// <summary>
        /// Besides its bool and message, ExecuteSQLFile reports progress through three
        /// Action&lt;object, EventArgs&gt; callbacks, named for errors, each executed statement and
        /// completion.
        /// </summary>
        public bool ExecuteSQLFile(string sql, string DataBase, Action<object, EventArgs> ErrorCallBack, Action<object, EventArgs> StatementExecuted, Action<object, EventArgs> Completed, out string message);
        public INodeProperty GetLinkProperty();
        public INodeProperty GetDataBaseProperty(string DataBase);
        public INodeProperty GetTableProperty(string DataBase, string TableName);
        public string BuildCreateTableSQL(DataTable fields, string TableName, string DataBase, string CharSet, string Collate, string Engine);
        public DataSet GetValueInServer(string Content,string Validition);
        public DataSet GetValueInDataBase(string Content, string Validition, string DataBase);
        /// <summary>
        /// Each backup method takes a filePath and reports its outcome through the bool and
        /// message, split by database or table and by what is included.
        /// </summary>
        public bool BackupsDataBase(string DataBase, string filePath, out string message );
        public bool BackupsDataBaseNoData(string DataBase, string filePath, out string message);
        public bool BackupsDataBaseRoutines(string DataBase, string filePath, out string message);
        public bool BackupsDataBaseEvents(string DataBase, string filePath, out string message);
        public bool BackupsTable(string DataBase, string TableName, string filePath, out string message);
        public bool BackupsTableNoData(string DataBase, string TableName, string filePath, out string message);
        public DataSet GetTableData(string DataBase,List<string> tableList);
        public DataSet GetProcedureSQL(string DataBase, string ProcedureName);
        public DataSet GetFunctionSQL(string DataBase, string FunctionName);
        public DataSet GetEventSQL(string DataBase, string EventName);
        public DataSet GetTriggerSQL(string DataBase, string TriggerName);
    }
}
