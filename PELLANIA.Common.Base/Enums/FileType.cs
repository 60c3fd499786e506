/*
 * File formats by kind; None comes first, so it is the default value.
 */
namespace PELLANIA.Common.Base.Enums
{
    public enum FileType
    {
        None,SQL,CSV,Excel,XLS,XLSX,JSON,TXT,XML,HTML
    }
}
