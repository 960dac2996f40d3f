/*
 * Models a retrieve source that follows an association from an object variable already in scope.
 * The start variable name and the association identifier are kept in undo-aware fields. The result
 * type is worked out on demand: the start variable is looked up by name among the container's
 * scope variables. If it holds an object, the helper resolves its entity and the association, then
 * asks the association for the type reached from that entity. Check reports one of three errors in
 * turn: missing settings, a start variable that is not an object, or an entity on neither side of
 * the association.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
  [ModelClassAttribute("Microflows", "AssociationRetrieveSource", SdkName = "Microflows$AssociationRetrieveSource")]
  [UINameAttribute("By association")]
  public sealed class AssociationRetrieveSource : RetrieveSource, IHasUsages, IStorageObject
  {
    public const string DEFAULT_START_VARIABLE_NAME = "";
    /// <summary>
    /// Backing stores for the two model properties; the public properties read and write them only
    /// through Value.
    /// </summary>
    private readonly UndoAware<string> _startVariableName;
    private readonly UndoAware<AssociationIdentifier> _associationId;

    [ModelPropertyAttribute("StartVariableName", RetentionType.Model, SdkName = "startVariableName")]
    public string StartVariableName
    {
      get
      {
        return this._startVariableName.Value;
      }
      set
      {
        this._startVariableName.Value = value;
      }
    }

    [ModelPropertyAttribute("AssociationId", RetentionType.Model, SdkName = "association", Optional = true)]
    public AssociationIdentifier AssociationId
    {
      get
      {
        return this._associationId.Value;
      }
      set
      {
        this._associationId.Value = value;
      }
    }

    public override DataType VariableDataType
    {
      get
      {
        // The match is by exact name among Container.ScopeVariables, and FirstOrDefault gives null
        // when nothing matches.
        Variable variable = ((IEnumerable<Variable>) this.Container.ScopeVariables).FirstOrDefault<Variable>(v => v.Name == this.StartVariableName);
        // A missing or non-object start variable yields DataType.Unknown before the helper is
        // reached, because the helper dereferences the variable's EntityId.
        if (variable == null || !variable.DataType.IsObject)
          return DataType.Unknown;
        return AssociationRetrieveSourceHelpers.GetVariableAssociationDataType((IHasContext) this, (IVariable) variable, this.AssociationId);
      }
    }

    public IEntity Entity
    {
      get
      {
        // Unlike VariableDataType, no IsObject test is made here, so any found variable whose data
        // type carries an EntityId resolves to an entity.
        Variable variable = ((IEnumerable<Variable>) this.Container.ScopeVariables).FirstOrDefault<Variable>(v => v.Name == this.StartVariableName);
        if (variable == null)
          return (IEntity) null;
        EntityIdentifier entityId = ((DataType) variable.DataType).EntityId;
        if (entityId == null)
          return (IEntity) null;
        return entityId.Resolve((IHasContext) this);
      }
    }

    public override void Check(IProblems problems)
    {
      // One error covers a missing start variable, a missing association or both, and the deeper
      // checks are then skipped.
      if (this.StartVariableName == "" || (Identifier) this.AssociationId == (Identifier) null)
      {
        problems.AddError(ProblemDescriptions.CE0018__ASSOCIATION_PROPERTY_REQUIRED_FOR_BY_ASSOCIATION_DATA_SOURCE).At((IDocumentObject) this);
      }
      else
      {
        // Here the variable is found through Container.Container.FindScopeVariable rather than the
        // ScopeVariables list used by the properties.
        Variable variable = this.Container.Container.FindScopeVariable(this.StartVariableName);
        AssociationIdentifier associationId = this.AssociationId;
        IAssociation association = associationId != null ? associationId.Resolve((IHasContext) this) : (IAssociation) null;
        // If the variable is not found or the association does not resolve, this check adds no
        // error.
        if (variable != null && association != null)
        {
          DataType dataType;
          // Unknown types are rejected before Kind is read, and a variable whose kind is not
          // Object also gets CE0019 here.
          if (((DataType) variable.DataType).IsUnknown || ((DataType) (dataType = (DataType) variable.DataType)).Kind != DataTypeKind.Object)
          {
            problems.AddError(ProblemDescriptions.CE0019__VARIABLE_USED_AS_START_POINT_MUST_BE_OF_TYPE_OBJECT).At((IDocumentObject) this);
          }
          else
          {
            dataType = (DataType) variable.DataType;
            IEntity entity = dataType.EntityId.Resolve((IHasContext) this);
            // The entity must sit on the parent or the child side of the association (true is
            // passed to both tests); if the entity does not resolve, no error is added.
            if (entity != null && !entity.IsParentOf(association, true) && !entity.IsChildOf(association, true))
              problems.AddError(ProblemDescriptions.CE0020__VARIABLE_OF_TYPE_NOT_CONNECTED_TO_ASSOCIATION(this.StartVariableName, entity.ToString(), this.AssociationId.ToString())).At((IDocumentObject) this);
          }
        }
      }
    }

    public override void RenameVariable(string oldName, string newName)
    {
      // Only an exact, case-sensitive match of the whole name is renamed.
      if (!(this.StartVariableName == oldName))
        return;
      this.StartVariableName = newName;
    }

    public override IList<string> GetUsedVariables()
    {
      // Returns a one-element list holding the start variable, or an empty list when none is set.
      if (this.StartVariableName != "")
        return ObjectUtil.Singleton<string>(this.StartVariableName);
      return ListUtil.New<string>(new string[0]);
    }

    public AssociationRetrieveSource(RetrieveAction container)
      : base(container)
    {
      // The start variable starts empty and the association starts null, so Check reports CE0018
      // until both are filled in.
      this._startVariableName = new UndoAware<string>((IUndoManagerProvider) this, "", false);
      this._associationId = new UndoAware<AssociationIdentifier>((IUndoManagerProvider) this, (AssociationIdentifier) null, false);
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
      // Reports the association identifier as a usage labelled "Association", with the two
      // trailing flags passed as true and false.
      addUsage((IDocumentObject) this, (IIdentifier) this.AssociationId, "Association", (Func<string>) null, default(Func<bool>), new bool?(true), new bool?(false));
    }

    public override string GetHelpPageName()
    {
      return "retrieve";
    }
  }

  public static class AssociationRetrieveSourceHelpers
  {
    /// <summary>
    /// Expects the start variable's data type to carry an EntityId; VariableDataType only calls
    /// this after confirming the variable is an object.
    /// </summary>
    public static DataType GetVariableAssociationDataType(IHasContext context, IVariable startVariable, AssociationIdentifier associationIdentifier)
    {
      IEntity entity = startVariable.DataType.EntityId.Resolve(context);
      IAssociation association = associationIdentifier.Resolve(context);
      // If either the entity or the association fails to resolve, the result is Unknown; otherwise
      // the association computes the type reached from that entity.
      if (entity == null || association == null)
        return DataType.Unknown;
      return association.GetDataType(entity);
    }
  }
}
