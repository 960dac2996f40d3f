/*
 * Binds one parameter of a microflow called from a mapping's object-handling step to a value
 * source, and validates that binding. The instance sits inside an IMappingMicroflowCall whose own
 * container is the object mapping element. That element's IsImport flag decides which fields
 * count: import mappings take the value from an element path, with the XML path preferred over the
 * JSON path, while other mappings pick an argument by LevelOfParent. Check stops at the first
 * problem it reports. Persisted properties are backed by UndoAware fields so that edits take part
 * in undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Mappings", "MicroflowCallParameterMappingImpl", SdkName = "Mappings$MappingMicroflowParameter")]
	public sealed class MappingMicroflowParameter : DocumentObject<IMappingMicroflowCall>, IMappingMicroflowParameter
	{
		/// <summary>
		/// Check treats 0, not this default, as a missing argument; -1 is looked up among the
		/// allowed arguments like any other level.
		/// </summary>
		public const int DEFAULT_LEVEL_OF_PARENT = -1;

		private readonly UndoAware<MicroflowParameterIdentifier> _parameterId;
		private readonly UndoAware<int> _levelOfParent;
		private readonly UndoAware<IElementPath> _jsonValueElementPath;
		private readonly UndoAware<IElementPath> _xmlValueElementPath;

		/// <summary>
		/// The call's container is the mapping element, and its IsImport flag switches Check
		/// between its two modes.
		/// </summary>
		private IObjectMappingElement ObjectMappingElement =>
			Container.Container;

		/// <summary>
		/// A non-empty XML path always wins; otherwise the JSON path is returned, and it may itself
		/// be null.
		/// </summary>
		public IElementPath ValueElementPath =>
			XmlValueElementPath.IsNullOrEmpty() ? JsonValueElementPath : XmlValueElementPath;

		private IElementPath GetJsonValueElementPathRuntime()
		{
			// Yields null for non-import elements, so the transient runtime property carries a
			// value only for import mappings.
			return !ObjectMappingElement.IsImport ? null : JsonValueElementPath?.RuntimePath;
		}

		private IElementPath GetXmlValueElementPathRuntime()
		{
			return !ObjectMappingElement.IsImport ? null : XmlValueElementPath?.RuntimePath;
		}

		public void Check(IProblems problems)
		{
			if (ObjectMappingElement.IsImport)
			{
				IMicroflowParameter parameter = ParameterId.Resolve(this);
				// An import parameter needs some value source; without one, no type can be derived
				// and checking stops here.
				if (ValueElementPath.IsNullOrEmpty())
				{
					problems.AddError(ProblemDescriptions.CE0278__MISSING_VALUE_ELEMENT_FOR_PARAMETER_IN_OBJECT_HANDLING_MICROFLOW(parameter.Name)).At(this);
					return;
				}
				// Unknown is the fallback and survives when a parent path finds a parent without
				// an entity, leaving CanBeUsedAs to judge Unknown.
				DataTypesList datatypes = new DataTypesList { DataType.Unknown };
				// Three sources are tried in order: the mapping's own parameter types, then the
				// parent element's entity as an object type, then a value child whose path equals
				// the selected path.
				if (ValueElementPath.IsParameterPath)
				{
					IMappingDocument mapping = ObjectMappingElement.MappingDocument;

					if (!mapping.ParameterDataTypes.Any())
					{
						problems.AddError(ProblemDescriptions.CE0279__PARAMETER_USED_IN_OBJECT_HANDLING_MICROFLOW_WHILE_MAPPING_DOES_NOT_SPECIFY_ONE).At(this);
						return;

					}
					// A mapping may declare several parameter types; the whole list is passed on
					// to CheckType.
					datatypes = mapping.ParameterDataTypes;
				}
				else if (ValueElementPath.IsParentPath)
				{
					IObjectMappingElement parent = ObjectMappingElement.GetAncestor(true, false, false);

					if (parent == null)
					{
						problems.AddError(ProblemDescriptions.CE0280__PARENT_USED_IN_OBJECT_HANDLING_MICROFLOW_WHILE_THIS_MAPPING_ELEMENT_HAS_NO_PARENT).At(this);
						return;
					}
					if (parent.Entity != null)
					{
						datatypes = new DataTypesList{ DataType.Object(parent.Entity) };
					}
				}
				else
				{
					IValueMappingElement valueChild = ObjectMappingElement.ValueChildren.FirstOrDefault(c => c.Path.Equals(ValueElementPath));
					if (valueChild == null)
					{
						problems.AddError(ProblemDescriptions.CE0281__UNKNOWN_VALUE_ELEMENT_SELECTED_FOR_PARAMETER_OF_OBJECT_HANDLING_MICROFLOW(ValueElementPath.LastStep.GetElementName(), parameter.Name)).At(this);
						return;
					}
					datatypes = new DataTypesList { valueChild.DataType };
					// The converter's return type replaces the element's type, so the parameter is
					// checked against the converted value.
					if (valueChild.Converter != null)
					{
						datatypes = new DataTypesList { valueChild.Converter.ReturnType };
					}
				}

				if (!CheckType(datatypes, parameter.Type))
				{
					problems.AddError(ProblemDescriptions.CE0282__MICROFLOW_PARAMETER_OF_TYPE(parameter.Name, parameter.Type.ToString(), datatypes.ToString())).At(this);
					return;
				}
			}
			else
			{
				IList<IMappingArgumentItem> allowedArguments = ObjectMappingElement.GetAllowedArguments();
				IMicroflowParameter parameter = ParameterId.Resolve(this);
				// Level 0 means no argument was chosen for a non-import mapping.
				if (this.LevelOfParent == 0)
				{
					problems.AddError(ProblemDescriptions.CE0283__MISSING_ARGUMENT_FOR_PARAMETER_IN_MICROFLOW_FOR_OBTAINING_OBJECTS(parameter.Name)).At(this);
					return;
				}
				// Takes the first allowed argument at the same level; if none matches, the stored
				// level is reported as invalid.
				IMappingArgumentItem argument = allowedArguments.FirstOrDefault(a => a.LevelOfParent == this.LevelOfParent);
				if (argument == null)
				{
					problems.AddError(ProblemDescriptions.CE0284__INVALID_ARGUMENT_FOR_PARAMETER_IN_MICROFLOW_FOR_OBTAINING_OBJECTS(parameter.Name)).At(this);
					return;
				}
				DataType argumentType = argument.Type;
				// An argument of unknown type passes without a type comparison.
				if (argumentType.IsKnown && !argumentType.CanBeUsedAs(this, parameter.Type))
				{
					problems.AddError(ProblemDescriptions.CE0282__MICROFLOW_PARAMETER_OF_TYPE(parameter.Name, parameter.Type.ToString(), argumentType.ToString())).At(this);
					return;
				}
			}
		}

		/// <summary>
		/// Returns true for an ExecutionState parameter, or when the argument type list reports it
		/// can be used as the parameter type.
		/// </summary>
		private bool CheckType(DataTypesList argumentTypes, DataType parameterType)
		{
			if (parameterType.Kind == DataTypeKind.ExecutionState)
			{
				return true; // executionstate includes entity, string, etc etc, so no requirement
			}
			if (argumentTypes.CanBeUsedAs(this, parameterType))
			{
				return true;
			}
			return false;
		}

		public MappingMicroflowParameter(IMappingMicroflowCall container)
			: base(container)
		{
			// A new binding starts with no parameter, level -1 and both paths null.
			_parameterId = new UndoAware<MicroflowParameterIdentifier>(this, null);
			_levelOfParent = new UndoAware<int>(this, DEFAULT_LEVEL_OF_PARENT);
			_jsonValueElementPath = new UndoAware<IElementPath>(this, null);
			_xmlValueElementPath = new UndoAware<IElementPath>(this, null);
		}

		[ModelProperty("Parameter", RetentionType.Known, SdkName = "parameter", Optional = true)]
		public MicroflowParameterIdentifier ParameterId
		{
			get { return _parameterId.Value; }
			set { _parameterId.Value = value; }
		}

		[ModelProperty("LevelOfParent", RetentionType.Known, SdkName = "levelOfParent")]
		public int LevelOfParent
		{
			get { return _levelOfParent.Value; }
			set { _levelOfParent.Value = value; }
		}

		[ModelProperty("JsonValueElementPath", RetentionType.Model, SdkName = "jsonValueElementPath", Optional = true)]
		public IElementPath JsonValueElementPath
		{
			get { return _jsonValueElementPath.Value; }
			set { _jsonValueElementPath.Value = value; }
		}

		[ModelProperty("XmlValueElementPath", RetentionType.Model, SdkName = "xmlValueElementPath", Optional = true)]
		public IElementPath XmlValueElementPath
		{
			get { return _xmlValueElementPath.Value; }
			set { _xmlValueElementPath.Value = value; }
		}

		/// <summary>
		/// The value element path of models stored before the XML and JSON paths were split; only
		/// the conversions read it.
		/// </summary>
		[ModelProperty("ValueElementPath", RetentionType.AlwaysDefault)]
		public IElementPath OldValueElementPath { get; set; }

		/// <summary>
		/// Transient, so it is computed on each read from the current import state rather than
		/// stored.
		/// </summary>
		[ModelProperty("JsonValueElementPathRuntime", RetentionType.Transient, SdkName = "jsonValueElementPathRuntime")]
		private IElementPath JsonValueElementPathRuntime =>
			GetJsonValueElementPathRuntime();

		[ModelProperty("XmlValueElementPathRuntime", RetentionType.Transient, SdkName = "xmlValueElementPathRuntime")]
		private IElementPath XmlValueElementPathRuntime =>
			GetXmlValueElementPathRuntime();

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Registers the referenced microflow parameter as a usage under the name Parameter.
			addUsage(this, ParameterId, "Parameter", null, null, true, false);
		}
	}
}
