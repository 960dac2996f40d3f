namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    /// <summary>
    /// The explorer node of a named document; the explorers select and drag only such nodes whose
    /// IsDraggable is set.
    /// </summary>
    public interface INamedDocumentNode
    {
        bool IsDraggable { get; }
    }
}
