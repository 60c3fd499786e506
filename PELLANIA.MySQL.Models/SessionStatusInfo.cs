namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// SessionStatusInfo：会话状态信息
    /// </summary>
    public class SessionStatusInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 进程ID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string USER { get; set; }
        /// <summary>
        /// host
        /// </summary>
        public string HOST { get; set; }
        /// <summary>
        /// 库名
        /// </summary>
        public string DB { get; set; }
        /// <summary>
        /// 当前执行命令
        /// </summary>
        public string COMMAND { get; set; }
        /// <summary>
        /// 过去的时间
        /// </summary>
        public int TIME { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string STATE { get; set; }
        /// <summary>
        /// 进行信息
        /// </summary>
        public string INFO { get; set; }
    }
}
