using System;
using System.Data;
using PELLANIA.Common.Base.Enums;
using PELLANIA.Common.Base.Interfaces;
using PELLANIA.Common.Core;

// The caller's part: its own IConnectInfo, the core, one client, then the server tree.
var info = new ConnectInfo
{
    ConnectorID = "example",
    ClientName = "example",
    Server = Environment.GetEnvironmentVariable("MYSQL_HOST") ?? "127.0.0.1",
    Port = uint.Parse(Environment.GetEnvironmentVariable("MYSQL_PORT") ?? "3407"),
    UserID = Environment.GetEnvironmentVariable("MYSQL_USER") ?? "backend",
    Password = Environment.GetEnvironmentVariable("MYSQL_PASSWORD") ?? "backend",
    DataBase = "",
};
// Initialize comes before GetClient; calling it again empties the clients handed out so far.
var core = new PELLANIACore();
core.Initialize();
var client = core.GetClient(info);
// On failure the message holds the server's error number, a dash and its text; the opened
// connection is discarded here.
if (!client.TestConnect(info, out _, out var message))
{
    Console.WriteLine($"Connection failed: {message}");
    return 1;
}
// ColumnKey names the columns of the DataSets this client returns, each listing in Tables[0].
var key = client.ColumnKey;
var databases = client.GetDataBases().Tables[0];
Console.WriteLine("Databases:");
foreach (DataRow row in databases.Rows)
{
    Console.WriteLine($"  {row[key.DataBaseNameColumnName]}");
}
var database = args.Length > 0 ? args[0] : "mysql";
Console.WriteLine($"Tables of {database}:");
foreach (DataRow row in client.GetTablesByDataBase(database).Tables[0].Rows)
{
    Console.WriteLine($"  {row[key.TableNameColumnName]}");
}
return 0;

class ConnectInfo : IConnectInfo
{
    public PELLANIAClientType ClientType { get; set; } = PELLANIAClientType.MySQL;
    public IVDMClient Handler { get; set; }
    public string ConnectorID { get; set; }
    public string Server { get; set; }
    public uint Port { get; set; }
    public string UserID { get; set; }
    public string Password { get; set; }
    public string DataBase { get; set; }
    public string ClientName { get; set; }
}
