namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// TriggerInfo：触发器信息
    /// </summary>
    public class TriggerInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 触发器名
        /// </summary>
        public string TRIGGER_NAME { get; set; }
        /// <summary>
        /// 操作类型(INSERT,UPDATE,DELETE)
        /// </summary>
        public string EVENT_MANIPULATION { get; set; }
        /// <summary>
        /// 表
        /// </summary>
        public string EVENT_OBJECT_TABLE { get; set; }
        /// <summary>
        /// 操作语句
        /// </summary>
        public string ACTION_STATEMENT { get; set; }
        /// <summary>
        /// 发生时机
        /// </summary>
        public string ACTION_TIMING { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string DEFINER { get; set; }
    }
}
