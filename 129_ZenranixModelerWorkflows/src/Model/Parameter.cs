/*
 * Models the one context parameter of a workflow: an optional entity identifier plus a name that
 * starts as WorkflowContext. The entity identifier drives everything derived here: DataType
 * becomes an object type of that entity or Unknown, Entity resolves it against this object, and
 * Check reports CE1850 when it is missing or CE1860 when the entity is not persistable. Identifier
 * joins the owning workflow's identifier with the current Name, and ParameterIdentifier finds the
 * parameter again through the workflow's single Parameter property.
 */
namespace Zenranix.Modeler.Workflows.Model;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

[SelectableElement]
[ModelClass("Workflows", "Parameter", SdkName = "Workflows$Parameter")]
public sealed class Parameter : DocumentObject<Workflow>, IWorkflowElement, IIdentifiable, INamedDocumentObject, IHasUsages, ICallableDocumentParameter
{
	public const string VARIABLE_NAME = "WorkflowContext";

	public const string DEFAULT_NAME = "WorkflowContext";

	readonly UndoAware<EntityIdentifier> _entityId;
	readonly UndoAware<string> _name;

	[ModelProperty("Entity", RetentionType.Reference, IsPublic = true, Optional = true, SdkName = "entity")]
	public EntityIdentifier EntityId
	{
		get { return _entityId.Value; }
		set { _entityId.Value = value; }
	}

	[ModelProperty("Name", RetentionType.Reference, IsPublic = true, SdkName = "name")]
	public string Name
	{
		get { return _name.Value; }
		set { _name.Value = value; }
	}

	public Workflow GetWorkflow()
	{
		return Container.GetWorkflow();
	}

	public Option<IEntity> Entity
	{
		get
		{
			// A null EntityId skips resolution and hands null to Option.From.
			var entityId = EntityId; return Option.From(entityId == null ? null : entityId.Resolve<IEntity>(this));
		}
	}

	public DataType DataType
	{
		get
		{
			// Built from the identifier alone, so an identifier whose entity cannot be resolved
			// still gives an object type here.
			if (EntityId != null) {
				return DataType.Object(EntityId);
			}
			return DataType.Unknown;
		}
	}



	public bool AllowChanges
	{
		get { return false; }
	}

	public DataType Type
	{
		get { return this.DataType; }
	}

	public bool IsRequired
	{
		// Fixed values that do not depend on the parameter's state.
		get { return true; } // the running instance of a workflow always has a context object
	}

	public Identifier Identifier
	{
		// Rebuilt on every read from the current Name, so renaming the parameter changes its
		// identifier.
		get { return new ParameterIdentifier(GetWorkflow().Identifier, this.Name); }
	}

	internal void Check(IProblems problems)
	{
		// An error is added, at this parameter, only when CheckParameterRef returns a value.
		problems.AddErrorIfHasValue(CheckParameterRef()).At(this);
	}

	Option<ProblemDescription> CheckParameterRef()
	{
		if (EntityId == null) {
			return ProblemDescriptions.CE1850__WORKFLOW_PARAMETER_IS_REQUIRED;
		}
		// Reached only when EntityId is set, and reads the resolved entity straight from
		// Entity.Value.
		return CheckEntity(Entity.Value);
	}

	internal static Option<ProblemDescription> CheckEntity(IEntity entity)
	{
		// The entity must not be null; a persistable entity gives Option.None, any other gives
		// CE1860.
		if (!entity.Persistable) {
			return ProblemDescriptions.CE1860__WORKFLOW_PARAMETER_SHOULD_BE_PERSISTABLE;
		}
		return Option.None;
	}

	public LocalizableString GetCustomDescription(DescriptionType descriptionType)
	{
		// Type gives the bare word "Parameter"; any DescriptionType value not listed throws.
		switch (descriptionType) {
			case DescriptionType.Type:
				return "Parameter";
			case DescriptionType.Instance:
			case DescriptionType.Detailed:
				// Instance and detailed text use the default name, not the current Name.
				return Localizations.I18n("Parameter '{0}'", DEFAULT_NAME);
			default:
				throw new ArgumentOutOfRangeException("descriptionType", descriptionType, null);
		}
	}

	public Parameter(Workflow container) : base(container)
	{
		_entityId = new UndoAware<EntityIdentifier>(this, null);
		// The entity starts as null, so a new parameter fails Check with CE1850 until an entity is
		// set.
		_name = new UndoAware<string>(this, DEFAULT_NAME);
	}

	public void CollectUsages(AddUsageCallback addUsage)
	{
		// Reports the current EntityId under the label "Entity", even when it is null.
		addUsage(this, EntityId, "Entity");
	}
}

[UINameAttribute("Workflow parameter")]
public class ParameterIdentifier : IdentifierWithParent<ParameterIdentifier, Parameter, Workflow>
{
	public ParameterIdentifier(WorkflowIdentifier WorkflowIdentifier, string parameterName) : base(WorkflowIdentifier, parameterName) { }

	protected override IEnumerable<Parameter> GetObjectsInSameScope(Workflow parent)
	{
		// The scope is always a one-element list that holds the workflow's Parameter.
		return new List<Parameter>() { parent.Parameter };
	}

	[FromStorage]
	public static new ParameterIdentifier FromString(string text)
	{
		// Parses stored text with ModuleIdentifier and WorkflowIdentifier given as the enclosing
		// identifier types.
		return Identifier.FromString<ParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(WorkflowIdentifier));
	}
}
