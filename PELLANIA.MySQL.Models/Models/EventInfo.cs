using System;

namespace PELLANIA.MySQL.Models.Models
{
    /// <summary>
    /// EventInfo：事件信息
    /// </summary>
    public class EventInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 事件数据库
        /// </summary>
        public string EVENT_SCHEMA { get; set; }
        /// <summary>
        /// 事件名称
        /// </summary>
        public string EVENT_NAME { get; set; }
        /// <summary>
        /// 事件检查时区
        /// </summary>
        public string TIME_ZONE { get; set; }
        /// <summary>
        /// 执行语句
        /// </summary>
        public string EVENT_DEFINITION { get; set; }
        /// <summary>
        /// 事件的状态
        /// </summary>
        public string EVENT_TYPE { get; set; }
        /// <summary>
        /// 事件运行时间
        /// </summary>
        public DateTime EXECUTE_AT { get; set; }
        /// <summary>
        /// 事件按特定时间循环执行，指定的时间
        /// </summary>
        public string INTERVAL_VALUE { get; set; }
        /// <summary>
        /// 间隔时间类似SECOND/HOUR类似的值
        /// </summary>
        public string INTERVAL_FIELD { get; set; }
        /// <summary>
        /// SQL_MODE is the mode text stored with the event. EXECUTE_AT, STARTS and ENDS are
        /// non-nullable DateTimes, so an event without one of these times, such as a recurring
        /// event with no end, reads as DateTime.MinValue there rather than null. INTERVAL_VALUE and
        /// INTERVAL_FIELD stay as strings, so a schedule is compared by its text and not as a
        /// duration.
        /// </summary>
        public string SQL_MODE { get; set; }
        /// <summary>
        /// 事件开始时间
        /// </summary>
        public DateTime STARTS { get; set; }
        /// <summary>
        /// 事件完结时间也可以不完结
        /// </summary>
        public DateTime ENDS { 	get; set; }
        /// <summary>
        /// 任务不在执行是否保留在时间表中的布尔值NOT_PRESERVE，PRESERVE
        /// </summary>
        public string ON_COMPLETION { 	get; set; }
        /// <summary>
        /// 事件备注
        /// </summary>
        public string EVENT_COMMENT { 	get; set; }
    }
}
