/*
 * Holds one character set's name and its list of collation rules, as filled by GetCharSets.
 */
using System.Collections.Generic;
using PELLANIA.Common.Base.Interfaces;

namespace BELVINOR.PELLANIA.MySQL.KeyWord
{
    internal class DefaultCharSet : IMySQLCharSet
    {
        public string CharSet { get; set; }
        public List<string> Collate { get; set; }
    }
}
