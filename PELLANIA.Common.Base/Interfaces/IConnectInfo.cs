/*
 * Connection settings plus the client kind and the IVDMClient that serves them.
 */
using Newtonsoft.Json;
using PELLANIA.Common.Base.Enums;

namespace PELLANIA.Common.Base.Interfaces
{
    public interface IConnectInfo
    {
        /// <summary>
        /// Json.NET skips ClientType and Handler, so they are neither written nor read and keep
        /// what the implementing type gives them.
        /// </summary>
        [JsonIgnore]
        PELLANIAClientType ClientType { get; set; }
        [JsonIgnore]
        IVDMClient Handler {get; set;}
        string ConnectorID { get; set; }
        string Server { get; set; }
        uint Port { get; set; }
        string UserID { get; set; }
        string Password { get; set; }
        string DataBase { get; set; }
        string ClientName { get; set; }
    }
}
