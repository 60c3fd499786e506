using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using PELLANIA.Common.Base.Interfaces;
using PELLANIA.MySQL.Models;
using PELLANIA.MySQL.Models.Models;

namespace PELLANIA.Client.MySQL
{
    /// <summary>
    /// Fills the overview models of a link, a database and a table through MySQLHandler.
    /// </summary>
    internal static class MySQLPropertyHandler
    {
        /// <summary>
        /// 连接概览：服务器、状态、变量、账户和各数据库容量
        /// </summary>
        public static INodeProperty GetLinkInfo(MySqlConnection connection, MySqlConnectionStringBuilder builder)
        {
            var info = new MySQLLinkInfo();
            info.Properties["GlobalStatus"] = MySQLHandler.GetGlobalStatusBySQL(connection).Tables[0].ConvertList<StatusOrVariableInfo>();
            info.Properties["SessionStatus"] = MySQLHandler.GetPartialStatusBySQL(connection).Tables[0].ConvertList<StatusOrVariableInfo>();
            info.Properties["GlobalVariables"] = MySQLHandler.GetGlobalVariableBySQL(connection).Tables[0].ConvertList<StatusOrVariableInfo>();
            info.Properties["SessionVariables"] = MySQLHandler.GetPartialVariableBySQL(connection).Tables[0].ConvertList<StatusOrVariableInfo>();
            info.Properties["Users"] = MySQLHandler.GetUsersBySQL(connection).Tables[0].ConvertList<DataBaseUserInfo>();
            info.Properties["DataBaseSize"] = MySQLHandler.GetDataBaseInfo(connection).Tables[0].ConvertList<DataBaseSizeInfo>();
            info.NormalValues["Server"] = builder.Server;
            info.NormalValues["Port"] = builder.Port.ToString();
            info.NormalValues["User"] = builder.UserID;
            info.NormalValues["Version"] = connection.ServerVersion;
            return info;
        }

        /// <summary>
        /// 数据库概览：字符集、排序规则、容量，以及表、视图、存储过程、函数和事件
        /// </summary>
        public static INodeProperty GetDataBaseInfo(MySqlConnection connection, string DataBase)
        {
            var info = new DataBaseViewInfo();
            var dataBase = MySQLHandler.GetDataBase(connection).Tables[0].ConvertList<DataBaseInfo>().OfType<DataBaseInfo>().FirstOrDefault(p => p.Database == DataBase);
            var size = MySQLHandler.GetDataBaseInfo(connection).Tables[0].ConvertList<DataBaseSizeInfo>().OfType<DataBaseSizeInfo>().FirstOrDefault(p => p.DataBase == DataBase);
            info.NormalValues["DataBase"] = DataBase;
            info.NormalValues["CharSet"] = dataBase?.DEFAULT_CHARACTER_SET_NAME;
            info.NormalValues["Collation"] = dataBase?.DEFAULT_COLLATION_NAME;
            info.NormalValues["Size"] = size?.Size.ToString();
            info.Properties["Tables"] = MySQLHandler.GetTablesByDataBase(connection, DataBase).Tables[0].ConvertList<TablesInfo>();
            info.Properties["Views"] = MySQLHandler.GetViewsByDataBase(connection, DataBase).Tables[0].ConvertList<TablesInfo>();
            info.Properties["Procedures"] = MySQLHandler.GetProcedureByDataBase(connection, DataBase).Tables[0].ConvertList<ProcedureInfo>();
            info.Properties["Functions"] = MySQLHandler.GetFunctionByDataBase(connection, DataBase).Tables[0].ConvertList<FunctionInfo>();
            info.Properties["Events"] = MySQLHandler.GetEventByDataBase(connection, DataBase).Tables[0].ConvertList<EventInfo>();
            return info;
        }

        /// <summary>
        /// 表概览：表信息、主键、索引和外键
        /// </summary>
        public static INodeProperty GetTableInfo(MySqlConnection connection, string DataBase, string TableName)
        {
            var info = new TableViewInfo();
            var table = MySQLHandler.GetTablesByDataBase(connection, DataBase).Tables[0].ConvertList<TablesInfo>().OfType<TablesInfo>().FirstOrDefault(p => p.TABLE_NAME == TableName);
            info.NormalValues["Engine"] = table?.ENGINE;
            info.NormalValues["Rows"] = table?.TABLE_ROWS.ToString();
            info.NormalValues["DataLength"] = table?.DATA_LENGTH.ToString();
            info.NormalValues["AvgRowLength"] = table?.AVG_ROW_LENGTH.ToString();
            info.NormalValues["AutoIncrement"] = table?.AUTO_INCREMENT.ToString();
            info.NormalValues["CreateTime"] = table?.CREATE_TIME.ToString("yyyy-MM-dd HH:mm:ss");
            info.NormalValues["Collation"] = table?.TABLE_COLLATION;
            info.NormalValues["Comment"] = table?.TABLE_COMMENT;
            var primaries = MySQLHandler.GetTablePrimary(connection, DataBase, TableName).Tables[0].ConvertList<TablePrimaryKeyInfo>().OfType<TablePrimaryKeyInfo>();
            info.NormalValues["PrimaryKey"] = string.Join(",", primaries.Select(p => p.COLUMN_NAME));
            var indexes = MySQLHandler.GetPrimaryContent(connection, DataBase, TableName).Tables[0].ConvertList<IndexInfo>().OfType<IndexInfo>();
            info.NormalValues["Indexes"] = string.Join(",", indexes.GroupBy(p => p.INDEX_NAME).Select(g => $"{g.Key}({string.Join(",", g.Select(p => p.COLUMN_NAME))})"));
            var foreignKeys = MySQLHandler.GetForgenContent(connection, DataBase, TableName).Tables[0].Rows.Cast<DataRow>();
            info.NormalValues["ForeignKeys"] = string.Join(",", foreignKeys.Select(r => $"{r["CONSTRAINT_NAME"]}({r["COLUMN_NAME"]})->{r["REFERENCED_TABLE_NAME"]}({r["REFERENCED_COLUMN_NAME"]})"));
            return info;
        }
    }
}
