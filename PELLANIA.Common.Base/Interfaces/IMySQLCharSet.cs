/*
 * One character set name with the collation names that belong to it.
 */
using System.Collections.Generic;

namespace PELLANIA.Common.Base.Interfaces
{
    public interface IMySQLCharSet
    {
        string CharSet { get; set; }
        List<string> Collate { get; set; }
    }
}
