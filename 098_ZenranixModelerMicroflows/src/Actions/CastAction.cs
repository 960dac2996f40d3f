/*
 * Models a cast activity that must come directly after an object-type decision. The output type is
 * not stored. It is derived from the inheritance case on the incoming flows. The variable it reads
 * is the split variable of the decision that the first incoming flow starts from. Check reports a
 * missing output name or wrong placement, and OnPostInsert fills in a unique output name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "CastAction", SdkName = "Microflows$CastAction")]
	[UIName("Cast")]
	[AllowedFlowsAttribute(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
	public sealed class CastAction : MicroflowAction, IVariableSource, IUseVariable
	{
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

		private readonly UndoAware<string> _outputVariableName;

		[ModelProperty("VariableName", RetentionType.Modified, SdkName="outputVariableName")]
		public string OutputVariableName
		{
			get { return _outputVariableName.Value; }
			set { _outputVariableName.Value = value; }
		}
		
		
		protected override bool? HasRuntimeSideEffect => false;


		public DataType VariableDataType
		{
			get
			{
				var result = DataType.Unknown;
				if (Container != null)
				{
					// Collects the InheritanceCase values from all incoming flows. The type is
					// known only when exactly one such case exists and it names an entity. Zero
					// cases, two cases, or a case without a ValueId give DataType.Unknown.
					var objectTypeForCases = Container.GetIncomingSequenceFlows().SelectMany(flow => flow.CaseValues).OfType<InheritanceCase>().ToList();
					if ((objectTypeForCases.Count == 1) && (objectTypeForCases[0].ValueId != null))
					{
						result = DataType.Object(objectTypeForCases[0].ValueId);
					}
				}
				return result;
			}
		}

		public void RenameVariable(string oldName, string newName)
		{
		}

		public IList<string> GetUsedVariables()
		{
			var variables = new List<string>();
			var sequenceFlows = Container.GetIncomingSequenceFlows();
			if (sequenceFlows.Count > 0)
			{
				// Only the first incoming flow's origin is examined. A split with an empty
				// variable name contributes nothing, so the list stays empty.
				if (sequenceFlows[0].Origin is InheritanceSplit splitOperation && splitOperation.SplitVariableName != "")
				{
					variables.Add(splitOperation.SplitVariableName);
				}
			}
			return variables;
		}
		
		/// <summary>
		/// Explicit mapping so that IVariableSource callers read and write the same undo-aware
		/// OutputVariableName.
		/// </summary>
		string IVariableSource.VariableName
		{
			get { return OutputVariableName; }
			set { OutputVariableName = value; }
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			if (string.IsNullOrEmpty(OutputVariableName))
			{
				problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED).At(this);
			}

			var sequenceFlows = Container.GetIncomingSequenceFlows();
			// Only the first incoming flow counts. Neither check returns early, so both errors can
			// be reported together.
			if (!sequenceFlows.Any() || !(sequenceFlows[0].Origin is InheritanceSplit))
			{
				problems.AddError(ProblemDescriptions.CE0030__CAST_ACTION_MUST_DIRECTLY_FOLLOW_OBJECT_TYPE_DECISION).At(this);
			}
		}

		public override void OnPostInsert()
		{
			base.OnPostInsert();

			if (string.IsNullOrEmpty(OutputVariableName))
			{
				// The generated name, based on "ObjectName", is assigned through
				// UndoManager.JustDo on the owning microflow.
				UndoManager.JustDo(GetMicroflow(), () => OutputVariableName = GetMicroflow().GetUniqueVariableName("ObjectName"));
			}
		}

		public CastAction(ActionActivity container)
			: base(container)
		{
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		public override string GetHelpPageName()
		{
			return "cast-object";
		}
	}
}
