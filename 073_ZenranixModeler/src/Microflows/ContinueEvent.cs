/*
 * Models a fixed 20 by 20 continue marker, drawn as two concentric grey circles. Annotation flows
 * may always come in. A sequence flow may come in only from an object in the same collection. No
 * flow may go out, so a path through the loop body stops here. Check reports CE0048 when the
 * collection holding the event is not owned by a looped activity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "ContinueEvent")]
	public sealed class ContinueEvent : MicroflowObject, ICopyable
	{
		public static int DEFAULT_WIDTH = 20;

		public static int DEFAULT_HEIGHT = 20;

		/// <summary>
		/// Built once from the width and height fields at type initialisation, and also returned by
		/// DefaultSize.
		/// </summary>
		public static Size DEFAULT_SIZE = new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);

		internal override bool IsResizable
		{
			get
			{
				return false;
			}
		}

		public ContinueEvent(IMicroflowObjectCollection container, Location position) : base(container, position, ContinueEvent.DEFAULT_SIZE)
		{
		}

		[UsedImplicitly]
		public ContinueEvent(IMicroflowObjectCollection container) : this(container, Location.Empty)
		{
		}

		/// <summary>
		/// Sequence flows are refused when their origin is missing or lies in a different
		/// collection from this event; annotation flows pass regardless.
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
			return "continue-event";
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy<ContinueEvent>(this, this.Container, typeof(MicroflowObjectCollection));
		}

		public override void Check(IProblems problems)
		{
			// Looks at the element owning this event's collection; any owner other than a looped
			// activity produces the error.
			object obj = this.ContainerInternal.Container;
			if (!(obj is LoopedActivity))
			{
				problems.AddError(ProblemDescriptions.CE0048__CONTINUE_EVENTS_CAN_ONLY_BE_USED_IN_LOOPS).At(this);
			}
		}

		public override GraphicsPath GetPath(Rectangle rect)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddEllipse(rect);
			return graphicsPath;
		}

		public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			Color gray = Color.FromArgb(136, 136, 136);
			Color lightGray = Color.FromArgb(190, 190, 190);
			Rectangle rectangle = this.GetRectangle(offset);
			DrawEllipse(g, rectangle, gray, lightGray);
			// The second ellipse is scaled by 0.5 about the centre, giving a ring inside a ring.
			DrawEllipse(g, RectangleUtil.ScaleFromCenter(rectangle, 0.5), gray, lightGray);
		}

		internal override System.Drawing.Size DefaultSize
		{
			get
			{
				return ContinueEvent.DEFAULT_SIZE;
			}
		}
	}
}
