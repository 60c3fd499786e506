/*
 * Maps one MySQL type name to C# and Java names, with length, float and default flags and a format
 * string.
 */
namespace PELLANIA.Common.Base.Interfaces
{
    public interface IMySQLTypeMapping
    {
        string MySQL { get; set; }
        bool HasFloat { get; set; }
        bool HasLength { get; set; }
        bool HasDefault { get; set; }
        string Format { get; set; }
        string CSharp { get; set; }
        string Java { get; set; }
    }
}
