namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// FoundInfo：匹配结果信息
    /// </summary>
    public class FoundInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 数据库
        /// </summary>
        public string Dbname { get; set; }
        /// <summary>
        /// 表
        /// </summary>
        public string Tbname { get; set; }
        /// <summary>
        /// attribute and value are the matched field name and its content within the table given by
        /// Dbname and Tbname.
        /// </summary>
        public string attribute { get; set; }
        public string value { get; set; }
    }
}
