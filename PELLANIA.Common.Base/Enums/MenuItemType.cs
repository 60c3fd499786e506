/*
 * Actions a menu item can trigger, grouped by the node they act on: link, database, table, view,
 * procedure, function, event and trigger, then two last entries. None is first, so
 * default(MenuItemType) and an unassigned field both mean no action. Numbers follow declaration
 * order, so new members belong at the end if values are kept as integers.
 */
namespace PELLANIA.Common.Base.Enums
{
    public enum MenuItemType
    {
        None,
        
        OpenLink,
        CloseLink,
        ViewLink,
        ModifyLink,
        ImportLink,
        ExportLink,   
        DropLink,
        RefviewLink,
        OpenTerminal,
        BackupLinkToSql,
        FindValueByLink,
        DataTransform,

        OpenDataBase,
        CreateDataBase,
        RefreshDataBase,
        ModifyDataBase,
        DeleteDataBase,
        CloseDataBase,
        RunSQLDataBaseFile,
        DumpSQLDataBaseFile,
        StructureDataDataBase,
        StructureDataBase,
        FindValueByAllDataBase,
        FindValueByDataBase,
        SearchValueByDataBase,

        ImportTableTitleFile,
        ExportTableTitleFile,
        RunSQLTableFile,
        CreateTable,
        OpenTable,
        DesignTable,
        DropTable,
        DeleteTable,
        TruncateTable,
        RefreshTable,
        ImportTableFile,
        ExportTableFile,
        StructureDataTable,
        StructureTable,

        CreateView,
        RefreshView,
        OpenView,
        DropView,

        CreateProcedure,
        RefreshProcedure,
        DesignProcedure,
        DropProcedure,

        CreateFunction,
        RefreshFunction,
        DesignFunction,
        DropFunction,

        CreateEvent,
        RefreshEvent,
        DesignEvent,
        DropEvent,

        CreateTrigger,
        RefreshTrigger,
        DesignTrigger,
        DropTrigger,

        /// <summary>
        /// PhysicsModel and CreateLink sit after the trigger group, outside the grouping above.
        /// </summary>
        PhysicsModel,
        CreateLink
    }
}
