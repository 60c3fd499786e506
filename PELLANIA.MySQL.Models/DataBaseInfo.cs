namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// DataBaseInfo：数据库INFORMATION_SCHEMA.SCHEMATA信息
    /// </summary>
    public class DataBaseInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 数据库名称
        /// </summary>
        public string Database { get; set; }
        /// <summary>
        /// CATALOG名称
        /// </summary>
        public string CATALOG_NAME { get; set; }
        /// <summary>
        /// 架构名称
        /// </summary>
        public string SCHEMA_NAME { get { return Database; } set { Database = value; } }
        /// <summary>
        /// 默认字符集名称
        /// </summary>
        public string DEFAULT_CHARACTER_SET_NAME { get; set; }
        /// <summary>
        /// 默认排序规则
        /// </summary>
        public string DEFAULT_COLLATION_NAME { get; set; }
    }
}
