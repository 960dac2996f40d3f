/*
 * Stored reference to an entity reached by a chain of association steps, which it holds and
 * becomes the container of. The destination is the last step's destination, and ToPath maps each
 * step to a path step in order.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.DomainModels.Refs
{
	[UINameAttribute("Entity")]
	[ModelClass("DomainModels", "IndirectEntityRef", SdkName = "DomainModels$IndirectEntityRef")]
	public sealed class IndirectEntityRef : EntityRef
	{
		private readonly IList<EntityRefStep> steps;

		public override EntityIdentifier DestinationEntityId
		{
			get
			{
				// Last() throws InvalidOperationException when there are no steps, which is the
				// state the implicitly used constructor creates.
				return steps.Last().DestinationEntityId;
			}
		}

		public override EntityPath ToPath()
		{
			return new StepsEntityPath(steps.Select(step => step.ToPath()).ToList());
		}

		public IndirectEntityRef(IDocumentObject container, IEnumerable<EntityRefStep> steps)
			: base(container)
		{
			// Copies the incoming sequence, so later changes to the caller's sequence do not
			// affect this reference.
			this.steps = new List<EntityRefStep>(steps);
			foreach (EntityRefStep element in Steps)
			{
				// Makes this reference the container of each step through UndoManager.JustDo.
				UndoManager.JustDo(this, () => element.Container = this);
			}
		}

		[UsedImplicitly]
		private IndirectEntityRef(IDocumentObject container)
			: this(container, new EntityRefStep[0])
		{
		}

		[ModelProperty("Steps", RetentionType.SERIALIZED, SdkName="steps", IsPublic = true)]
		public IList<EntityRefStep> Steps
		{
			get { return steps; }
		}
	}
}
