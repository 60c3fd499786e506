namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// ThreadInfo：线程信息
    /// </summary>
    public class ThreadInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 线程ID
        /// </summary>
        public string THREAD_ID { get; set; }
        /// <summary>
        /// 进程名
        /// </summary>
        public string NAME { get; set; }
        /// <summary>
        /// 线程类型
        /// </summary>
        public string TYPE { get; set; }
        /// <summary>
        /// 进程ID
        /// </summary>
        public string PROCESSLIST_ID { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string PROCESSLIST_USER { get; set; }
        /// <summary>
        /// host
        /// </summary>
        public string PROCESSLIST_HOST { get; set; }
        /// <summary>
        /// 当前执行命令
        /// </summary>
        public string PROCESSLIST_COMMAND { get; set; }
        /// <summary>
        /// 执行时间
        /// </summary>
        public string PROCESSLIST_TIME { get; set; }
        /// <summary>
        /// 运行状态
        /// </summary>
        public string PROCESSLIST_STATE { get; set; }
        /// <summary>
        /// SQL语句
        /// </summary>
        public string PROCESSLIST_INFO { get; set; }
        /// <summary>
        /// 连接类型
        /// </summary>
        public string CONNECTION_TYPE { get; set; }
        /// <summary>
        /// 操作系统线程ID
        /// </summary>
        public string THREAD_OS_ID { get; set; }
    }
}
