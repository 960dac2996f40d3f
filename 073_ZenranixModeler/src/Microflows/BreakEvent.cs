/*
 * Models a fixed 20 by 20 break marker, drawn as two concentric orange circles. It accepts
 * annotation flows, and sequence flows only from objects in its own collection. It never accepts
 * outgoing flows, so a path stops here. Check reports CE0025 unless the collection holding the
 * event belongs to a looped activity.
 */
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "BreakEvent")]
	public sealed class BreakEvent : MicroflowObject, ICopyable
	{
		public static int DEFAULT_WIDTH = 20;

		public static int DEFAULT_HEIGHT = 20;

		/// <summary>
		/// Built from the width and height fields when the type is initialised; changing those
		/// fields later does not change it.
		/// </summary>
		public static Size DEFAULT_SIZE = new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);

		public BreakEvent(IMicroflowObjectCollection container, Location position) : base(container, position, BreakEvent.DEFAULT_SIZE)
		{
		}

		[UsedImplicitly]
		public BreakEvent(IMicroflowObjectCollection container) : this(container, Location.Empty)
		{
		}

		/// <summary>
		/// Annotation flows are always accepted. A sequence flow needs an origin that is already
		/// set and that lives in the same collection as this event; flows from another collection,
		/// and flows with no origin, are refused.
		/// </summary>
		public override bool AcceptsIncomingFlow(Flow flow)
		{
			AnnotationFlow annotationFlow = flow as AnnotationFlow;
			if (annotationFlow != null)
			{
				return true;
			}
			SequenceFlow sequenceFlow = flow as SequenceFlow;
			if (sequenceFlow == null || sequenceFlow.Origin == null)
			{
				return false;
			}
			IMicroflowObject origin = sequenceFlow.Origin;
			return origin.Container == base.Container;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			return false;
		}

		public override string GetHelpPageName()
		{
			return "break-event";
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy<BreakEvent>(this, this.Container, typeof(MicroflowObjectCollection));
		}

		public override void Check(IProblems problems)
		{
			// The container of the collection holding this event is its owning element, and only a
			// looped activity is allowed there.
			object obj = this.ContainerInternal.Container;
			if (!(obj is LoopedActivity))
			{
				problems.AddError(ProblemDescriptions.CE0025__BREAK_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS).At(this);
			}
		}

		internal override System.Drawing.Size DefaultSize
		{
			get
			{
				return BreakEvent.DEFAULT_SIZE;
			}
		}

		internal override bool IsResizable
		{
			get
			{
				return false;
			}
		}

		public override System.Drawing.Drawing2D.GraphicsPath GetPath(System.Drawing.Rectangle rect)
		{
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath.AddEllipse(rect);
			return graphicsPath;
		}

		public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			Color orange = Color.FromArgb(245, 166, 35);
			Color peach = Color.FromArgb(242, 205, 145);
			Rectangle rectangle = this.GetRectangle(offset);
			DrawEllipse(g, rectangle, orange, peach);
			// The inner ring is the same rectangle scaled by 0.5 around its centre, using the same
			// two colours as the outer ring.
			DrawEllipse(g, RectangleUtil.ScaleFromCenter(rectangle, 0.5), orange, peach);
		}
	}
}
