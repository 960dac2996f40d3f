namespace Zenranix.Modeler.WebUI.Export.Util
{
    /// <summary>
    /// An attribute (or stored reference) of the object that the alias in Context stands for;
    /// Type is its storage type name, "ObjectReference" for references and identifiers.
    /// </summary>
    public record AttributeQueryConstraint(
            string Name,
            string Context,
            string Type
        ) : QueryConstraint;
}
