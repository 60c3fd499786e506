using System;
using System.Collections.Generic;
using PELLANIA.Common.Base.Interfaces;
using PELLANIA.Common.Core.Managers;
using PELLANIA.Client.MySQL;

namespace PELLANIA.Common.Core
{
    /// <summary>
    /// Holds one registry for working clients and one for metadata reads, and caches the MySQL
    /// character sets, type mappings and keywords.
    /// </summary>
    public class PELLANIACore
    {
        /// <summary>
        /// VDM에서 필요한 라이브러리를 초기화 한다.
        /// </summary>
        public void Initialize()
        {
            // Both registries are cleared here, so calling Initialize again drops every client
            // handed out before.
            PELLANIAClientManager.Initialize();
            MetaDataClientManager.Initialize();
            // The three lists below are all read from this one instance, so it has to exist before
            // they are filled.
            KeyWord = new BELVINOR.PELLANIA.MySQL.KeyWord.KeyWord();
            Charset = KeyWord.GetCharSets();
            Mapping = KeyWord.GetMappings();
            KeyWords = KeyWord.GetKeyWords();
        }

        /// <summary>
        /// IConnectInfo에 설정 된 연결 정보에 맞는 엔진 연결객체를 가져온다.
        /// </summary>
        /// <param name="connectInfo"></param>
        /// <returns></returns>
        public IVDMClient GetClient(IConnectInfo connectInfo)
        {
            // Every call returns a fresh client, and any earlier client with the same ConnectorID
            // is dropped from the registry.
            return PELLANIAClientManager.GetClient(connectInfo);
        }

        /// <summary>
        /// IConnectInfo에 설정 된 연결 정보에 맞는 엔진 연결객체를 가져온다.
        /// </summary>
        /// <param name="connectInfo"></param>
        /// <returns></returns>
        public IVDMClient GetMetaDataClient(IConnectInfo connectInfo)
        {
            return MetaDataClientManager.GetClient(connectInfo);
        }
        /// <summary>
        /// 생성 된 모든 엔진 연결 객체를 반환한다. 
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IVDMClient> GetClients()
        {
            // This is keyed by ClientName, so two connections with the same name make Add throw
            // ArgumentException.
            var dict = new Dictionary<string, IVDMClient>();
            foreach (var item in PELLANIAClientManager.Clients)
            {
                dict.Add(item.Key.ClientName, item.Value);
            }
            return dict;
        }

        /// <summary>
        /// 생성 된 모든 엔진 연결 객체를 반환한다. 
        /// </summary>
        /// <returns></returns>
        public Dictionary<IConnectInfo, IVDMClient> GetConnect()
        {
            // Returns the live registry rather than a copy, so changes made by the caller affect
            // later lookups.
            return PELLANIAClientManager.Clients;
        }
        /// <summary>
        /// 생성 된 모든 엔진 연결 객체를 반환한다. 
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IVDMClient> GetMetaDataClient()
        {
            // Uses the metadata registry, and a duplicate ClientName throws here as well.
            var dict = new Dictionary<string, IVDMClient>();
            foreach (var item in MetaDataClientManager.Clients)
            {
                dict.Add(item.Key.ClientName, item.Value);
            }
            return dict;
        }

        /// <summary>
        /// 생성 된 모든 엔진 연결 객체를 반환한다. 
        /// </summary>
        /// <returns></returns>
        public Dictionary<IConnectInfo, IVDMClient> GetMetaDataConnect()
        {
            return MetaDataClientManager.Clients;
        }

        /// <summary>
        /// 새로운 엔진 핸들러를 생성한다.
        /// </summary>
        /// <returns></returns>
        public IVDMClient BuildHandler()
        {
            // Builds a client that is not stored in either registry.
            return Activator.CreateInstance(typeof(MySQLClient)) as IVDMClient;
        }

        private IKeyWord KeyWord { get; set; }
        public List<IMySQLCharSet> Charset { get; private set; }
        public List<IMySQLTypeMapping> Mapping { get; private set; }
        public List<string> KeyWords { get; private set; }
    }
}
