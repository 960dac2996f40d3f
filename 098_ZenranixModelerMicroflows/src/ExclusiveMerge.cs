/*
 * Defines a resizable merge node, 40 by 40 at creation. It accepts any incoming flow and at most
 * one outgoing sequence flow; annotation flows may never leave it. GatherMissingFlows reports one
 * missing flow while no outgoing sequence flow exists. Check and RenameVariable have empty bodies.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[Utility.UIName("Merge")]
	[ModelClass("Microflows", "ExclusiveMerge", SdkName="Microflows$ExclusiveMerge")]
	public sealed class ExclusiveMerge : MicroflowObject, ICopyable, IDeletable, IUseVariable
	{
		public override bool IsResizable =>true;

		public ExclusiveMerge(IMicroflowObjectCollection container, Location relativeMiddlePoint)
			: base(container, relativeMiddlePoint)
		{
			UndoManager.JustDo(this, () =>
			{
				var size = new Dimensions(40, 40);
				SizeStorage = size;
				return size;
			});
		}

		#pragma warning disable 414    //needed by NewItemService to create a new persistable with only a container
		[UsedImplicitly]
		private ExclusiveMerge(IMicroflowObjectCollection container) : this(container, Location.Empty) { }
		#pragma warning restore 414

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			// Any number and kind of incoming flows is allowed, so several branches can join here.
			return true;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			// Annotation flows cannot start from a merge.
			if (flow is AnnotationFlow)
				return false;

			var sequenceFlows = GetOutgoingSequenceFlows(false, false);
			// The flow being validated may already be in the list. Example: with outgoing flow F,
			// re-validating F passes, but a new flow G is refused because the single entry is not
			// G.
			return sequenceFlows.Count == 0 || (sequenceFlows.Count == 1 && sequenceFlows[0] == flow);
		}

		public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
		{
			List<MissingMicroflowObjectFlow> missingFlows = new List<MissingMicroflowObjectFlow>();
			// Returns one entry when no outgoing sequence flow exists, otherwise an empty list.
			if (GetOutgoingSequenceFlows(true, false).Count == 0)
				missingFlows.Add(new MissingMicroflowObjectFlow());
			return missingFlows;
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
		}

		public override void Check(IProblems problems)
		{
		}

		/// <summary>
		/// Does nothing; the class stores no variable name that a rename could update.
		/// </summary>
		public void RenameVariable(string oldName, string newName)
		{
		}

		public override string GetHelpPageName()
		{
			return "merge";
		}
	}
}
