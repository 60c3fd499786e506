/*
 * Supported client kinds; MySQL is zero and so the default value.
 */
namespace PELLANIA.Common.Base.Enums
{
    public enum PELLANIAClientType
    {
        MySQL,
        Redis, 
        MangoDB
    }
}
