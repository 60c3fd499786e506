namespace PELLANIA.Client.MySQL.Models
{
    /// <summary>
    /// FieldsInfo：INFORMATION_SCHEMA.COLUMNS 字段信息
    /// </summary>
    public class FieldsInfo : PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        public string COLUMN_NAME { get; set; }
        /// <summary>
        /// The full type with its length and scale, such as decimal(10,2).
        /// </summary>
        public string COLUMN_TYPE { get; set; }
        public string DATA_TYPE { get; set; }
        public string COLUMN_KEY { get; set; }
        public string IS_NULLABLE { get; set; }
        public string EXTRA { get; set; }
        public string COLUMN_COMMENT { get; set; }
    }
}
