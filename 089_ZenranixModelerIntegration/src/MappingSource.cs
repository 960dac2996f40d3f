/*
 * Base for mapping sources that live inside a document object. It holds an undoable name and
 * renames by checking against the names of all sources in the owning mapping-source document.
 * Subclasses supply the identifier, the root element and the reference.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration;

public abstract class MappingSource<TContainer> : DocumentObject<TContainer>, IMappingSource
    where TContainer : class, IDocumentObject
{
    public const string DEFAULT_NAME = "";

    protected MappingSource(TContainer container, string name) : base(container)
    {
        _name = new UndoAware<string>(this, name);
    }

    [ModelProperty("Name", RetentionType.Required, SdkName = "name", IsPublic = true)]
    public string Name
    {
        get => _name.Value;
        set => _name.Value = value;
    }

    public abstract IMappingSourceIdentifier Identifier { get; }

    /// <summary>
    /// The explicit member exposes the typed identifier as the common Identifier type. If the cast
    /// fails, it yields null.
    /// </summary>
    Common.Identifier IIdentifiable.Identifier => Identifier as Zenranix.Modeler.Common.Identifier;

    public abstract Element RootElement { get; }

    /// <summary>
    /// Null when there is no container or the container's document is not a MappingSourceDocument.
    /// </summary>
    public MappingSourceDocument Document => Container?.GetDocument() as MappingSourceDocument;

    public abstract MappingSourceReference ToMappingSourceReference();

    public bool Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm)
    {
        var oldName = Name;
        // The existing names come from every source in the document, this one included.
        var existingNames = Document.MappingSources.Select(n => n.Name).ToList();
        // The two lambdas let the renamer apply newName and restore oldName.
        return renamer.Rename(GetProject(), mode, this, NameConfig.StrictMaxLength255,
            oldName, newName, existingNames,
            () => Name = newName,
            () => Name = oldName,
            confirm: confirm);
    }

    public bool ObsoleteRename(ActionMode mode, string newName, bool confirm)
    {
        // Resolves the renamer from the service locator instead of taking it as an argument.
        return Rename(DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName, confirm);
    }

    /// <summary>
    /// Sets the name directly and bypasses the renamer.
    /// </summary>
    void IRenameableObject.UnsafeRename(string newName)
    {
        Name = newName;
    }

    private readonly UndoAware<string> _name;
}
