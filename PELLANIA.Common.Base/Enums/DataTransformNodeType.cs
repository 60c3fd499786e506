/*
 * Node kinds for a data-transform tree: a database, then Title entries each paired with their item
 * kind.
 */
namespace PELLANIA.Common.Base.Enums
{
    public enum DataTransformNodeType
    {
        DataBase,
        ViewTitle,
        View,
        ProcedureTitle,
        Procedure,
        FunctionTitle,
        Function,
        TableTitle,
        Table,
        EventTitle,
        Event
    }


}
