/*
 * Carries one type entry read by GetMappings: a MySQL type name, three boolean flags, a format
 * string, and C# and Java type names.
 */
using PELLANIA.Common.Base.Interfaces;

namespace BELVINOR.PELLANIA.MySQL.KeyWord
{
    internal class DefaultMapping : IMySQLTypeMapping
    {
        public string MySQL { get; set; }
        public bool HasFloat { get; set; }
        public bool HasLength { get; set; }
        public bool HasDefault { get; set; }
        public string Format { get; set; }
        public string CSharp { get; set; }
        public string Java { get; set; }
    }
}
