/*
 * Kinds of tree node, from a MySQL root and links down to databases, schema objects, server-level
 * lists, projects and model managers. Most object kinds come as a Title entry followed by its item
 * entry, such as TableTitle then Table. Values are implicit and follow declaration order, so
 * inserting a member shifts the number of every member after it, which matters wherever these are
 * stored or compared as integers.
 */
namespace PELLANIA.Common.Base.Enums
{
    public enum LinkNodeType
    {
        MySQL,
        Link,
        DataBaseTitle,
        DataBase,
        ViewTitle,
        View,
        ProcedureTitle,
        Procedure,
        FunctionTitle,
        Function,
        EventTitle,
        Event,
        TableTitle,
        Table,
        FieldTitle,
        Field,
        TriggerTitle,
        Trigger,

        /// <summary>
        /// PrimaryKey has no Title partner, unlike the index and key entries after it.
        /// </summary>
        PrimaryKey,
        IndexerTitle,
        Indexer,
        ForgenKeyTitle,
        ForgenKey,

        EngineTitle,
        Engine,
        CharSetTitle,
        CharSet,
        PluginTitle,
        Plugin,

        Session,
        Variable,

        Project,
        ProjectLinkManager,
        ProjectLinkDataBase,
        ProjectLinkTable,

        ComponentManager,
        AttributeManager,
        AttributeTitle,
        AttributeInfo,
        AttributeType,
        AttributeAliasNameTitle,
        AttributeAliasNameInfo,
        AttributeAliasNameType,

        PropertyManager,
        PropertyTitle,
        PropertyInfo,
        PropertyType,
        PropertyAliasNameTitle,
        PropertyAliasNameInfo,
        PropertyInnerContent,

        BusinessManager,
        BusinessFieldInfo,
        BusinessTableInfo,
        BusinessTypeInfo,

        ModelManager,
        ConceptModelManager,
        ConceptModelTable,
        LogicModelManager,
        PhysicsModelManager
    }
}
