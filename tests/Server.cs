/*
 * Supplies the server connection the tests use. ConnectInfo takes host, port, user and password
 * from MYSQL_* environment variables, with local defaults. Open initializes a core, gets a client
 * for that info, checks the connection, then drops and recreates a t_ database and runs an
 * optional setup script in it. Parallel test runs are turned off so that tests take turns on the
 * shared server.
 */
using System;
using System.Data;
using System.Linq;
using PELLANIA.Common.Base.Enums;
using PELLANIA.Common.Base.Interfaces;
using PELLANIA.Common.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>
    /// The caller's own IConnectInfo, pointed at the server of start-mariadb.sh by MYSQL_* settings.
    /// </summary>
    internal sealed class ConnectInfo : IConnectInfo
    {
        public PELLANIAClientType ClientType { get; set; }
        public IVDMClient Handler { get; set; }
        public string ConnectorID { get; set; }
        public string Server { get; set; } = Environment.GetEnvironmentVariable("MYSQL_HOST") ?? "127.0.0.1";
        /// <summary>
        /// uint.Parse throws when MYSQL_PORT is set to something that is not a number.
        /// </summary>
        public uint Port { get; set; } = uint.Parse(Environment.GetEnvironmentVariable("MYSQL_PORT") ?? "3407");
        public string UserID { get; set; } = Environment.GetEnvironmentVariable("MYSQL_USER") ?? "backend";
        public string Password { get; set; } = Environment.GetEnvironmentVariable("MYSQL_PASSWORD") ?? "backend";
        /// <summary>
        /// Left empty; the tests name their database inside each statement or pass it to
        /// ExecuteSQL.
        /// </summary>
        public string DataBase { get; set; } = "";
        public string ClientName { get; set; }
    }

    internal static class Server
    {
        /// <summary>
        /// Connects a client as the caller does and gives it a new database t_name, made by script.
        /// </summary>
        public static IVDMClient Open(string name, out string database, string script = null)
        {
            var core = new PELLANIACore();
            core.Initialize();
            var info = new ConnectInfo { ConnectorID = name, ClientName = name };
            var client = core.GetClient(info);
            // Fails at once with the server's message if the connection does not work.
            Assert.True(client.TestConnect(info, out _, out var message), message);
            database = "t_" + name;
            // Dropping the database first means a rerun starts from an empty database; the
            // backquotes keep the name quoted.
            Assert.True(client.RunCommand($"DROP DATABASE IF EXISTS `{database}`; CREATE DATABASE `{database}` CHARACTER SET utf8mb4", out message), message);
            if (script != null)
                Assert.True(client.ExecuteSQL(script, database, out message), message);
            return client;
        }

        public static string[] Column(this DataSet ds, string column)
        {
            // Reads only the first table; a NULL cell comes back as an empty string, because
            // DBNull.ToString returns one.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }
    }
}
