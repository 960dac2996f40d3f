/*
 * Models one parameter of a REST operation and validates it against the operation that contains
 * it. Its name, stored type, parameter kind, linked microflow parameter and description are each
 * held in an UndoAware wrapper created in the constructor. Both Check overloads go through
 * CheckProblems. CheckProblems runs the name, data type and parameter kind checks against the
 * earlier parameters, then adds microflow, path and body checks depending on the operation's
 * state. SetMicroflowParameterId links a microflow parameter and can also fill in an empty name or
 * an unknown type from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[SelectableElement]
	[ModelClass("Rest", "RestOperationParameter", SdkName = "Rest$RestOperationParameter", IndependentProperties = true)]
	public sealed class RestOperationParameter : DocumentObject<IRestParameterContainer>, ICheckable, IStorageObject, INamedDocumentObject, IDocumentObject, IUndoManagerProvider, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, INamedObject, IHasUsages
	{
		/// <summary>
		/// Starts with an empty name, no microflow link, an UnknownType, Query kind and an empty
		/// description, so a fresh parameter fails both the name check and the data type check
		/// until it is filled in.
		/// </summary>
		public RestOperationParameter(IRestParameterContainer container) : base(container)
		{
			_name = new UndoAware<string>(this, DEFAULT_NAME);
			_microflowParameterId = new UndoAware<MicroflowParameterIdentifier>(this, null);
			_type = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
			_parameterType = new UndoAware<RestOperationParameterType>(this, DEFAULT_PARAMETER_TYPE);
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
		}

		public IRestParameterContainer Operation
		{
			get
			{
				return base.Container;
			}
		}

		/// <summary>
		/// Name of the parameter.
		/// </summary>
		[ModelProperty("Name", RetentionType.Rename, SdkName = "name")]
		public string Name
		{
			get { return _name.Value; }
			set { _name.Value = value; }
		}

		public DataType DataType
		{
			get { return this.Type.ToDataType(); }
			// The new storage is built by the current storage's FromDataType and assigned through
			// Type, so it also gets this parameter as its container.
			set { this.Type = this.Type.FromDataType(value); }
		}

		[ModelProperty("MicroflowParameter", RetentionType.Rename, SdkName = "microflowParameter", Optional = true)]
		public MicroflowParameterIdentifier MicroflowParameterId
		{
			get { return _microflowParameterId.Value; }
			set { _microflowParameterId.Value = value; }
		}

		public IMicroflowParameter MicroflowParameter
		{
			// Check treats an identifier that is set but resolves to null as a microflow parameter
			// that no longer exists.
			get { return MicroflowParameterId.Resolve(this); }
		}

		public string MicroflowParameterName
		{
			// Null when no microflow parameter is linked.
			get { return MicroflowParameterId?.Name; }
		}

		[ModelProperty("Type", RetentionType.Full, SdkName = "type")]
		public DataTypeStorage Type
		{
			get { return _type.Value; }
			set
			{
				if (value == null)
				{
					// Type can never be null, because DataType and the checks call methods on it
					// without a null guard.
					throw new ArgumentNullException(nameof (value));
				}
				_type.Value = value;
				// The storage is pointed back at this parameter after it is stored.
				value.Container = this;
			}
		}

		[ModelProperty("DataType", RetentionType.Computed, SdkName = "dataTypeRuntime")]
		private string DataTypeRuntime
		{
			get
			{
				// A computed value: the SDK gets the data type in its storage string form, not the
				// Type storage object.
				return GetDataTypeRuntime();
			}
		}

		[ModelProperty("ParameterType", RetentionType.Rename, SdkName = "parameterType")]
		public RestOperationParameterType ParameterType
		{
			get { return _parameterType.Value; }
			set { _parameterType.Value = value; }
		}

		private bool IsImportMappingParameter
		{
			get
			{
				// Only a Path parameter can supply the import mapping's parameter. When it does,
				// CheckMicroflowParameter does not require it to be linked to a microflow
				// parameter.
				if (ParameterType != RestOperationParameterType.Path)
				{
					return false;
				}
				return Operation.ImportMapping?.HasParameter ?? false;
			}
		}

		[ModelProperty("Description", RetentionType.Full, SdkName = "description")]
		public string Description
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}

		public string ExampleQuery
		{
			// For a parameter named "id" this yields "id={id}".
			get { return Name + "={" + Name + "}"; }
		}

		/// <summary>
		/// Body allows only String, Binary, Object and List; Form allows those plus the primitive kinds below;
		/// Query, Path and other types get only the primitive kinds.
		/// </summary>
		public IEnumerable<DataTypeKind> AllowedKinds => KindsOfParameterType.Where(IsDataTypeKindAllowed);

		/// <summary>
		/// A further filter on the kinds, set by the editor that creates the parameter so that this
		/// parameter's own kind check agrees with the editor's; by default every kind passes.
		/// </summary>
		public Func<DataTypeKind, bool> IsDataTypeKindAllowed { get; set; } = _ => true;

		/// <summary>
		/// Worked results: Body gives String, Binary, Object, List; Form gives those four plus the
		/// five primitive kinds (nine in all); Query, Path and any other kind give only the five
		/// primitive kinds.
		/// </summary>
		private IEnumerable<DataTypeKind> KindsOfParameterType
		{
			get
			{
				switch (ParameterType)
				{
					case RestOperationParameterType.Body :
					case RestOperationParameterType.Form :
						yield return DataTypeKind.String;
						yield return DataTypeKind.Binary;
						yield return DataTypeKind.Object;
						yield return DataTypeKind.List;
						break;
				}
				
				if (ParameterType != RestOperationParameterType.Body)
				{
					yield return DataTypeKind.Boolean;
					yield return DataTypeKind.Enumeration;
					yield return DataTypeKind.DateTime;
					yield return DataTypeKind.Float;
					yield return DataTypeKind.Integer;
				}
			}
		}

		private string GetDataTypeRuntime()
		{
			return this.DataType.ToStorage();
		}

		public Result Check()
		{
			// Only the first problem is returned. The missing microflow parameter message is
			// appended last, so it surfaces only when no other check failed.
			List<LocalizableString> problems = this.CheckProblems().Select(p => p.Item1.Message).ToList();
			if (MicroflowParameterId != null && MicroflowParameter == null)
			{
				problems.Add(
					Localizations.I18n("Microflow parameter '{0}' no longer exists",
						MicroflowParameterId.Name));
			}
			return problems.Any() ? Result.Failure(problems.First()) : Result.Success();
		}
		
		public void Check(IProblems problemsInfo)
		{
			// Each problem is reported as an error and attached to every document object that
			// takes part in it.
			foreach ((ProblemDescription problemDescription, IList<IDocumentObject> references) in this.CheckProblems())
			{
				problemsInfo.AddError(problemDescription)
					.AtMany(references);
			}
		}

		public IEnumerable<RestOperationParameter> PreviousSiblings
		{
			get {
				// Compares by reference, so the result is the parameters that come before this one
				// in container order. Duplicate checks use it so that only the later of two
				// clashing parameters is flagged.
				return Operation.Parameters.TakeWhile(p => p != this);
			}
		}

		private IEnumerable<(ProblemDescription, IList<IDocumentObject>)> CheckProblems()
		{
			List<(ProblemDescription, IList<IDocumentObject>)> problems =
				new List<(ProblemDescription, IList<IDocumentObject>)>();
			// Materialized once and shared by the name, parameter kind and microflow checks.
			List<RestOperationParameter> previousSiblings = PreviousSiblings.ToList();
			Option<ProblemDescription> error1 = CheckName(previousSiblings);
			if (error1.HasValue)
			{
				problems.Add((error1.Value, new List<IDocumentObject> {this}));
			}
			
			Option<ProblemDescription> error2 = CheckDataType();
			if (error2.HasValue)
			{
				problems.Add((error2.Value, new List<IDocumentObject> {this}));
			}

			Option<ProblemDescription> error3 = CheckParameterType(previousSiblings);
			if (error3.HasValue)
			{
				problems.Add((error3.Value, new List<IDocumentObject> {this}));
			}

			// Microflow link checks apply only when the operation has a microflow.
			if (Operation.Microflow != null)
			{
				problems.AddRange(CheckMicroflowParameter(previousSiblings));
			}

			if (ParameterType == RestOperationParameterType.Path)
			{
				problems.AddRange(this.CheckPathParameter());
			}

			if (ParameterType == RestOperationParameterType.Body)
			{
				problems.AddRange(this.CheckBodyProblems());
			}

			return problems;
		}

		public void SetMicroflowParameterId(MicroflowParameterIdentifier microflowParameterId)
		{
			this.MicroflowParameterId = microflowParameterId;
			// Passing null clears the link but leaves the name and type as they are.
			if (microflowParameterId != null)
			{
				// Only an empty name is replaced; a name the user typed is kept.
				if (string.IsNullOrEmpty(Name))
				{
					this.Name = microflowParameterId.Name;
				}
				if (!DataType.IsKnown)
				{
					// If the linked parameter cannot be resolved, the current (unknown) type is
					// kept.
					this.DataType = this.MicroflowParameter?.Type ?? this.DataType;
				}
			}
		}

		public Option<ProblemDescription> CheckName()
		{
			// Compares with every other parameter, not just the earlier ones, so both members of a
			// duplicate pair get the error here.
			return CheckName(Operation.Parameters.Where(p => p != this));
		}
		
		private Option<ProblemDescription> CheckName(IEnumerable<RestOperationParameter> siblings)
		{
			// Tested in order: empty name, then curly braces, then a case-insensitive clash, so
			// "Id" and "ID" count as duplicates. Only the first failure is returned.
			if (string.IsNullOrEmpty(Name))
			{
				return ProblemDescriptions.CE0725__NAME_CANNOT_BE_EMPTY;
			}
			else if (Name.Any(c => c == '{' || c == '}'))
			{
				return ProblemDescriptions.CE0726__YOU_CANNOT_USE_CURLY_BRACES_IN_NAME_OF_PARAMETER;
			}
			else if (siblings.Any(item =>
				         string.Equals(this.Name, item.Name, StringComparison.OrdinalIgnoreCase)))
			{
				return ProblemDescriptions.CE6546__PARAMETER_NAMED_ALREADY_EXISTS(this.Name);
			}
			else
			{
				return Option.None;
			}
		}

		public Option<ProblemDescription> CheckDataType()
		{
			// Tested in order: unknown type, then a non-primitive on a kind other than Body or
			// Form, then kinds outside AllowedKinds (which also applies IsDataTypeKindAllowed),
			// then a Form object that cannot be used as a FileDocument object.
			if (this.DataType.IsUnknown)
			{
				return ProblemDescriptions.CE0845__PLEASE_ENTER_TYPE_FOR_PARAMETER_NAME(Name);
			}
			else if (this.ParameterType != RestOperationParameterType.Body && this.ParameterType != RestOperationParameterType.Form &&
			    !this.DataType.IsPrimitive)
			{
				return ProblemDescriptions.CE0847__PARAMETERTYPE_PARAMETER_NAME_HAS_TYPE_DATATYPE(Name, DataType.ToString(), ParameterType.ToString());
			}
			else if (!this.AllowedKinds.Contains(this.DataType.Kind))
			{
				return ProblemDescriptions.CE0846__PARAMETER_NAME_HAS_TYPE_DATATYPE_WHICH_NOT_SUPPORTED(Name, DataType.ToString());
			}
			else if (ParameterType == RestOperationParameterType.Form &&
			         !this.DataType.IsPrimitive &&
			         !this.DataType.CanBeUsedAs(this, DataType.Object(SystemModule.FileDocumentId)))
			{
				return ProblemDescriptions.CE6698__FORM_PARAMETER_FILE_DOCUMENT_OR_PRIMITIVE;
			}
			else
			{
				return Option.None;
			}
		}
		
		public Option<ProblemDescription> CheckParameterType(IReadOnlyCollection<RestOperationParameter> previousSiblings)
		{
			// Only earlier parameters are checked, so with two Path parameters and a mapping that
			// expects a parameter, the second one gets the error.
			if (Operation.ImportMapping != null && Operation.ImportMapping.HasParameter &&
			    ParameterType == RestOperationParameterType.Path)
			{
				if (previousSiblings.Any(p => p.ParameterType == RestOperationParameterType.Path))
				{
					return ProblemDescriptions.CE0727__YOU_CANNOT_HAVE_MORE_THAN_ONE_PATH_PARAMETER_WHEN_IMPORT_MAPPING_EXPECTS_PARAMETER;
				}
			}

			// At most one Body parameter; again the later one is flagged.
			if (ParameterType == RestOperationParameterType.Body)
			{
				if (previousSiblings.Any(p => p.ParameterType == RestOperationParameterType.Body))
				{
					return ProblemDescriptions.CE0728__REST_OPERATION_CANNOT_HAVE_MORE_THAN_ONE_BODY_PARAMETER;
				}
			}
			return Option.None;
		}
		
		private IEnumerable<(ProblemDescription, IList<IDocumentObject>)> CheckPathParameter()
		{
			// The path parameter's data type must equal the type the import mapping's parameter
			// expects; the error points at both objects.
			if (Operation.ImportMapping != null && Operation.ImportMapping.HasParameter &&
			    DataType != Operation.ImportMapping.ParameterDataType)
			{
				yield return (ProblemDescriptions.CE6536__PARAMETER_HAS_TYPE_BUT_MAPPING_EXPECTS_TYPE(
						Name,
						DataType.ToString(),
						Operation.ImportMapping.ParameterDataType.ToString()),
					new List<IDocumentObject> {this, Operation.ImportMapping});
			}

			// The name must be among the operation's ParametersInPath.
			if (!Operation.ParametersInPath.Contains(Name))
			{
				yield return (
					ProblemDescriptions.CE6537__PATH_PARAMETER_DOES_NOT_APPEAR_IN_THE_PATH(Name, Operation.Path),
					new List<IDocumentObject> {this});
			}
		}

		private IEnumerable<(ProblemDescription, IList<IDocumentObject>)> CheckMicroflowParameter(IReadOnlyCollection<RestOperationParameter> previousSiblings)
		{
			// An unlinked parameter is an error unless it feeds the import mapping.
			if (MicroflowParameterId == null && !IsImportMappingParameter)
			{
				yield return (
					ProblemDescriptions.CE6538__PARAMETER_IS_NOT_PASSED_TO_A_MICROFLOW_PARAMETER(this.Name),
					new List<IDocumentObject> {this, Operation.Microflow});
			}

			IMicroflowParameter microflowParameter = this.MicroflowParameter;
			if (microflowParameter != null)
			{
				// The operation parameter's type must match the microflow parameter's type
				// exactly.
				if (microflowParameter.Type != this.DataType)
				{
					yield return (
						ProblemDescriptions.CE6539__PARAMETER_HAS_TYPE_IN_OPERATION_BUT_TYPE_IN_MICROFLOW(
							Name,
							DataType.ToString(),
							microflowParameter.Type.ToString()),
						new List<IDocumentObject> {this, Operation.Microflow});
				}

				// Finds the first earlier parameter linked to the same microflow parameter, so a
				// second parameter feeding it is flagged and named against the first.
				RestOperationParameter existingParameterWithSameMicroflowParameter =
					previousSiblings.FirstOrDefault(p =>
						p.MicroflowParameterId == this.MicroflowParameterId);
				if (existingParameterWithSameMicroflowParameter != null)
				{
					yield return(
						ProblemDescriptions
							.CE6540__MICROFLOW_PARAMETER_ALREADY_GETS_ITS_VALUE_FROM_OPERATION_PARAMETER(
								microflowParameter.Name,
								existingParameterWithSameMicroflowParameter.Name),
						new List<IDocumentObject>
						{
							this
						});
				}
			}
		}

		private IEnumerable<(ProblemDescription, IList<IDocumentObject>)> CheckBodyProblems()
		{
			// Without an import mapping id the body must be usable as a FileDocument. Otherwise
			// one problem is yielded and yield break skips the mapping checks. If an id is set but
			// ImportMapping is null, nothing is yielded.
			if (Operation.ImportMappingId == null)
			{
				if (!DataType.CanBeUsedAs(this, SystemModuleDataTypes.FileDocumentType))
				{
					yield return (ProblemDescriptions.CE6541__REST_SERVICE_OPERATION_WITH_BODY_PARAMETER_NEEDS_IMPORT_MAPPING,
						new List<IDocumentObject>
							{this, Operation.Microflow});

					yield break;
				}
			}

			if (Operation.ImportMapping != null)
			{
				// Object and list mismatches are exclusive branches; the entity comparison runs
				// only when neither applies.
				if (DataType.IsObject && !Operation.ImportMapping.SupportsObjectReturnType)
				{
					yield return (ProblemDescriptions.CE6542__IMPORT_MAPPING_RETURNS_LIST_BUT_BODY_PARAMETER_IS_OBJECT,
						new List<IDocumentObject> {this, Operation.ImportMapping, Operation.Microflow});
				}
				else if (DataType.IsList && !Operation.ImportMapping.SupportsListReturnType)
				{
					yield return (ProblemDescriptions.CE6543__IMPORT_MAPPING_RETURNS_OBJECT_BUT_BODY_PARAMETER_SHOULD_BE_LIST,
						new List<IDocumentObject> {this, Operation.ImportMapping, Operation.Microflow});
				}
				else
				{
					// The mapping's entity is taken from its first root element; with no root
					// element there is nothing to compare.
					IEntity mappingEntity = Operation.ImportMapping.RootMappingElements.FirstOrDefault()?.Entity;
					IEntity entityType = this.DataType.EntityId.Resolve(this);
					bool entityIsFileDocument =
						entityType?.IsSpecializationOf(Operation.GetProject().Resolve(SystemModule.FileDocumentId)) ?? false;
					// The mapped entity must be the parameter's entity or a specialization of it;
					// an unresolvable entity on either side skips the check.
					if (mappingEntity != null && entityType != null &&
					    !mappingEntity.IsSpecializationOf(entityType))
					{
						// For a FileDocument entity the message adds that using no mapping is also
						// an option.
						string explainMappingOption = entityIsFileDocument ? " or no mapping since it's a file document." : string.Empty;
						
						// The same "List of " prefix is used for both sides of the message.
						string listString = DataType.IsList ? "List of " : "";
						
						yield return (
							ProblemDescriptions.CE6544__IMPORT_MAPPING_RETURNS_BUT_MICROFLOW_EXPECTS(
								listString,
								mappingEntity.FullName, 
								listString,
								entityType.FullName, 
								explainMappingOption), 
							new List<IDocumentObject>
								{this, Operation.ImportMapping, Operation.Microflow});
					}
				}
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Records the microflow parameter link as a usage of this parameter.
			addUsage(this, MicroflowParameterId, "Microflow parameter");
		}
		
		/// <summary>
		/// Defaults applied by the constructor; an empty name fails CheckName.
		/// </summary>
		public const string DEFAULT_NAME = "";
		public const RestOperationParameterType DEFAULT_PARAMETER_TYPE = RestOperationParameterType.Query;
		public const string DEFAULT_DESCRIPTION = "";

		/// <summary>
		/// Each property's value lives in its own UndoAware wrapper, created once in the
		/// constructor.
		/// </summary>
		private readonly UndoAware<string> _name;
		private readonly UndoAware<MicroflowParameterIdentifier> _microflowParameterId;
		private readonly UndoAware<DataTypeStorage> _type;
		private readonly UndoAware<RestOperationParameterType> _parameterType;
		private readonly UndoAware<string> _description;
	}
}
