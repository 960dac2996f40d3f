namespace Zenranix.Modeler.Extension.Model.Projects;

/// <summary>
/// Represents a document inside a <see cref="IModel"/>.
/// </summary>
[CanBeExtended]
public interface IDocument : IAbstractUnit
{
    /// <summary>
    /// Name and Excluded can be set, so changing them should happen inside a transaction.
    /// </summary>
    string Name { get; set; }

    bool Excluded { get; set; }
}
