namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// EngineInfo：引擎信息
    /// </summary>
    public class EngineInfo: PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// Engine has no description; Support, Transactions, XA and Savepoints are kept as the text
        /// the server reports.
        /// </summary>
        public string Engine { get; set; }
        /// <summary>
        /// 开启状态
        /// </summary>
        public string Support { get; set; }
        /// <summary>
        /// Comment is the engine's free-text description from the server.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 支持事物
        /// </summary>
        public string Transactions { get; set; }
        /// <summary>
        /// XA 事物
        /// </summary>
        public string XA { get; set; }
        /// <summary>
        /// 保存点
        /// </summary>
        public string Savepoints { get; set; }
    }
}
