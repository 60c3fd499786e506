/*
 * Connection-level overview with the same two-dictionary shape as the database overview.
 */
using System.Collections.Generic;

namespace PELLANIA.MySQL.Models
{

    /// <summary>
    /// MySQL连接信息
    /// </summary>
    public class MySQLLinkInfo : PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        public Dictionary<string, string > NormalValues = new Dictionary<string, string>();
        /// <summary>
        /// Keys name groups; items are typed only as INodeProperty, so readers must cast.
        /// </summary>
        public Dictionary<string, List<PELLANIA.Common.Base.Interfaces.INodeProperty>> Properties = new Dictionary<string, List<PELLANIA.Common.Base.Interfaces.INodeProperty>>();
    }
}
