/*
 * Defines the loop source of a for-each loop over a list. It stores two undoable names: the list
 * variable to iterate and the variable that holds each item. The item's data type is derived from
 * the list variable found by name among the container's scope variables. Check reports an error
 * when either name is missing or when the source variable is not a list.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Loops
{
	[UINameAttribute("For each (item in the list)")]
	[ModelClass("Microflows", "IterableList", SdkName = "Microflows$IterableList")]
	public sealed class IterableList : LoopSource, IVariableSource
	{
		public const string SUGGESTED_NAME = "Iterator";
		public const string DEFAULT_LIST_VARIABLE_NAME = "";
		public const string DEFAULT_VARIABLE_NAME = "";

		private readonly UndoAware<string> _listVariableName;
		private readonly UndoAware<string> _variableName;

		public Variable CreateLoopVariable()
		{
			// An empty or null VariableName gives null instead of a variable; otherwise the
			// variable is changeable and typed by VariableDataType.
			return string.IsNullOrEmpty(VariableName) ? null : new Variable(VariableName, VariableDataType, allowChanges: true);
		}

		/// <summary>
		/// Variable used as "iterate over ..." value
		/// </summary>
		public Option<Variable> ListVariable => (Option<Variable>)Container.ScopeVariables.Find(v => v.Name == ListVariableName);
		/// <summary>
		/// A list source gives the object type of the list's entity, for example a list of entity E
		/// gives Object(E); a non-list source or no matching name gives Unknown.
		/// </summary>
		public DataType VariableDataType => ListVariable.Select(x => x.DataType).Select(dataType => dataType.IsList ? DataType.Object(dataType.EntityId) : DataType.Unknown).ValueOrElse(() => DataType.Unknown);
		
		/// <summary>
		/// Only ListVariableName is exposed through a get/set pointer; VariableName is not
		/// included.
		/// </summary>
		internal override IEnumerable<Pointer<string>> Variables => ObjectUtil.Singleton(PointerUtil.New(() => ListVariableName, v => ListVariableName = v));

		internal override void Check(IProblems problems)
		{
			if (string.IsNullOrEmpty(ListVariableName))
				problems.AddError(ProblemDescriptions.CE0099__LOOP_PROPERTY_REQUIRED("Iterate over")).At(Container);
			else
			{
				// This branch runs only when a name is set, and the DataType of the lookup result
				// is read without a null check.
				var listVariable = Container.FindScopeVariable(ListVariableName);
				if (!listVariable.DataType.IsList)
					problems.AddError(ProblemDescriptions.CE0100__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LIST(listVariable.Name, listVariable.DataType.ToString())).At(Container);
			}

			// This check is independent of the list check, so a loop with both names empty reports
			// two errors.
			if (string.IsNullOrEmpty(VariableName))
				problems.AddError(ProblemDescriptions.CE0101__VARIABLE_NAME_PROPERTY_REQUIRED__LOOPEDACTIVITY).At(Container);
		}

		public IterableList(LoopedActivity container) : base(container)
		{
			_listVariableName = new UndoAware<string>(this, DEFAULT_LIST_VARIABLE_NAME);
			_variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME);
		}

		[ModelProperty("ListVariableName", RetentionType.CheckPointFlush, SdkName = "listVariableName")]
		public string ListVariableName
		{
			get { return _listVariableName.Value; }
			set { _listVariableName.Value = value; }
		}

		[ModelProperty("VariableName", RetentionType.CheckPointFlush, SdkName = "variableName")]
		public string VariableName
		{
			get { return _variableName.Value; }
			set { _variableName.Value = value; }
		}
	}
}
