/*
 * Database overview: named text facts plus named lists of other models.
 */
using System.Collections.Generic;

namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// 全库概览模型
    /// </summary>
    public class DataBaseViewInfo : PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        public Dictionary<string, string > NormalValues = new Dictionary<string, string>();
        /// <summary>
        /// Lists may mix model types, so readers must cast each item.
        /// </summary>
        public Dictionary<string, List<PELLANIA.Common.Base.Interfaces.INodeProperty>> Properties = new Dictionary<string, List<PELLANIA.Common.Base.Interfaces.INodeProperty>>();
    }
}
