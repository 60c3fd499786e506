using System.Collections.Generic;
using System.Diagnostics;
using MySql.Data.MySqlClient;

namespace PELLANIA.Client.MySQL
{
    /// <summary>
    /// Backups run mysqldump, found on PATH, with the builder's server, port, user and password.
    /// The dump holds no CREATE DATABASE or USE, so it restores into any database.
    /// </summary>
    internal static class MySQLIOHandler
    {
        /// <summary>
        /// 备份：数据库的结构、数据、存储过程、函数、事件和触发器
        /// </summary>
        public static bool BackupsDataBase(MySqlConnectionStringBuilder builder, string DataBase, string filePath, out string message)
        {
            return Dump(builder, filePath, out message, "--routines", "--events", "--triggers", DataBase);
        }

        /// <summary>
        /// 备份：数据库的结构
        /// </summary>
        public static bool BackupsDataBaseNoData(MySqlConnectionStringBuilder builder, string DataBase, string filePath, out string message)
        {
            return Dump(builder, filePath, out message, "--no-data", DataBase);
        }

        /// <summary>
        /// 备份：数据库的存储过程和函数
        /// </summary>
        public static bool BackupsDataBaseRoutines(MySqlConnectionStringBuilder builder, string DataBase, string filePath, out string message)
        {
            return Dump(builder, filePath, out message, "--routines", "--skip-events", "--skip-triggers", "--no-create-info", "--no-data", DataBase);
        }

        /// <summary>
        /// 备份：数据库的事件
        /// </summary>
        public static bool BackupsDataBaseEvents(MySqlConnectionStringBuilder builder, string DataBase, string filePath, out string message)
        {
            return Dump(builder, filePath, out message, "--events", "--skip-routines", "--skip-triggers", "--no-create-info", "--no-data", DataBase);
        }

        /// <summary>
        /// 备份：表的结构和数据
        /// </summary>
        public static bool BackupsTable(MySqlConnectionStringBuilder builder, string DataBase, string TableName, string filePath, out string message)
        {
            return Dump(builder, filePath, out message, DataBase, TableName);
        }

        /// <summary>
        /// 备份：表的结构
        /// </summary>
        public static bool BackupsTableNoData(MySqlConnectionStringBuilder builder, string DataBase, string TableName, string filePath, out string message)
        {
            return Dump(builder, filePath, out message, "--no-data", DataBase, TableName);
        }

        /// <summary>
        /// True when mysqldump ends with 0; message is then a short success text, else its error output.
        /// </summary>
        private static bool Dump(MySqlConnectionStringBuilder builder, string filePath, out string message, params string[] arguments)
        {
            var info = new ProcessStartInfo("mysqldump") { RedirectStandardError = true, UseShellExecute = false };
            var options = new List<string> { $"--host={builder.Server}", $"--port={builder.Port}", $"--user={builder.UserID}", $"--password={builder.Password}", $"--result-file={filePath}" };
            options.AddRange(arguments);
            options.ForEach(info.ArgumentList.Add);
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                message = process.ExitCode == 0 ? $"Backup written to {filePath}" : error.Trim();
                return process.ExitCode == 0;
            }
        }
    }
}
