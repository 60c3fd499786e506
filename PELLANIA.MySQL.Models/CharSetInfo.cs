namespace PELLANIA.MySQL.Models
{
    
    /// <summary>
    /// CharSetInfo：MySQL字符集信息
    /// </summary>
    public class CharSetInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 字符集名称
        /// </summary>
        public string CHARACTER_SET_NAME { get; set; }
        /// <summary>
        /// 默认使用排序规则
        /// </summary>
        public string DEFAULT_COLLATE_NAME { get; set; }
        /// <summary>
        /// 字符集说明
        /// </summary>
        public string DESCRIPTION { get; set; }
        /// <summary>
        /// 占用存储空间
        /// </summary>
        public int MAXLEN { get; set; }
    }
}
