/*
 * Models a microflow action that calls one action of a consumed app service. It keeps an undoable
 * identifier for that action, a list of parameter mappings and an optional result variable. The
 * identifier is resolved against the model each time it is read. State is worked out from which
 * resolution step fails, and Description, CanShowAppService, the images and Check all read from
 * it. Each setter goes through UndoManager.PropDo, so every change is one undoable step. The
 * public constructor sets the identifier before it builds the mappings, because the mappings come
 * from the resolved action's parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
  [ModelClass("Microflows", "AppServiceCallAction")]
  public class AppServiceCallAction : MicroflowAction, ILegacyEditableMicroflowAction, IAppServiceCallAction, IHasUsages
  {
    private readonly UndoAware<AppServiceActionIdentifier> _appServiceActionId;
    private readonly UndoAware<bool> _useVariable;
    private readonly UndoAware<string> _variableName;

    /// <summary>
    /// Registers itself as the container's action when a container is given, then starts with no
    /// action id, an empty mapping list, UseVariable on and an empty variable name.
    /// </summary>
    private AppServiceCallAction(ActionActivity container)
      : base(container)
    {
      if (container != null)
        container.Action = this;

      _appServiceActionId = new UndoAware<AppServiceActionIdentifier>(this, null, false);
      DbParameterMappings = new UndoAwareList<AppServiceActionParameterMapping>(this, false);
      _useVariable = new UndoAware<bool>(this, true, false);
      _variableName = new UndoAware<string>(this, string.Empty, false);
    }

    public AppServiceCallAction([NotNull] ActionActivity container, [NotNull] AppServiceActionIdentifier appServiceActionId)
      : this(container)
    {
      // The identifier must be set first, because BuildParameterMappings resolves it and returns
      // without adding anything if it does not resolve.
      AppServiceActionId = appServiceActionId;
      BuildParameterMappings();
    }

    /// <summary>
    ///   Gets or sets the application service identifier.
    /// </summary>
    [ModelProperty("AppServiceAction", RetentionType.Bind)]
    public AppServiceActionIdentifier AppServiceActionId
    {
      get { return _appServiceActionId.Value; }
      set
      {
        UndoManager.PropDo(this, "app service", () =>
        {
          _appServiceActionId.Value = value;
        });
      }
    }

    public IAppServiceAction AppServiceAction
    {
      // Resolved on every read, so the result follows the current model; State treats a null
      // result as the action being removed.
      get { return this.AppServiceActionId.Resolve<IAppServiceAction>(this); }
    }

    [ModelProperty("ParameterMappings", RetentionType.Bind)]
    public UndoAwareList<AppServiceActionParameterMapping> DbParameterMappings { get; }

    public IEnumerable<AppServiceActionParameterMapping> ParameterMappings
    {
      get { return DbParameterMappings; }
    }

    [ModelProperty("UseReturnVariable", RetentionType.Bind)]
    public bool UseVariable
    {
      get { return _useVariable.Value; }
      set
      {
        UndoManager.PropDo(this, "use return variable", () =>
        {
          _useVariable.Value = value;
        });
      }
    }

    [ModelProperty("ResultVariableName", RetentionType.Bind)]
    public string VariableName
    {
      get { return _variableName.Value; }
      set
      {
        UndoManager.PropDo(this, "variable name", () =>
        {
          _variableName.Value = value;
        });
      }
    }

    /// <inheritdoc/>
    [NotNull]
    public override Image Image
    {
      // Falls back to the base image whenever the identifier does not resolve to an action.
      get { return AppServiceAction?.Image ?? base.Image; }
    }

    /// <inheritdoc/>
    [NotNull]
    public override Image ImageForEditor
    {
      get { return AppServiceAction?.Image ?? base.ImageForEditor; }
    }

    public DataType VariableDataType
    {
      get
      {
        var appServiceAction = AppServiceAction;
        return appServiceAction?.ReturnType ?? DataType.Unknown;
      }
    }

    public bool IsVariableNameRequired
    {
      // A name is required only when UseVariable is set and the resolved return type is a value;
      // Check and Variable both rely on this.
      get { return VariableDataType.IsValue && UseVariable; }
    }

    public bool CanUseVariable
    {
      get { return VariableDataType.IsValue; }
    }

    public string VariableDataTypeAsString
    {
      get { return VariableDataType.ToString(); }
    }

    [CanBeNull]
    public IConsumedAppService AppService
    {
      get
      {
        // The service is found through the parent id of the action id, and the result is null when
        // no action id is set.
        var actionId = this.AppServiceActionId;
        var serviceId = actionId?.ParentId;
        return serviceId?.Resolve<IConsumedAppService>(this);
      }
    }

    public AppServiceCallActionState State
    {
      get
      {
        // The order matters: a resolvable action counts as Valid before the service is looked at.
        // Only when the action fails does service resolution tell ServiceRemoved apart from
        // ActionRemoved.
        if (AppServiceActionId == null)
          return AppServiceCallActionState.NoAction;

        if (AppServiceAction != null)
          return AppServiceCallActionState.Valid;

        if (AppService == null)
          return AppServiceCallActionState.ServiceRemoved;

        return AppServiceCallActionState.ActionRemoved;
      }
    }

    public bool CanShowAppService
    {
      // Each comparison reads State again, which repeats the resolution.
      get { return State == AppServiceCallActionState.Valid || State == AppServiceCallActionState.ActionRemoved; }
    }

    public string Description
    {
      get
      {
        // The identifier is non-null in the Valid and removed states, so its names can be read
        // there; NoAction falls through to the empty string.
        switch (State)
        {
          case AppServiceCallActionState.Valid:
            return "Action '" + AppServiceActionId.Name + "' from App Service '" + AppServiceActionId.ParentId.Name + "'";
          case AppServiceCallActionState.ActionRemoved:
          case AppServiceCallActionState.ServiceRemoved:
            return "Action '" + AppServiceActionId.Name + "' from App Service '" + AppServiceActionId.ParentId.Name + "' is not available anymore";
        }

        return string.Empty;
      }
    }

    public void OpenAppService()
    {
      // AppService is null in the NoAction and ServiceRemoved states, which CanShowAppService
      // excludes.
      AppService.Edit();
    }

    public void BuildParameterMappings()
    {
      var appServiceAction = AppServiceAction;
      if (appServiceAction == null)
        return;

      // For each parameter of the resolved action, a new mapping is appended. It copies the
      // argument of the first existing mapping with the same parameter id, if there is one, so
      // expressions already entered carry over.
      foreach (var parameter in appServiceAction.Parameters)
      {
        AppServiceActionParameterMapping formerParameterMapping = ParameterMappings.FirstOrDefault(m => m.ParameterId == parameter.Identifier);
        AppServiceActionParameterMapping newParameterMapping = CreateParameterMapping(parameter.Identifier, formerParameterMapping);
        AddParameterMapping(newParameterMapping);
      }
    }

    private AppServiceActionParameterMapping CreateParameterMapping(AppServiceActionParameterIdentifier parameterIdentifier, AppServiceActionParameterMapping sourceParameterMapping)
    {
      // The argument is copied from the source mapping before the parameter id is set; with no
      // source, the argument keeps the mapping's default.
      var appServiceActionParameterMapping = new AppServiceActionParameterMapping(this);
      if (sourceParameterMapping != null)
        appServiceActionParameterMapping.Argument = sourceParameterMapping.Argument;

      appServiceActionParameterMapping.ParameterId = parameterIdentifier;
      return appServiceActionParameterMapping;
    }

    private void AddParameterMapping(AppServiceActionParameterMapping parameterMapping)
    {
      DbParameterMappings.Add(parameterMapping);
    }

    void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));

    void CollectUsages(UsagesInfo usages)
    {
      // Records the action id and, when it is set, the parent service id as usages, then adds
      // whatever the return data type refers to.
      usages.AddUsage(this, this.AppServiceActionId);

      if (this.AppServiceActionId != null)
        usages.AddUsage(this, this.AppServiceActionId.ParentId);

      VariableDataType.CollectUsages(usages.Add, this);
    }

    /// <inheritdoc/>
    public override void Check(IProblems problems)
    {
      // Errors are attached to this action; a missing variable name is reported only when
      // IsVariableNameRequired holds.
      if (this.AppServiceActionId == null)
        problems.AddError(ProblemDescriptions.CE0175__NO_APP_SERVICE_ACTION_SELECTED).At(this);

      if (IsVariableNameRequired && string.IsNullOrEmpty(VariableName))
        problems.AddError(ProblemDescriptions.CE0049__NO_VARIABLE_NAME_SPECIFIED).At(this);

      // Each mapping adds its own problems to the same collection.
      foreach (var parameterMapping in DbParameterMappings)
        parameterMapping.Check(problems);
    }

    public void Edit()
    {
      var viewParameters = new ViewParameters();
      // The editor view receives this action under the class name as its key.
      viewParameters.AddParameter(nameof(AppServiceCallAction), this);
      ViewFactory.CreateView(ViewType.AppServiceCallActionEditor, viewParameters);
    }

    public override string GetCaption()
    {
      if (this.AppServiceActionId != null)
        return "Call '" + this.AppServiceActionId.Name + "'";

      return "Call App Service action";
    }

    [NotNull]
    public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
    {
      return new List<MenuItemModel>();
    }

    public VariableDefinition Variable
    {
      get
      {
        // Returns null unless a name is required. The pointer reads and writes through
        // VariableName, so renames made through the definition stay undoable.
        return IsVariableNameRequired
          ? VariableDefinition.New(PointerUtil.New(() => VariableName, v => VariableName = v), VariableDataType)
          : null;
      }
    }

    public void RenameVariable(string oldName, string newName)
    {
      // Only argument expressions are rewritten; mappings without an argument are skipped.
      foreach (var parameterMapping in this.DbParameterMappings)
      {
        if (parameterMapping.Argument != null)
          parameterMapping.Argument = parameterMapping.Argument.RenameVariable(oldName, newName);
      }
    }

    public IList<string> GetUsedVariables()
    {
      var list = new List<string>();
      // Collects the referred variables of every argument in mapping order, keeping duplicates as
      // they are returned.
      foreach (var parameter in this.DbParameterMappings)
      {
        if (parameter.Argument != null)
          list.AddRange(parameter.Argument.GetReferredVariables());
      }
      return list;
    }
  }
}
