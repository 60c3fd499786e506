/*
 * Table overview holding only named text values, with no grouped model lists.
 */
using System.Collections.Generic;

namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// 表概览模型
    /// </summary>
    public class TableViewInfo : PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        public Dictionary<string, string > NormalValues = new Dictionary<string, string>();
    }
}
