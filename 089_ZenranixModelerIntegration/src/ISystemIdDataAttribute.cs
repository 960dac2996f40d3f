namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The "System.ID" member of a published entity: the object id, exposed as an integer, which
    /// the metadata builders and the member tree treat apart from the entity's own attributes.
    /// </summary>
    public interface ISystemIdDataAttribute : IDataMember, IHasPublicDocumentation
    {
    }
}
