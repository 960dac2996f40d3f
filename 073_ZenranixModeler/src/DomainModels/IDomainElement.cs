namespace Zenranix.Modeler.DomainModels
{
    /// <summary>
    /// An element whose name must be unique among the entities, associations and enumerations of a module.
    /// </summary>
    public interface IDomainElement : Zenranix.Modeler.Utility.INamedObject
    {
        new string Name { get; }
    }
}
