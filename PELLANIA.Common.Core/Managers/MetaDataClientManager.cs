using System;
using System.Collections.Generic;
using System.Linq;
using PELLANIA.Client.MySQL;
using PELLANIA.Common.Base.Interfaces;

namespace PELLANIA.Common.Core.Managers
{
    /// <summary>
    /// Holds the clients used only for metadata reads, kept apart from PELLANIAClientManager so the two
    /// never replace each other's entries.
    /// </summary>
    internal class MetaDataClientManager
    {
        /// <summary>
        /// PELLANIAClient 매니저를 초기화 한다.
        /// Clients.Clear()
        /// </summary>
        public static void Initialize() 
        {
            Clients.Clear();
        }

        /// <summary>
        /// 인자에 매칭되는 혹은 신규 PELLANIAClient 가져온다. 
        /// </summary>
        /// <param name="connectInfo"></param>
        /// <returns></returns>
        public static IVDMClient GetClient(IConnectInfo connectInfo)
        {
            // Matches by ConnectorID rather than by key identity, so a new IConnectInfo object for
            // the same connector still finds the old entry.
            var values = Clients.Where(p => p.Key.ConnectorID == connectInfo.ConnectorID);
            if(values.Any()) 
            {
                // The old key is removed first, so the new connectInfo object becomes the key and
                // the old client is no longer reachable here.
                Clients.Remove(values.First().Key);

                connectInfo.Handler = Activator.CreateInstance(typeof(MySQLClient)) as IVDMClient;
                // Add cannot collide, because the only entry with this ConnectorID was just
                // removed.
                Clients.Add(connectInfo, connectInfo.Handler);
                return connectInfo.Handler;
            }
            else 
            {
                var handler = Activator.CreateInstance(typeof(MySQLClient)) as IVDMClient;
                Clients.Add(connectInfo, handler);
                return handler;
            }
        }

        /// <summary>
        /// 생성 된 PELLANIAClient 객체를 관리한다.
        /// IConnectInfo는 IVDMClient를 생성하는 객체의 인자로 사용되며, 
        /// 생성자의 인자 중 CLONE 경우 자동으로 IConnectInfo가 생성된다.
        /// 그렇기 때문에, 생성 객체의 주요 인자를 키로 사용하면 된다.
        /// </summary>
        internal static Dictionary<IConnectInfo, IVDMClient> Clients = new Dictionary<IConnectInfo, IVDMClient>();
    }
}
