using System;

namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// TablesInfo 表信息
    /// </summary>
    public class TablesInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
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
        /// 表类型
        /// </summary>
        public string TABLE_TYPE { get; set; }
        /// <summary>
        /// 引擎类型
        /// </summary>
        public string ENGINE { get; set; }
        /// <summary>
        /// 表总行数
        /// </summary>
        public long TABLE_ROWS { get; set; }
        /// <summary>
        /// 数据长度
        /// </summary>
        public long DATA_LENGTH { get; set; }
        /// <summary>
        /// 平均行长度
        /// </summary>
        public long AVG_ROW_LENGTH { get; set; }
        /// <summary>
        /// 自动递增值,当前自增值
        /// </summary>
        public long AUTO_INCREMENT { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CREATE_TIME { get; set; }
        /// <summary>
        /// 排序规则
        /// </summary>
        public string TABLE_COLLATION { get; set; }
        /// <summary>
        /// 表说明
        /// </summary>
        public string TABLE_COMMENT { get; set; }
    }
}
