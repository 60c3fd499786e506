/*
 * Read-only string names, one per kind of schema object, that each IVDMClient supplies through its
 * ColumnKey property.
 */
namespace PELLANIA.Common.Base.Interfaces
{

    public interface IDataBaseColumnKey
    {
        string DataBaseNameColumnName { get; }
        string TableNameColumnName { get; }
        string ProcedureAndFunctionName { get; }
        string EventName { get; }
        string EngineName { get; }
        string CharSetName { get; }
        string PluginName { get; }
        string FieldName { get; }
        string FieldType { get; }
        string TriggerName { get; }
    }
}
