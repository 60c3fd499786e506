/*
 * Holds connection settings and formats them as command-line argument strings and a window title.
 * Example: UserID root and Server db give the title root@db; an unset Port interpolates as 0 and a
 * null DataBase as an empty --databases= value.
 */
namespace PELLANIA.Common.Base.ProcesseTrsformObject
{
    public class Connect
    {
        public string Server { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public uint Port { get; set;  }
        public string DataBase { get; set; }


        public int TerminalType { get; set; } = 1;

        public string GetMySqlClientArguments()
        {
            return $"-h{Server} -u{UserID} -p{Password} -P{Port}";
        }
        public string GetMonitorArguments()
        {
            return $"--host={Server} --user={UserID} --password={Password} --port={Port} --databases={DataBase}";
        }
        public string GetWindowTitle()
        {
            return UserID + "@" + Server;
        }
    }
}
