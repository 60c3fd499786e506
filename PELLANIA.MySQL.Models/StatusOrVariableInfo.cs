namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// StatusOrVariableInfo：服务器状态/变量信息
    /// </summary>
    public class StatusOrVariableInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 变量名
        /// </summary>
        public string Variable_name { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }
    }
}
