/*
 * Names the view panels LinkManager through OutputList, numbered 0 to 4 in declared order.
 */
namespace PELLANIA.Common.Base.Enums
{
    public enum IViewType
    {
        LinkManager,
        ProjectManager,
        PropertyList,
        ErrorList,
        OutputList
    }
}
