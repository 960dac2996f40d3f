/*
 * Models a free-text note on a microflow canvas. It keeps an undo-tracked caption, starts at 230
 * by 50 and can be resized. It accepts no incoming flow, and only annotation flows may leave it.
 * Check reports nothing. Its four connection points are the middles of the edges of its current
 * bounding box.
 */
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "Annotation", SdkName="Microflows$Annotation")]
	[DefaultProperty("Caption")]
	public sealed class Annotation : MicroflowObject, ICopyable, IDeletable, IHasMultilineCaption
	{
		public const string DEFAULT_CAPTION = "Add your annotation here.";
		/// <summary>
		/// Kept in an UndoAware wrapper starting at DEFAULT_CAPTION, so caption edits pass through
		/// the undo mechanism rather than a plain field.
		/// </summary>
		private readonly UndoAware<string> _caption;

		public Annotation(IMicroflowObjectCollection container, Location relativeMiddlePoint, LocalizableString caption)
			: this(container, relativeMiddlePoint)
		{
			// The chained constructor has already set the default caption and size; this replaces
			// the caption with the localized text's string form.
			UndoManager.JustDo(this, () => Caption = caption.ToString());
		}

		public override bool IsResizable => true;

		public Annotation(IMicroflowObjectCollection container, Location relativeMiddlePoint)
			: base(container, relativeMiddlePoint)
		{
			// Must exist before anything reads Caption, because the property reads straight from
			// this wrapper.
			_caption = new UndoAware<string>(this, DEFAULT_CAPTION);
			UndoManager.JustDo(this, () =>
			{
				var size = new Dimensions(230, 50);
				SizeStorage = size;
				return size;
			});
		}

		#pragma warning disable 414    //needed by NewItemService to create a new persistable with only a container
		[UsedImplicitly]
		private Annotation(IMicroflowObjectCollection container) : this(container, Location.Empty) { }
		#pragma warning restore 414

		[ModelProperty("Caption", RetentionType.Copy, SdkName="caption")]
		public string Caption
		{
			get { return _caption.Value; }
			set { _caption.Value = value; }
		}

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			return false;
		}

		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			// Sequence flows are refused in both directions, so an annotation never joins the
			// executed path.
			return flow is AnnotationFlow;
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
		}

		public override void Delete()
		{
			base.Delete(false);
		}

		public override bool CanBeDeleted()
		{
			return true;
		}

		public override void Check(IProblems problems)
		{
		}

		public override Dimensions DefaultBezierVector(int connIndex)
		{
			return new Dimensions(0,0);
		}

		public override System.Collections.Generic.IReadOnlyList<IConnectionPoint> GetConnectionPoints()
		{

			// Recomputed from the middle point and Size on every call, so the points follow moves
			// and resizes. Example: middle (100,50) and size 230x50 give left -15, top 25, right
			// 215, bottom 75; an odd width of 231 still gives left -15 (231/2 = 115) but right
			// 216.
			Location pos = this.GetMiddlePoint();

			int left = pos.X - this.Size.Width/2;
			int top = pos.Y - this.Size.Height/2;
			int right = left + this.Size.Width;
			int bottom = top + this.Size.Height;

			// Indices 0 to 3 are Top, Bottom, Left and Right, in that order.
			return new System.Collections.Generic.List<IConnectionPoint>
			 {
				new ConnectionPoint(this, new Location(pos.X, top), ConnectionPoint.ConnectionSide.Top, 0),
				new ConnectionPoint(this, new Location(pos.X, bottom), ConnectionPoint.ConnectionSide.Bottom, 1),
				new ConnectionPoint(this, new Location(left, pos.Y), ConnectionPoint.ConnectionSide.Left, 2),
				new ConnectionPoint(this, new Location(right, pos.Y), ConnectionPoint.ConnectionSide.Right, 3)
			};

		}

		public override string GetHelpPageName()
		{
			return "annotation";
		}
	}
}
