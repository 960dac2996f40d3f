/*
 * Defines a page action that deletes an object: either the object held in a page variable or, when
 * the action sits on a grid action button, the object found from its enclosing context. Two
 * undo-aware values hold the close-page flag and the stored source variable, while a separate
 * cached field holds the variable that postprocessing derives and that post-insert clears when no
 * page variable applies. Check first verifies that a source entity exists and allows deletion, and
 * only then checks the source variable. Export writes closePage and a registered operation id,
 * then maps "$object" either to the cached variable or to the context.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Security;

using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.WebUI.Forms.Common;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Actions;

[ModelClass("Forms", "DeleteClientAction", SdkName = "Pages$DeleteClientAction")]
[SupportedOn(FeatureContext.All)]
[UIName("Delete object(s)")]
public sealed class DeleteClientAction : ClientAction, ISourceVariableContainer, IPostprocess, IPostInsert
{
    /// <summary>
    /// Cached variable, kept apart from the undo-aware storage: Postprocess fills it from
    /// DeriveSourceVariable, OnPostInsert may clear it, and WriteArgMap reads it directly.
    /// </summary>
    [CanBeNull]
    private PageVariable sourceVariable;

    /// <summary>
    /// True if the action should close the page where it's placed after execution.
    /// </summary>
    [ModelProperty("ClosePage", RetentionType.Document, SdkName = "closePage")]
    public bool ClosePage
    {
        get => _closePage.Value;
        set => _closePage.Value = value;
    }

    protected override string ActionType => "deleteObject";

    [CanBeNull]
    public PageVariable SourceVariable
    {
        get => sourceVariable;
        // The setter does not assign the field itself; it hands SetSourceVariable a callback that
        // stores the value into the cached field.
        set => this.SetSourceVariable(value, v => sourceVariable = v);
    }

    public const bool DEFAULT_CLOSE_PAGE = true;

    private readonly UndoAware<bool> _closePage;

    /// <summary>
    /// The page variable to delete.
    /// </summary>
    [ModelProperty("SourceVariable", RetentionType.ContainerElement, SdkName = "sourceVariable", Optional = true)]
    private PageVariable SourceVariableStorage
    {
        get => _sourceVariable.Value;
        set
        {
            _sourceVariable.Value = value;
            // Only a non-null variable is adopted as a child; setting null does not touch the
            // previous variable's Container.
            if (value != null) value.Container = this;
        }
    }

    private readonly UndoAware<PageVariable> _sourceVariable;

    public DeleteClientAction(IActionContainer container) : base(container)
    {
        // Starts with the page closing after deletion (true) and with no stored variable.
        _closePage = new UndoAware<bool>(this, DEFAULT_CLOSE_PAGE, false);
        _sourceVariable = new UndoAware<PageVariable>(this, null, false);
    }

    PageVariable? ISourceVariableContainer.SourceVariableStorage
    {
        get => SourceVariableStorage;
        set => SourceVariableStorage = value;
    }

    void IPostprocess.Postprocess()
    {
        this.sourceVariable = this.DeriveSourceVariable();
    }

    void IPostInsert.OnPostInsert()
    {
        // A grid action button has no page variable, so both the stored and the cached variable
        // are cleared; every other container refreshes its storage through UpdateVariableStorage.
        if (!ContainsPageVariable)
        {
            SourceVariableStorage = null;
            sourceVariable = null;
            return;
        }

        this.UpdateVariableStorage();
    }

    bool IPageVariableContainer.CanUseVariable(PageVariable variable)
    {
        // Only variables sourced from ActionDefault, Action or CreateObjectAction are usable; any
        // other source returns false.
        var isVariableFromAction = variable.Source switch
        {
            PageVariableSource.ActionDefault or
            PageVariableSource.Action or
            PageVariableSource.CreateObjectAction => true,
            _ => false,
        };
        return isVariableFromAction;
    }

    private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = DIContainer.ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();

    /// <summary>
    /// Placement decides the mode: a GridActionButton container works without a page variable, and
    /// every other container uses one.
    /// </summary>
    public bool ContainsPageVariable => Container is not GridActionButton;

    bool ISourceVariableContainer.RequiresPath => false;

    IPath ISourceVariableContainer.SelectedPath => null;

    public IEntity GetSourceEntity()
    {
        // Without a page variable the entity comes from the enclosing context; otherwise it is
        // resolved from the variable's type, giving null when the variable or its entity id is
        // missing.
        if (!ContainsPageVariable) return this.FindEnclosingEntity();
        return SourceVariable?.Type.EntityId?.Resolve(this);
    }

    public override void Check(IProblems problems)
    {
        base.Check(problems);

        // Entity problems take precedence, so the source variable is checked only when there is no
        // entity error and a page variable is used.
        var entityError = CheckEntity();
        if (entityError.HasValue)
            problems.AddError(entityError.Value).AtProperty(this, () => Container.GetActionConfig(this).ActionName);
        else if (ContainsPageVariable)
            this.CheckSourceVariable(error => problems.AddError(error).AtProperty(this, () => Container.GetActionConfig(this).ActionName));
    }

    private Option<ProblemDescription> CheckEntity()
    {
        var entity = GetSourceEntity();
        if (entity == null)
        {
            // A missing entity is not reported here if a page variable is used and some variables
            // are available, leaving the later source-variable check to run.
            if (ContainsPageVariable && PageVariable.GetAvailableFor(this).Any()) return Option.None;

            // The wording depends on placement, so grid buttons get the selection-mode message.
            LocalizableString actionMessage = Container is GridActionButton
                ? Localizations.I18n("cannot be used in a non-default button if the selection mode of the grid is 'No selection'.")
                : Localizations.I18n("can be used only if a suitable object to delete is available.");
            return ProblemDescriptions.CE6500__DESCRIPTION_ACTION(Description.Type(this), actionMessage);
        }
        // Even with an entity, its capabilities must allow the delete action; the capability's own
        // error message is carried into the problem.
        var canBeDeleted = entity.Capabilities.CanUseDeleteAction;
        if (!canBeDeleted.Successful)
            return Option.Some(ProblemDescriptions.CE6572__ENTITY_CANT_BE_DELETED(entity.ToString(), canBeDeleted.ErrorMessage));

        return Option.None;
    }

    protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
    {
        // The operation id comes from registering this action, with the export context, in the
        // shared registry.
        var operationId = runtimeOperationRegistry.Register(this, context);
        writer.WriteProperty("closePage", ClosePage);
        writer.WriteProperty("operationId", operationId);
    }

    protected override void WriteArgMap(JsonWriter writer, IExportContext context)
    {
        // Depends on the cached field, so Postprocess must have run for the variable to be
        // exported; when it is null, "$object" is taken from the context.
        if (sourceVariable != null)
            WriteParameter("$object", sourceVariable.GetExportId(context), sourceVariable.GetExportSource(), writer);
        else
            WriteContextParameter("$object", writer, context);
    }

    public override IEnumerable<UserRoleIdentifier>? GetAllowedRoles()
    {
        // Returns null unless security is CheckEverything, an empty set when no entity resolves,
        // and otherwise the union of roles from every delete-allowing access rule, with the
        // HashSet removing roles shared by several rules.
        if (GetProject().Security.SecurityLevel != SecurityLevel.CheckEverything) return null;
        var roles = new HashSet<UserRoleIdentifier>();
        var entity = GetSourceEntity();
        if (entity == null) return roles;
        foreach (var accessRule in entity.AccessRules.Where(accessRule => accessRule.AllowDelete))
            roles.AddRange(accessRule.GetAllowedUserRoles());
        return roles;
    }
}
