namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// LastIdInfo：最后插入的id信息
    /// </summary>
    public class LastIdInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 最后插入的id
        /// </summary>
        public int last_id { get; set; }
    }
}
