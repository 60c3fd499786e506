namespace PELLANIA.Common.Base.Interfaces
{
    /// <summary>
    /// Marks a model that IVDMClient hands back as a node's properties; it has no members.
    /// </summary>
    public interface INodeProperty
    {
    }
}
