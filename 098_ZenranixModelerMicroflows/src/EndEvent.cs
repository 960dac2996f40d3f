/*
 * Models a microflow end node with an optional return-value expression and a documentation string,
 * both undo-tracked. It takes at most one incoming sequence flow, from its own collection. The
 * expression is required unless the microflow's ReturnType is void. For post-processing, checking,
 * variable listing and usage collection, it is evaluated in a context built from the scope
 * variables and that return type. Each of those steps also forwards to a breakpoint manager shared
 * by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "EndEvent", SdkName="Microflows$EndEvent")]
	public sealed class EndEvent : MicroflowObject, IUseVariables, IEndEvent
	{
		public override bool IsResizable =>false;

		/// <summary>
		/// Resolved on the first Value access and then reused by every EndEvent.
		/// </summary>
		private static readonly Lazy<IBreakpointManager> breakpointManager = new Lazy<IBreakpointManager>(ServiceLocator.ObsoleteResolve<IBreakpointManager>);

		public IMicroflowExpressionContext GetMicroflowExpressionContext()
		{
			// Same context that Postprocess builds inline: the scope variables plus the
			// microflow's ReturnType.
			return GetMicroflow().CreateExpressionContext(ScopeVariables, new[]{GetMicroflow().ReturnType});
		}

		private readonly UndoAware<MicroflowExpression> _returnValue;
		private readonly UndoAware<string> _documentation;

		public const string DEFAULT_DOCUMENTATION = "";
		public EndEvent(IMicroflowObjectCollection container, Location relativeMiddlePoint)
			: base(container, relativeMiddlePoint)
		{
			// Null means no return expression; the property is optional.
			_returnValue = new UndoAware<MicroflowExpression>(this, null);
			_documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
			UndoManager.JustDo(this, () =>
			{
				var size = new Dimensions(20, 20);
				SizeStorage = size;
				return size;
			});
		}

		#pragma warning disable 414    //needed by NewItemService to create a new persistable with only a container
		[UsedImplicitly]
		public EndEvent(IMicroflowObjectCollection container) : this(container, Location.Empty) { }
		#pragma warning restore 414

		[ModelProperty("ReturnValue", RetentionType.Containment, SdkName="returnValue", Optional=true)]
		public MicroflowExpression ReturnValue
		{
			get { return _returnValue.Value; }
			set { _returnValue.Value = value; }
		}

		[ModelProperty("Documentation", RetentionType.Copy, SdkName="documentation")]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { _documentation.Value = value; }
		}

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			SequenceFlow sequenceFlow = flow as SequenceFlow;
			List<SequenceFlow> sequenceFlows = GetIncomingSequenceFlows();
			if (sequenceFlow?.Origin != null)
			{
				// Caps incoming sequence flows at one. Example: with flow F already attached, a
				// new flow G is refused; re-validating F itself passes.
				if (sequenceFlows.Count > 0 && sequenceFlows[0] != sequenceFlow)
					return false;

				if (sequenceFlow.Origin.Container != Container)
					return false;

				// Reached when the list is empty or its first entry is this flow; any further
				// entry from the same origin still causes rejection.
				return sequenceFlows.All(incomingFlow => incomingFlow == flow || incomingFlow.Origin != flow.Origin);
			}

			// Annotation flows and sequence flows without an origin are accepted unconditionally.
			return true;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			return false;
		}

		public string GetExpressionSummary()
		{
			// Returns the empty string when there is no return value.
			if (ReturnValue == null)
				return "";
			if (ReturnValue.IsEnumerationValue)
				return ReturnValue.GetEnumerationValueName();
			if (ReturnValue.IsVariable || ReturnValue.IsToken)
				return ReturnValue.ToString().Trim();

			// Other expressions show verbatim only if short. Example: "1 + 2" (5 chars) is
			// returned as is; "$Order/Total * 2" (16 chars) becomes "Expression".
			var returnValueAsString = ReturnValue.ToString().Trim();
			if (returnValueAsString.Length <= 10)
				return returnValueAsString;

			return "Expression";
		}

		public void Postprocess()
		{
			// Skipped when no return value is set; the breakpoint manager is post-processed in
			// either case.
			if (ReturnValue != null)
				ReturnValue.PostProcess(GetMicroflow().CreateExpressionContext(ScopeVariables, new[] { GetMicroflow().ReturnType }));
			breakpointManager.Value.Postprocess(this);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			// Collects return-value usages through the public CollectUsages, then adds the
			// breakpoint manager's usages.
			this.CollectUsages(addUsage);
			breakpointManager.Value.CollectUsages(addUsage, this);
		}

		public override void Check(IProblems problems)
		{
			// A missing return value is an error only for non-void microflows; for void ones any
			// expression present is not checked here.
			if (GetMicroflow().ReturnType.Kind != DataTypeKind.Void)
			{
				if (ReturnValue != null)
					ReturnValue.Check(this, problems, "");
				else
					problems.AddError(ProblemDescriptions.CE0067__VARIABLE_PROPERTY_REQUIRED__ENDEVENT).At(this);
			}

			// Checked separately from the return value, so one end event can report both errors.
			if (ContainerInternal.Container is LoopedActivity)
			{
				problems.AddError(ProblemDescriptions.CE0068__END_EVENTS_CANNOT_BE_PLACED_INSIDE_LOOP).At(this);
			}

			breakpointManager.Value.Check(this, problems);
		}

		#region IUseVariables Members

		public IEnumerable<Pointer<string>> Variables
		{
			get
			{
				// The pointer lets callers replace the expression through the ReturnValue setter.
				// Variables used by breakpoints are appended after those of the return value.
				return MicroflowExpression.GetVariables(this, PointerUtil.New(() => ReturnValue, v => { ReturnValue = v; })).Concat(breakpointManager.Value.GetVariables(this));
			}
		}

		#endregion

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			if (ReturnValue != null)
			{
				// Usages are labelled "Return value".
				ReturnValue.CollectUsages(addUsage, this, "Return value");
			}
		}

		public override string GetHelpPageName()
		{
			return "end-event";
		}
	}
}
