namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// DataBaseSizeInfo：数据库信息
    /// </summary>
    public class DataBaseSizeInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// 数据库
        /// </summary>
        public string DataBase { get; set; }
        /// <summary>
        /// 数据大小(M)
        /// </summary>
        public decimal Size { get; set; }
    }
}
