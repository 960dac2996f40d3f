/*
 * Models a microflow activity that calls a named action of a consumed OData service. The service
 * reference, action name, parameter mappings, result variable and included associations are all
 * held in undo-aware fields, so each edit can be undone. Each read resolves the service id to a
 * service and finds the action in its schema by matching Name, so SchemaAction follows renames and
 * contract changes. Check and IsAligned compare the stored mappings and variable type against that
 * schema action, and a missing or unsupported schema action counts as unaligned. The variable name
 * and type together decide whether the activity declares a result variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using IDocumentObject = Zenranix.Modeler.Common.IDocumentObject;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Represents a microflow action that calls an external action (i.e. action exposed via a
	/// shared OData service).
	/// </summary>
	[ModelClass("Microflows", "CallExternalAction", SdkName = "Microflows$CallExternalAction", IndependentProperties = true)]
	[UIName("Call external action")]
	[AllowedFlows(AllowedIn.Microflows)]
	public sealed class CallExternalAction : MicroflowAction, IMaybeVariableSource, IHasIncludedAssociations, IDocumentObject, IUndoManagerProvider
	{
		public const string DEFAULT_NAME = "";
		public const string DEFAULT_VARIABLE_NAME = "";

		internal static LocalizableString CAPTION = LocalizableDescription.Type(typeof(CallExternalAction));
		/// <summary>
		/// Uses the base caption while no action name is set; otherwise the caption names the
		/// action, so Name Foo gives Call Foo.
		/// </summary>
		public override string GetCaption()
		{
			if (string.IsNullOrEmpty(Name))
			{
				return base.GetCaption();
			}
			return Localizations.I18nWithContext("Call {0}", "Microflow activity", Name);
		}
		/// <summary>
		/// Starts out null, which Check reports as a missing required property.
		/// </summary>
		private readonly UndoAware<ConsumedODataServiceIdentifier> _consumedODataServiceId;

		[ModelProperty(
			"ConsumedODataService",
			RetentionType.StoreAsValue,
			SdkName = "consumedODataService",
			Optional = true)]
		public ConsumedODataServiceIdentifier ConsumedODataServiceId
		{
			get => _consumedODataServiceId.Value;
			set => _consumedODataServiceId.Value = value;
		}

		[CanBeNull]
		public ConsumedODataService? ConsumedODataService
		{
			get
			{
				var serviceId = ConsumedODataServiceId;
				// A null id returns null without attempting resolution.
				return serviceId == null ? null : IdentifierUtil.Resolve(serviceId, this);
			}
		}

		[CanBeNull]
		public DataContract.Schema.IAction? SchemaAction
		{
			get
			{
				var service = ConsumedODataService;
				// Matches the action by exact name in the resolved service's schema. Yields null
				// when the service does not resolve or no action has this name, and the first
				// match wins if names repeat.
				return service?.Schema.Actions.FirstOrDefault(a => a.Name == Name);
			}
		}

		public RemoteEntitySourceDocument RemoteEntitySourceDocument => ConsumedODataService;
		public string RemoteActionName => Name;

		private readonly UndoAware<string> _name;

		/// <summary>
		/// The name of the action to consume.
		/// </summary>
		[ModelProperty("Name", RetentionType.StoreAsValue, SdkName = "name")]
		public string Name
		{
			get => _name.Value;
			set => _name.Value = value;
		}

		private readonly UndoAwareList<ExternalActionParameterMapping> parameterMappings;

        /// <summary>
		/// Mappings for the parameters of the action call.
		/// </summary>
		[ModelProperty("ParameterMappings", RetentionType.StoreAsValue, SdkName = "parameterMappings", Mergeable = true)]
		public IList<ExternalActionParameterMapping> ParameterMappings => parameterMappings;
		/// <summary>
		/// Sets the mapping's container to this activity before adding it, so mappings built
		/// without an owner become owned here.
		/// </summary>
		public void AddParameter(ExternalActionParameterMapping parameterMapping)
		{
			parameterMapping.Container = this;
			ParameterMappings.Add(parameterMapping);
		}

		private readonly UndoAware<string> _variableName;

		/// <summary>
		/// The name of the variable.
		/// </summary>
		[ModelProperty("VariableName", RetentionType.StoreAsValue, SdkName = "variableName")]
		public string VariableName
		{
			get => _variableName.Value;
			set => _variableName.Value = value;
		}

		private readonly UndoAware<DataTypeStorage> _variableDataType;

		/// <summary>
		/// Persisted form of the result type. The setter rejects null and makes this activity the
		/// container of the new storage.
		/// </summary>
		[ModelProperty("VariableDataType", RetentionType.StoreAsPart, SdkName = "variableDataType")]
		private DataTypeStorage VariableDataTypeStorage
		{
			get => _variableDataType.Value;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				_variableDataType.Value = value;
				value.Container = this;
			}
		}
		
		public Common.DataType VariableDataType
		{
			get => VariableDataTypeStorage.ToDataType();
			// Converts through the current storage and assigns the result through the storage
			// setter, so the container is set on whatever storage comes back.
			set => VariableDataTypeStorage = DataTypeStorageUtil.FromDataType(VariableDataTypeStorage, value);
		}
		
		/// <summary>
		/// Calculated rather than stored: serializes the current data type to its storage string on
		/// every read.
		/// </summary>
		[ModelProperty("VariableDataTypeRuntime", RetentionType.CalculatedProperty, SdkName = "variableDataTypeRuntime")]
		private string VariableDataTypeRuntime => GetVariableDataTypeRuntime();

		private string GetVariableDataTypeRuntime() => VariableDataTypeStorage.ToDataType().ToStorage();

		private readonly UndoAwareList<IncludedAssociation> includedAssociations;

		/// <summary>
		/// Associations that should be included while retrieving data.
		/// </summary>
		[ModelProperty("IncludedAssociations", RetentionType.StoreAsValue, SdkName = "includedAssociations")]
		public IList<IncludedAssociation> IncludedAssociations => includedAssociations;


		/// <summary>
		/// Reports problems with this action: missing service or name, an action that is not in
		/// the contract or not supported, and parameters or a return type that are not aligned
		/// with the contract.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// Each test adds its error independently, so one activity can report several problems.
			// For example, an unknown action name adds the not-in-contract error and also fails
			// both alignment checks, because SchemaAction is null.
			if (ConsumedODataServiceId == null)
			{
				problems.AddError(ProblemDescriptions.CE0166__PROPERTY_REQUIRED("Consumed OData service")).At(this);
			}
			if (String.IsNullOrEmpty(Name))
			{
				problems.AddError(ProblemDescriptions.CE0166__PROPERTY_REQUIRED("Name")).At(this);
			}
			else if (SchemaAction == null)
			{
				problems.AddError(ProblemDescriptions.CE7251__ACTION_NOT_IN_CONTRACT(ConsumedODataServiceId?.ToString(), Name)).AtProperty(this, nameof(Action));
			}
			// Only true when a schema action exists and is marked unsupported; the first support
			// reason, if any, is put into the message.
			if (SchemaAction?.PlatformSupport.IsSupported == false)
			{
				var firstReason = SchemaAction.PlatformSupport.Reasons.FirstOrDefault()?.Description;
				problems.AddError(ProblemDescriptions.CE7255__ACTION_NOT_SUPPORTED(Name, ConsumedODataServiceId?.ToString(), firstReason)).AtProperty(this, nameof(Action));
			}
			if (!AreParametersAligned)
			{
				problems.AddError(ProblemDescriptions.CE7252__ACTION_PARAMETERS_UNALIGNED(Name)).At(this);
			}
			if (!IsReturnTypeAligned)
			{
				problems.AddError(ProblemDescriptions.CE7269__ACTION_RETURN_TYPE_UNALIGNED(Name)).At(this);
			}
            // A variable name combined with a Void type is an error, and the attached task clears
            // the name.
            if (!string.IsNullOrEmpty(VariableName) && VariableDataType == Common.DataType.Void)
			{
                problems.AddError(ProblemDescriptions.CE7270__ACTION_RETURNS_NOTHING).At(this).AddTasks(this.UpdateAction("use return variable", () => VariableName = null));
			}
        }

		/// <summary>
		/// Whether the action needs to be rewritten to import the current contract.
		/// </summary>
		public bool IsAligned => AreParametersAligned && IsReturnTypeAligned;

		/// <summary>
		/// True only for a supported schema action whose mappings match its parameters: equal
		/// counts, every mapping aligned on its own, and every schema parameter name present among
		/// the mappings.
		/// </summary>
		private bool AreParametersAligned
		{
			get
			{
				if (SchemaAction?.PlatformSupport.IsSupported != true)
				{
					return false;
				}
				if (ParameterMappings.Count != SchemaAction.Parameters.Count)
				{
					return false;
				}
				if (ParameterMappings.Any(p => !p.IsAligned))
				{
					return false;
				}
				return SchemaAction.Parameters.Select(p => p.Name).All(name => ParameterMappings.Any(pm => pm.ParameterName == name));
            }
		}

		/// <summary>
		/// Unsupported or missing actions are unaligned. With no schema return type, only a Void
		/// variable type is aligned. A consistent variable type must be reported as aligned by the
		/// schema's mapped return type, while an inconsistent variable type is accepted here.
		/// </summary>
		private bool IsReturnTypeAligned
		{
			get
			{
				if (SchemaAction?.PlatformSupport.IsSupported != true)
				{
					return false;
				}
				if (SchemaAction.ReturnType == null)
				{
					return VariableDataType.IsVoid;
				}

				if (VariableDataType.IsConsistent(this))
				{
					return SchemaAction.ReturnType.ZenranixType?.IsAlignedWith(VariableDataType, this, ConsumedODataServiceId) == true;
				}

				return true;
            }
		}

        /// <summary>
        /// Declares a variable only when a name is set. The pointer reads and writes VariableName,
        /// so a rename made through the variable updates this activity.
        /// </summary>
        public VariableDefinition? Variable
        {
			get
			{
				if (!string.IsNullOrEmpty(VariableName))
				{
					return VariableDefinition.New(PointerUtil.New(() => VariableName, v => VariableName = v), VariableDataType);
				}
				return null;
			}
		}

		/// <summary>
		/// Objects suggest the entity name and lists append List, so entity Order gives OrderList;
		/// other types get Variable. An object without an entity id yields null.
		/// </summary>
		public string SuggestedVariableName
		{
			get
			{
				if (VariableDataType.IsObject)
					return VariableDataType.EntityId?.Name;
				if (VariableDataType.IsList)
					return $"{VariableDataType.EntityId?.Name}List";
				return "Variable";
			}
		}

		/// <summary>
		/// Resolves the entity of the variable's data type, or null when the type carries no entity
		/// id.
		/// </summary>
		public IEntity? Entity
		{
			get
			{
				var entityId = VariableDataType.EntityId;
				return entityId == null ? null : IdentifierUtil.Resolve(entityId, this);
			}
		}

		/// <summary>
		/// Starts with no service, the default names, empty mapping and association lists, and an
		/// Unknown variable type owned by this activity.
		/// </summary>
		public CallExternalAction(ActionActivity container) : base(container)
		{
			_consumedODataServiceId = new UndoAware<ConsumedODataServiceIdentifier>(this, null, false);
			_name = new UndoAware<string>(this, DEFAULT_NAME, false);
			parameterMappings = new UndoAwareList<ExternalActionParameterMapping>(this);
			_variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME, false);
			_variableDataType = new UndoAware<DataTypeStorage>(this, new UnknownType(this), false);
			includedAssociations = new UndoAwareList<IncludedAssociation>(this);
		}

		/// <summary>
		/// Reports the consumed service as a usage of this activity.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ConsumedODataServiceId, "Consumed OData Service");
		}

        public override string GetHelpPageName()
        {
            return "call-external-action";
        }
    }
}
