/*
 * Abstract base for one message definition inside a MessageDefinitionCollection. It holds an
 * undoable name and documentation. Its identifier is built from the collection's identifier and
 * the current name, and renaming goes through a renamer. Subclasses supply the root element,
 * display data, editor, schema and checks.
 */
using System.ComponentModel;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[SelectableElement]
[ModelClass("MessageDefinitions", "MessageDefinition", SdkName = "MessageDefinitions$MessageDefinition")]
public abstract class MessageDefinition : DocumentObject<MessageDefinitionCollection>, ICheckable, IIdentifiable
{
    public const string DEFAULT_NAME = "";
    public const string DEFAULT_DOCUMENTATION = "";

    protected MessageDefinition(MessageDefinitionCollection container) : base(container)
    {
        _name = new UndoAware<string>(this, DEFAULT_NAME);
        _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
    }

    [ModelProperty("Name", RetentionType.Required, SdkName = "name", IsPublic = true)]
    public string Name
    {
        get => _name.Value;
        set => _name.Value = value;
    }

    [ModelProperty("Documentation", RetentionType.Optional, SdkName = "documentation")]
    public string Documentation
    {
        get => _documentation.Value;
        set => _documentation.Value = value;
    }

    private readonly UndoAware<string> _name;
    private readonly UndoAware<string> _documentation;

    [Browsable(false)]
    public MessageDefinitionIdentifier Identifier => new MessageDefinitionIdentifier(Container.Identifier, Name);
    [Browsable(false)]
    Zenranix.Modeler.Common.Identifier IIdentifiable.Identifier => Identifier;

    public abstract void Check(IProblems problems);

    public void Rename(string name, IRenamer renamer)
    {
        var oldName = Name;
        // Invalid characters are replaced first. If the cleaned name equals the current one, no
        // rename is attempted.
        var newName = NameUtil.ReplaceInvalidChars(name, true);
        if (oldName != newName)
            renamer.Rename(
                GetProject(),
                ActionMode.CheckAndDo, this, NameConfig.Strict, Name, newName,
                Container.MessageDefinitions.Select(m => m.Name),
                () => Name = newName,
                () => Name = oldName);
    }

    public abstract Element RootElement { get; }
    public abstract bool HasRootElement { get; }
    public abstract Image Image { get; }
    public abstract string DisplayName { get; }
    public abstract string ExposedName { get; }
    public abstract string ExposedItemName { get; }

    public abstract bool Edit();
    public abstract JSchema JSchema(JsonSchemaVersion version);
}
