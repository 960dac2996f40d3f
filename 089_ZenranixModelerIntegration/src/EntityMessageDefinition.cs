/*
 * Holds a message definition whose shape comes from one domain-model entity, kept as an undoable
 * ExposedEntity. Setting that entity makes this definition its container. Most members pass
 * through to the exposed entity and return null when none is set. The root element, the JSON
 * schema and both editor tree roots are built from it. Check reports three things: a missing
 * entity, the entity's own warnings, and drift from the domain model. For drift it also registers
 * a task that refreshes the entity inside a document update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[ModelClass("MessageDefinitions", "EntityMessageDefinition", SdkName = "MessageDefinitions$EntityMessageDefinition")]
public sealed class EntityMessageDefinition : MessageDefinition
{
    /// <summary>
    /// One text serves as the problem's resolution hint, the task label and the update description,
    /// so all three stay identical.
    /// </summary>
    private const string RESOLVE_MESSAGE = "Resolve by refreshing the message definition";

    public EntityMessageDefinition(MessageDefinitionCollection container) : base(container)
    {
        // Storing the value in UndoAware ties every change of the exposed entity to this object's
        // undo history.
        _exposedEntity = new UndoAware<ExposedEntity>(this);
    }

    [ModelProperty("ExposedEntity", RetentionType.Optional, SdkName = "exposedEntity", Optional = true)]
    public ExposedEntity ExposedEntity
    {
        get => _exposedEntity.Value;
        set
        {
            _exposedEntity.Value = value;
            // Giving the new entity this definition as its container keeps ownership consistent.
            // Assigning null clears the value without touching the previous entity.
            if (value != null) value.Container = this;
        }
    }

    /// <summary>
    /// A new root element is built from the current exposed entity on every read; nothing is
    /// cached.
    /// </summary>
    public override Element RootElement => EntityElementFactory.Create(this, ExposedEntity);

    public override bool HasRootElement => ExposedEntity != null;

    public override Image Image => EtoIcons.MessageDefinition;

    /// <summary>
    /// Example: a definition named Order in a collection named Msgs displays as 'Order' in 'Msgs'.
    /// </summary>
    public override string DisplayName => $"'{Name}' in '{Container.Name}'";

    public override string ExposedName => ExposedEntity?.ExposedName;

    public override string ExposedItemName => ExposedEntity?.ExposedItemName;

    public override JSchema JSchema(JsonSchemaVersion version)
    {
        return ExposedEntity?.GenerateJSchema(version);
    }

    public override bool Edit()
    {
        var parameters = new ViewParameters();
        parameters.AddParameter("EntityMessageDefinition", this);
        // The view's result is cast directly to bool, so the editor view must return a boolean.
        return (bool)ViewFactory.CreateView(ViewType.EntityMessageDefinitionEditor, parameters);
    }

    public void RefreshEntity()
    {
        ExposedEntity?.Refresh();
    }

    public void RefreshEntity(Zenranix.Modeler.DomainModels.IEntity entity)
    {
        // A null entity leaves the current exposed entity as it is.
        if (entity == null) return;

        // When nothing is exposed yet, or the full names differ, a new ExposedEntity replaces the
        // old one. When the names match, the current one is refreshed in place.
        if (ExposedEntity?.Entity == null || !ExposedEntity.Entity.FullName.Equals(entity.FullName))
        {
            ExposedEntity = new ExposedEntity(this, entity);
        }
        else
        {
            ExposedEntity.Refresh();
        }
    }

    public override void Check(IProblems problems)
    {
        if (ExposedEntity == null)
        {
            problems.AddError(ProblemDescriptions.CE0061__NO_ENTITY_SELECTED).At(this);
            // Returning here matters because every later step dereferences ExposedEntity.
            return;
        }

        var localMessages = new List<ProblemDescription>();
        // Every warning the exposed entity collects is raised as an error against this definition.
        if (false == ExposedEntity.CollectWarnings(localMessages))
        {
            foreach (var message in localMessages)
                problems.AddError(message).At(this);
        }

        var consistencyProblems = new List<ProblemDescription>();
        // All consistency findings are joined into one error. For example, findings A and B give
        // the detail "A - B".
        if (false == ExposedEntity.IsConsistent(consistencyProblems))
        {
            problems.AddError(ProblemDescriptions.CE6524__YOUR_DOMAIN_MODEL_HAS_CHANGED_AND_NO_LONGER_CONSISTENT_WITH_MESSAGE_DEFINITION(
                    RESOLVE_MESSAGE,
                    consistencyProblems.Select(m => m.Message).Separated(" - ")))
                .At(this)
                .AddTasks((taskRegistry, updaterFactory) =>
                {
                    taskRegistry.RegisterAction(RESOLVE_MESSAGE, () =>
                    {
                        // The parameterless RefreshEntity runs through a document updater, so the
                        // fix is applied as one update named by RESOLVE_MESSAGE.
                        updaterFactory.Create(GetProject()).UpdateDocument(GetDocument(), RESOLVE_MESSAGE, RefreshEntity);
                    });
                });
        }
    }

    /// <summary>
    /// The editor's tree root: null when no entity is exposed, else expanded and checked, as
    /// <see cref="LegacyGetExposedEntityNode"/> gives the older tree's.
    /// </summary>
    public ExposedEntityNode GetExposedEntityNode()
    {
        return ExposedEntity == null ? null : new ExposedEntityNode(ExposedEntity) { IsExpanded = true, IsChecked = true };
    }

    public LegacyExposedEntityNode LegacyGetExposedEntityNode()
    {
        // Unlike GetExposedEntityNode, the legacy root is created by the exposed entity itself and
        // stays null when no entity is set.
        var root = ExposedEntity?.LegacyCreateElementNode();
        if (root != null)
        {
            root.IsExpanded = true;
            root.IsChecked = true;
        }

        return root;
    }

    private readonly UndoAware<ExposedEntity> _exposedEntity;

    public override string GetHelpPageName() => "message-definitions";
}
