using System;

namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// ProcedureInfo：存储过程信息
    /// </summary>
    public class ProcedureInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 存储过程名
        /// </summary>
        public string ROUTINE_NAME { get; set; }
        /// <summary>
        /// 数据库
        /// </summary>
        public string ROUTINE_SCHEMA { get; set; }
        /// <summary>
        /// 变量类型
        /// </summary>
        public string DATA_TYPE { get; set; }
        /// <summary>
        /// The procedure body as text; comparisons of procedures would depend on this field.
        /// </summary>
        public string ROUTINE_DEFINITION { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CREATED { get; set; }
        /// <summary>
        /// 最后修改日期
        /// </summary>
        public DateTime LAST_ALTERED { get; set; }
        /// <summary>
        /// 过程说明
        /// </summary>
        public string ROUTINE_COMMENT { get; set; }
        /// <summary>
        /// 最大长度
        /// </summary>
        public string CHARACTER_MAXIMUM_LENGTH { get; set; }
        /// <summary>
        /// DID_IDENTIFIER is kept as it stands; CREATED and LAST_ALTERED are non-nullable, so an
        /// absent value becomes DateTime.MinValue, and identical procedures may differ only in
        /// timestamps.
        /// </summary>
        public string DID_IDENTIFIER { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string DEFINER { get; set; }
        /// <summary>
        /// 字符集
        /// </summary>
        public string CHARACTER_SET_NAME { get; set; }
    }
}
