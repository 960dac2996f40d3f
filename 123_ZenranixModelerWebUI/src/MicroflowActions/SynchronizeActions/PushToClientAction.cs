/*
 * Models a microflow activity that sends an object or list variable to the device. It stores only
 * the variable's name. It resolves that name against the enclosing container's scope to find the
 * variable and its entity, and Check validates the choice. The caption, the checks and the
 * IUseVariables pointer all read the same undo-aware name, so a rename through the pointer also
 * changes the caption.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.MicroflowActions.SynchronizeActions
{
  [UINameAttribute("Synchronize to device")]
  [AllowedFlows(AllowedIn.Microflows)]
  [ModelClass("Microflows", "PushToClientAction", SdkName = "Microflows$PushToClientAction")]
  public sealed class PushToClientAction : MicroflowAction, IUseVariables, IUseVariableBase
  {
    public const string DEFAULT_DATA_VARIABLE_NAME = "";
    private readonly UndoAware<string> _dataVariableName;

    /// <summary>
    /// Falls back to the base caption while no variable is chosen; for a variable named Orders the
    /// caption reads Synchronize 'Orders' to device.
    /// </summary>
    public override string GetCaption() => string.IsNullOrEmpty(this.DataVariableName) ? base.GetCaption() : Localizations.I18nWithContext("Synchronize '{0}' to device", "Microflow activity", this.DataVariableName);

    public override void Check(IProblems problems)
    {
      // The checks run in order: an empty name stops all further checks, then the variable must be
      // of object or list type, and only then is its entity inspected.
      if (this.DataVariableName == "")
      {
        problems.AddError(ProblemDescriptions.CE0040__OBJECT_OR_LIST_PROPERTY_REQUIRED).At(this);
      }
      else
      {
        if (!this.GetVariable().DataType.IsObjectOrList)
        {
          problems.AddError(ProblemDescriptions.CE6789__SHOULD_BE_OBJECT_OR_LIST).At(this);
        }
        else
        {
          IEntity entity = this.GetEntity();
          // A non-persistable entity returns early, so the remote-file and sync-mode errors are
          // not added on top of it; those two later checks are independent of each other and can
          // both be reported.
          if (!entity.Persistable)
          {
            problems.AddError(ProblemDescriptions.CE6788__CANNOT_PUSH_NON_PERSISTABLE_ENTITIES_TO_CLIENT(this.DataVariableName)).At(this);
            return;
          }
          if (entity.IsRemoteFileEntity)
            problems.AddError(ProblemDescriptions.CE6801__CANNOT_PUSH_EXTERNAL_FILE_ENTITIES_TO_CLIENT(this.DataVariableName)).At(this);
          if (OfflineUtil.IsEntityWithSyncMode(entity, OfflineEntitySyncMode.Online))
            problems.AddError(ProblemDescriptions.CE6799__CANNOT_PUSH_ONLINE_ENTITIES_TO_CLIENT(this.DataVariableName)).At(this);
        }
      }
    }

    private Variable GetVariable() => this.Container.FindScopeVariable(this.DataVariableName);

    public IEntity GetEntity()
    {
      Variable variable = this.GetVariable();
      // Returns null when no scope variable has this name; otherwise it resolves the entity from
      // the variable's data type, relative to the container.
      return variable == null ? null : IdentifierUtil.Resolve<IEntity>(variable.DataType.EntityId, this.Container);
    }

    /// <summary>
    /// Together with HasRuntimeSideEffect below, this marks the action as affecting the client but
    /// not the runtime.
    /// </summary>
    public override bool HasClientSideEffect => true;

    protected override bool? HasRuntimeSideEffect => new bool?(false);

    /// <summary>
    /// Exposes the name as a getter and setter pair, so code working through IUseVariables can read
    /// the name or replace it.
    /// </summary>
    IEnumerable<Pointer<string>> IUseVariables.Variables => new List<Pointer<string>>()
    {
      PointerUtil.New<string>( () => this.DataVariableName,  v => this.DataVariableName = v)
    };

    public override string GetHelpPageName() => "synchronize-to-device";

    public PushToClientAction(ActionActivity container)
      : base(container)
    {
      // Starts with the empty name, which Check reports as a missing object or list.
      this._dataVariableName = new UndoAware<string>(this, "");
    }

    [ModelProperty("DataVariableName", RetentionType.Always, SdkName = "dataVariableName")]
    public string DataVariableName
    {
      get => this._dataVariableName.Value;
      set => this._dataVariableName.Value = value;
    }
  }
}
