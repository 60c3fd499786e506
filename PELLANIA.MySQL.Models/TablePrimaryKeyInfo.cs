namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// TablePrimaryKeyInfo：表及主键信息
    /// </summary>
    public class TablePrimaryKeyInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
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
        /// 主键列名
        /// </summary>
        public string COLUMN_NAME { get; set; }
    }
}
