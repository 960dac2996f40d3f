using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	/// <summary>
	/// Import mapping applied to a call's response, with the variable passed as the mapping's
	/// parameter and the range that limits a list result to one object or a slice.
	/// </summary>
	[ModelClass("Microflows", "ImportMappingCall", OldQualifiedNames = new[] { "Microflows$ImportXmlImportMappingCall" })]
	public class ImportMappingCall : DocumentObject<ResultHandling>, IRangeContainer, IHasUsages
	{
		private readonly UndoAware<ImportMappingIdentifier> _resultMappingId;
		private readonly UndoAware<string> _parameterVariableName;
		private readonly UndoAware<Range> _range;

		public ImportMappingCall(ResultHandling container)
			: base(container)
		{
			// A null mapping id means no mapping is chosen; Check then reports nothing for this
			// call.
			this._resultMappingId = new UndoAware<ImportMappingIdentifier>(this, null);
			this._parameterVariableName = new UndoAware<string>(this, "");
			// A constant range is the default until the user picks another.
			this._range = new UndoAware<Range>(this, new ConstantRange(this));
		}

		[ModelProperty("Range", RetentionType.OwnedNeverShrink)]
		public Range Range
		{
			get { return _range.Value; }
			set { _range.Value = value; }
		}

		public ImportMapping Mapping
		{
			get
			{
				// Goes through ApplyResolve, so a null id is passed to it rather than dereferenced
				// here.
				return this.MappingId.ApplyResolve(this);
			}
		}

		[ModelProperty("ReturnValueMapping", RetentionType.OwnedNeverShrink)]
		public ImportMappingIdentifier MappingId
		{
			get
			{
				return _resultMappingId.Value;
			}
			set
			{
				// Goes through PropDo so the change is recorded as one undoable step with this
				// label.
				UndoManager.PropDo(this, "return value mapping", () =>
				{
					_resultMappingId.Value = value;
				});
			}
		}

		[ModelProperty("ParameterVariableName", RetentionType.OwnedNeverShrink)]
		public string ParameterVariableName
		{
			get { return _parameterVariableName.Value; }
			set
			{
				UndoManager.PropDo(this, "return value mapping parameter variable name", () =>
				{
					_parameterVariableName.Value = value;
				});
			}
		}

		private ResultHandlingConfig Config { get { return Container.Config; } }

		public void RenameVariable(string oldName, string newName)
		{
			if (ParameterVariableName == oldName)
			{
				ParameterVariableName = newName;
			}
			// The range can refer to variables too, so it is renamed even when the parameter does
			// not match.
			Range.RenameVariable(oldName, newName);
		}

		public void CollectUsedVariables(List<string> result)
		{
			if (!string.IsNullOrEmpty(ParameterVariableName))
			{
				result.Add(ParameterVariableName);
			}
			result.AddRange(Range.GetUsedVariables());
		}

		void IHasUsages.CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, MappingId);
		}

		public DataType GetReturnType()
		{
			var result = GetUnrangedReturnType();
			// A list result under a range that is not a list (e.g. first object) becomes a single
			// object of the same entity.
			return !Range.IsList && result.IsList ? DataType.Object(result.EntityId, result.Context) : result;
		}

		// Only a mapping with exactly one root element with an entity gives a typed result; zero
		// or several roots give Unknown.
		public DataType GetUnrangedReturnType()
		{
			var map = MappingId.ApplyResolve(this);
			if (map != null && map.Elements.Count == 1)
			{
				var entity = map.Elements[0].Entity;
				if (entity != null) {
					if (!map.Elements[0].IsMany)
						return DataType.Object(entity);
					else
						return DataType.List(entity);
				}
			}
			return DataType.Unknown;
		}

		public void Check(Problems problems)
		{
			// Without a mapping there is nothing to check, including the range and the config.
			if (MappingId == null)
			{
				return;
			}
			ImportMapping mapping = MappingId.Resolve(this);
			if (Container.StoreInVariable && mapping.Elements.Count != 1)
			{
				problems.AddError("The result of an import mapping with zero or more than one root elements cannot be stored in a variable.").At(this);
			}
			if (mapping.ParameterId != null)
			{
				// Only the empty string counts as "no parameter" here.
				if (ParameterVariableName == "")
				{
					problems.AddError("No parameter specified even though response mapping requires one.").At(this);
				}
				else
				{
					Variable variable = ((MicroFlowObject)((IMicroflowAction)Container.Container).Container).FindScopeVariable(ParameterVariableName);
					if (!variable.DataType.CanBeUsedAs(DataType.Object(mapping.ParameterId, this)))
					{
						problems.AddError("Parameter for response mapping should be of type {0} but is of type {1}.", mapping.ParameterId, variable.DataType).At(this);
					}
				}
			}

			// The reverse case: a parameter chosen for a mapping that takes none.
			if (mapping.ParameterId == null && ParameterVariableName != "")
			{
				problems.AddError("Parameter specified even though response mapping has none.").At(this);
			}

			Config.CheckImportMappingCall(problems, this);
			Range.Check(problems);
		}

		public IList<Variable> ScopeVariables
		{
			get { return Container.ScopeVariables; }
		}

		public bool UseOffset => false;
	}
}
