/*
 * Models the list-aggregation step of a flow. It stores an input list name, an attribute, an
 * aggregate function and an output variable name, each in an undo-aware holder so edits can be
 * undone. The output data type is worked out from the function and, for Sum, Minimum and Maximum,
 * from the resolved attribute. Check validates the stored values against the variables in scope
 * and the list's entity. RenameVariable and GetUsedVariables keep the input list reference in step
 * with the enclosing flow, and Edit opens AggregateActionForm inside a transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[UINameAttribute("Aggregate list")]
	[ModelClass("Microflows", "AggregateAction")]
	[AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
	public class AggregateAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IVariableSource, IUseVariable, IUseVariableBase, IHasUsages
	{
		private readonly UndoAware<string> _outputVariableName;

		private readonly UndoAware<AttributeIdentifier> _attribute;

		private readonly UndoAware<string> _inputVariableName;

		private readonly UndoAware<AggregateFunctionEnum> _aggregateFunction;

		/// <summary>
		/// Both names start empty and the function starts as Sum; Check reports the empty names as
		/// missing properties and GetCaption omits an empty input name.
		/// </summary>
		public AggregateAction(ActionActivity container)
			: base(container)
		{
			_outputVariableName = new UndoAware<string>(this, "");
			_aggregateFunction = new UndoAware<AggregateFunctionEnum>(this, AggregateFunctionEnum.Sum);
			_attribute = new UndoAware<AttributeIdentifier>(this);
			_inputVariableName = new UndoAware<string>(this, "");
		}

		[ModelProperty("AggregateVariableName", RetentionType.FormattedString)]
		public string InputVariableName
		{
			get
			{
				return _inputVariableName.Value;
			}
			set
			{
				_inputVariableName.Value = value;
			}
		}

		/// <summary>
		/// Resolved against the project on every access, so it follows the current model;
		/// VariableDataType handles the case where it resolves to null.
		/// </summary>
		private IAttr Attribute => GetProject().Resolve<IAttr>(AttributeId);

		[ModelProperty("Attribute", RetentionType.FormattedString)]
		public AttributeIdentifier AttributeId
		{
			get
			{
				return _attribute.Value;
			}
			set
			{
				_attribute.Value = value;
			}
		}

		[ModelProperty("AggregateFunction", RetentionType.FormattedString)]
		public AggregateFunctionEnum AggregateFunction
		{
			get
			{
				return _aggregateFunction.Value;
			}
			set
			{
				_aggregateFunction.Value = value;
			}
		}

		public void Edit()
		{
			FormSpecUtil.ShowEtoDialogInTransaction(new AggregateActionForm(this), this, "edit aggregate action");
		}

		/// <summary>
		/// The entity of the input list, or null when the list is not in scope or its entity does
		/// not resolve.
		/// </summary>
		public IEntity Entity
		{
			get
			{
				Variable variable = ScopeVariables.FirstOrDefault(v => v.Name == InputVariableName);
				// Only object or list types carry an entity id, so any other type yields null
				// before Resolve is attempted.
				return variable == null || !variable.DataType.IsObjectOrList ? null : variable.DataType.EntityId.Resolve<IEntity>(this);
			}
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			List<MenuItemModel> list = new List<MenuItemModel>();
			Variable variable = GetMicroflow().FindVariable(InputVariableName);
			IEntity entity = ((variable == null) ? null : (variable.DataType.IsObjectOrList ? variable.DataType.EntityId.Resolve<IEntity>(this) : null));
			list.Add(GetGoToEntityItem(entity));
			return list;
		}

		protected override bool? HasRuntimeSideEffect
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Example: Sum with attribute Price on list Orders gives "Take sum of attribute 'Price' in
		/// Orders"; Count on Orders gives "Count Orders"; with no input list only the function
		/// label remains.
		/// </summary>
		public override string GetCaption()
		{
			string text = "";
			switch (AggregateFunction)
			{
			case AggregateFunctionEnum.Sum:
				text = "Take sum";
				break;
			case AggregateFunctionEnum.Average:
				text = "Take average";
				break;
			case AggregateFunctionEnum.Count:
				text = "Count";
				break;
			case AggregateFunctionEnum.Minimum:
				text = "Take minimum";
				break;
			case AggregateFunctionEnum.Maximum:
				text = "Take maximum";
				break;
			}
			if (InputVariableName != "")
			{
				// Count ignores the attribute, so it is left out of the caption even when one is
				// still set.
				if (AggregateFunction != AggregateFunctionEnum.Count && AttributeId != null)
				{
					text = text + " of attribute '" + AttributeId.Name + "' in";
				}
				text = text + " " + InputVariableName;
			}
			return text;
		}

		public override string GetHelpPageName()
		{
			return "aggregate-list";
		}

		[ModelProperty("VariableName", RetentionType.FormattedString)]
		public string VariableName
		{
			get
			{
				return _outputVariableName.Value;
			}
			set
			{
				_outputVariableName.Value = value;
			}
		}

		/// <summary>
		/// Persisted under "Type" but computed, so the stored type is recomputed from the function
		/// and attribute on each read rather than kept separately.
		/// </summary>
		[ModelProperty("Type", RetentionType.Table)]
		protected DataType RuntimeDataType => VariableDataType;

		public DataType VariableDataType
		{
			get
			{
				// Sum, Minimum and Maximum keep the attribute's own type, Count yields Integer and
				// Average yields Decimal; without a resolvable attribute the first three give
				// Unknown.
				switch (AggregateFunction)
				{
				case AggregateFunctionEnum.Sum:
				case AggregateFunctionEnum.Minimum:
				case AggregateFunctionEnum.Maximum:
				{
					IAttr attribute = Attribute;
					if (attribute == null)
					{
						return DataType.Unknown;
					}
					return DataType.FromAttribute(attribute);
				}
				case AggregateFunctionEnum.Count:
					return DataType.Integer;
				case AggregateFunctionEnum.Average:
					return DataType.Decimal;
				default:
					return DataType.Unknown;
				}
			}
		}

		/// <summary>
		/// Reports the selected attribute as used by this action, so a usage search for that
		/// attribute finds it.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			var usages = new UsagesInfo(addUsage);
			usages.AddUsage(this, AttributeId);
		}

		/// <summary>
		/// Errors accumulate rather than stop: missing list, non-list input, attribute not on the
		/// list's entity, missing output name, missing attribute for a non-Count function, and
		/// non-numeric attribute can all be reported together.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (InputVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0012__LIST_PROPERTY_REQUIRED).At(this);
			}
			else
			{
				Variable variable = ScopeVariables.First((Variable v) => v.Name == InputVariableName);
				if (variable.DataType.Kind != DataTypeKind.List)
				{
					problems.AddError(ProblemDescriptions.CE0013__INPUT_VARIABLE_MUST_BE_OF_TYPE_LIST(InputVariableName)).At(this);
				}
				if (AttributeId != null && variable.DataType.IsList)
				{
					IEntity entity = variable.DataType.EntityId.Resolve<IEntity>(this);
					// All is true when no attribute of the entity, own or inherited, equals the
					// resolved attribute, meaning the chosen attribute belongs to some other
					// entity.
					if (entity != null && entity.GetAttributes(includeInherited: true, includeSelf: true).All((IAttr a) => a != Attribute))
					{
						problems.AddError(ProblemDescriptions.CE0226__DOES_NOT_CONTAIN(Description.TypeAndName(entity, false, true), Description.TypeAndName(Attribute, true, true))).At(this);
					}
				}
			}
			if (VariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0014__VARIABLE_PROPERTY_REQUIRED__AGGREGATEACTION).At(this);
			}
			// Count may leave the attribute null; for any other function it is required, and
			// whenever one is set it must be numeric.
			if (AttributeId == null)
			{
				if (AggregateFunction != AggregateFunctionEnum.Count)
				{
					problems.AddError(ProblemDescriptions.CE0015__AGGREGATE_FUNCTION_MUST_SPECIFY_VALID_ATTRIBUTE).At(this);
				}
			}
			else if (!(GetProject().Resolve<IAttr>(AttributeId).Type is NumericAttributeTypeBase))
			{
				problems.AddError(ProblemDescriptions.CE0016__ATTRIBUTE_MUST_BE_OF_TYPE_AUTONUMBER_DECIMAL_INTEGER_OR_LONG).At(this);
			}
		}

		/// <summary>
		/// Only the input list name is rewritten; the output VariableName is not changed here.
		/// </summary>
		public void RenameVariable(string oldName, string newName)
		{
			if (InputVariableName == oldName)
			{
				InputVariableName = newName;
			}
		}

		/// <summary>
		/// An empty input name contributes no used variable rather than an empty string.
		/// </summary>
		public IList<string> GetUsedVariables()
		{
			if (!(InputVariableName == ""))
			{
				return ListUtil.New(InputVariableName);
			}
			return new List<string>();
		}
	}
}
