namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// IndexInfo：索引信息
    /// </summary>
    public class IndexInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 数据库
        /// </summary>
        public string TABLE_SCHEMA { get; set; }
        /// <summary>
        /// 表名
        /// </summary>
        public string TABLE_NAME { get; set; }
        /// <summary>
        /// 索引名
        /// </summary>
        public string INDEX_NAME { get; set; }
        /// <summary>
        /// 列名
        /// </summary>
        public string COLUMN_NAME { get; set; }
        /// <summary>
        /// 索引类型
        /// </summary>
        public string INDEX_TYPE { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string COMMENT { get; set; }
        /// <summary>
        /// 列基数
        /// </summary>
        public int CARDINALITY { get; set; }
        /// <summary>
        /// 列序号
        /// </summary>
        public int SEQ_IN_INDEX { get; set; }
        /// <summary>
        /// 是否为空
        /// </summary>
        public string NULLABLE { get; set; }
        /// <summary>
        /// 不允许有重复的索引值0表示唯一索引，非0索引允许跟其他列值重复也就是说他不唯一，可能会存在多条。
        /// </summary>
        public int NON_UNIQUE { get; set; }
        /// <summary>
        /// COLLATION is kept as a string; a multi-column index yields one row per column, told
        /// apart by SEQ_IN_INDEX, so INDEX_NAME alone repeats across rows.
        /// </summary>
        public string COLLATION { get; set; }
    }
}
