/*
 * Models a delete action that removes the object or list held in a named variable, with an
 * undo-aware flag for refreshing the client. Check validates in order: a variable must be named,
 * it must not be one of the microflow's predefined variables, and GetVariableProblem must accept
 * it. GetVariableProblem requires an object or list type whose entity allows deletion. The deleted
 * name is exposed through IRemovesFromScope, and the before-delete event handlers of the
 * variable's entity are listed as applicable. When the action is inserted into a nanoflow,
 * refreshing is switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
  [ModelClassAttribute("Microflows", "DeleteAction", SdkName = "Microflows$DeleteAction")]
  [AllowedFlowsAttribute(AllowedIn.Microflows | AllowedIn.Nanoflows)]
  [UINameAttribute("Delete object(s)")]
  public sealed class DeleteAction : MicroflowAction, IUseVariable, IUseVariableBase, IHasUsages, IStorageObject, IRemovesFromScope, IRefreshInClient
  {
    public const string DEFAULT_DELETE_VARIABLE_NAME = "";
    public const bool DEFAULT_REFRESH_IN_CLIENT = false;
    private readonly UndoAware<string> _deleteVariableName;
    private readonly UndoAware<bool> _refreshInClient;

    public override bool HasClientSideEffect
    {
      get
      {
        // The action has a client-side effect exactly when it refreshes the client.
        return this.RefreshInClient;
      }
    }

    string IRemovesFromScope.VariableName
    {
      get
      {
        return this.DeleteVariableName;
      }
    }

    public static bool IsDataTypeValid(DataType dataType)
    {
      // Only object and list types are accepted.
      if (!dataType.IsObject)
        return dataType.IsList;
      return true;
    }

    public Option<ProblemDescription> GetVariableProblem(Variable deleteVariable)
    {
      // The type is checked first, so capability lookup happens only for objects and lists.
      if (!DeleteAction.IsDataTypeValid((DataType)deleteVariable.DataType))
        return ProblemDescriptions.CE0041__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT_OR_LIST(deleteVariable.Name, ((DataType)deleteVariable.DataType).ToString());
      EntityIdentifier entityId = deleteVariable.DataType.EntityId;
      // The capability falls back to Success when the entity identifier is null or does not
      // resolve, so only an entity reporting CanUseDeleteAction as failed produces CE5118.
      Zenranix.Modeler.Utility.Result canDelete = (entityId == null ? new Zenranix.Modeler.Utility.Result?() : entityId.Resolve((IHasContext) this)?.Capabilities.CanUseDeleteAction) ?? Zenranix.Modeler.Utility.Result.Success();
      if (canDelete.Failed)
      {
        string name = deleteVariable.Name;
        string str = deleteVariable.DataType.ToString();
        string errorMessage = (string) canDelete.ErrorMessage;
        return ProblemDescriptions.CE5118__VARIABLE_TYPE_CANNOT_BE_DELETED(name, str, errorMessage);
      }
      return Option.None;
    }

    public override void Check(IProblems problems)
    {
      if (this.DeleteVariableName == "")
      {
        problems.AddError(ProblemDescriptions.CE0040__OBJECT_OR_LIST_PROPERTY_REQUIRED).At((IDocumentObject) this);
      }
      else
      {
        // The enclosing microflow's predefined variables are reserved; this is tested by name
        // before any scope lookup.
        if (this.GetMicroflow().PredefinedVariables.Any<Variable>(v => v.Name == this.DeleteVariableName))
        {
          problems.AddError(ProblemDescriptions.CE0058__CANNOT_DELETE_RESERVED_OBJECT(this.DeleteVariableName)).At((IDocumentObject) this);
        }
        else
        {
          Variable deleteVariable = this.Container.FindScopeVariable(this.DeleteVariableName);
          // The problem, if any, is added through ProblemsUtil and anchored on this action.
          ProblemsUtil.AddErrorIfHasValue(problems, this.GetVariableProblem(deleteVariable)).At((IDocumentObject) this);
        }
      }
    }

    public void RenameVariable(string oldName, string newName)
    {
      // Only an exact, case-sensitive match of the whole name is renamed.
      if (!(this.DeleteVariableName == oldName))
        return;
      this.DeleteVariableName = newName;
    }

    public IList<string> GetUsedVariables()
    {
      List<string> stringList = new List<string>();
      // Returns an empty list when no variable is named.
      if (this.DeleteVariableName != "")
        stringList.Add(this.DeleteVariableName);
      return (IList<string>) stringList;
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
      // The usage is the entity of the deleted variable's type, with an empty label and both
      // trailing flags set to true.
      addUsage((IDocumentObject) this, (IIdentifier) this.GetVariableType(this.DeleteVariableName).EntityId, "", (Func<string>) null, (Func<bool>) null, new bool?(true), new bool?(true));
    }

    public override LocalizableString GetCaption()
    {
      // For example, with no variable the caption is "Delete"; a list variable Items gives "Delete
      // objects in 'Items'", and an object variable gives "Delete 'Items'".
      if (string.IsNullOrEmpty(this.DeleteVariableName))
        return Localizations.I18nWithContext("Delete", this.LocalizationContext);
      if (this.GetVariableType(this.DeleteVariableName).IsList)
        return Localizations.I18nWithContext("Delete objects in '{0}'", this.LocalizationContext, (object) this.DeleteVariableName);
      return Localizations.I18nWithContext("Delete '{0}'", this.LocalizationContext, (object) this.DeleteVariableName);
    }

    public override void OnPostInsert()
    {
      base.OnPostInsert();
      // The base hook runs first; only nanoflows then switch RefreshInClient on.
      if (!(this.GetDocument() is Nanoflow))
        return;
      this.RefreshInClient = true;
    }

    protected override IEnumerable<EventHandler> ComputeApplicableEventHandlers()
    {
      // Only before-delete handlers of the deleted variable's entity are considered.
      return MicroflowActionUtil.ComputeApplicableEventHandlers(new EventType[1]
      {
        EventType.EventBeforeDelete
      }, MicroflowActionUtil.FindEntityOfVariableType((IUseVariable) this, this.DeleteVariableName));
    }

    public DeleteAction(ActionActivity container)
      : base(container)
    {
      // Defaults are no variable and no client refresh.
      this._deleteVariableName = new UndoAware<string>((IUndoManagerProvider) this, "", false);
      this._refreshInClient = new UndoAware<bool>((IUndoManagerProvider) this, false, false);
    }

    [ModelPropertyAttribute("DeleteVariableName", RetentionType.Model, SdkName = "deleteVariableName")]
    public string DeleteVariableName
    {
      get
      {
        return this._deleteVariableName.Value;
      }
      set
      {
        this._deleteVariableName.Value = value;
      }
    }

    [ModelPropertyAttribute("RefreshInClient", RetentionType.Model, SdkName = "refreshInClient")]
    public bool RefreshInClient
    {
      get
      {
        return this._refreshInClient.Value;
      }
      set
      {
        this._refreshInClient.Value = value;
      }
    }
    
    public override string GetHelpPageName()
    {
      // Help page name for delete actions.
      return "deleting-objects";
    }
  }
}
