/*
 * Models a resizable free-text note on a microflow canvas. It may only send annotation flows,
 * never receive any, and reports nothing when checked. Its caption lives in an undo-aware field
 * and is edited either through a string dialog or through the property grid spec. Hit-testing,
 * drawing and connection points are all worked out from the object's current rectangle, so they
 * follow resizing without holding any extra state.
 */
using Zenranix.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "Annotation", SdkName="Microflows$Annotation")]
	[DefaultProperty("Caption")]
	public sealed class Annotation : MicroflowObject, ICopyable, IHasMultilineCaption
	{
		private const int PADDING = 5;
		private const int DEFAULT_WIDTH = 230;
		private const int DEFAULT_HEIGHT = 50;

		public const string DEFAULT_CAPTION = "Add your annotation here.";

		/// <summary>
		/// One format object shared by all annotations; Draw sets its line alignment and tab stops
		/// on every call before drawing text with it.
		/// </summary>
		private static readonly StringFormat captionFormat = new StringFormat();
		private static readonly Size DEFAULT_SIZE = new Size(230, 50);

		private readonly UndoAware<string> _caption;

		[Browsable(false)]
		internal override bool IsResizable
		{
			get
			{
				return true;
			}
		}

		public override bool AcceptsIncomingFlow(Flow flow)
		{
			return false;
		}

		/// <summary>
		/// Only annotation flows may leave an annotation, and AcceptsIncomingFlow refuses
		/// everything, so an annotation links to other objects solely through its own outgoing
		/// annotation flows.
		/// </summary>
		public override bool AcceptsOutgoingFlow(Flow flow)
		{
			if (!(flow is AnnotationFlow))
			{
				return false;
			}
			return true;
		}

		public bool CanBeCopied()
		{
			return true;
		}

		public ICopyable GetCopy()
		{
			return Replicator.MakeCopy<Annotation>(this, this.Container, typeof(MicroflowObjectCollection));
		}

		public override void Delete()
		{
			base.Delete(false);
		}

		public override bool CanBeDeleted()
		{
			return true;
		}

		/// <summary>
		/// Opens a text editor filled with the current caption. Only a confirmed dialog changes the
		/// model, and the new text is assigned inside UndoManager.PropDo, tagged "Caption", rather
		/// than written to the field directly.
		/// </summary>
		internal override void EditProperties()
		{
			StringEditorForm str = new StringEditorForm("Edit Annotation", this.Caption);
			if (Zenranix.Modeler.UIFramework.DialogUtils.ShowDialog(str))
			{
				UndoManager.PropDo(this, "Caption", () => {
					Caption = str.Text;
				});
			}
		}

		/// <summary>
		/// Annotations carry no rules, so nothing is reported.
		/// </summary>
		public override void Check(IProblems problems)
		{
		}

		public override bool Contains(Point point)
		{
			// Hit-test against the same rectangular path used for the outline, so any point inside
			// the current box counts.
			return this.GetPath(this.GetRectangle()).IsVisible(point);
		}

		public override GraphicsPath GetPath(Rectangle rect)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddRectangle(rect);
			return graphicsPath;
		}

		public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo)
		{
			Rectangle rectangle = this.GetRectangle(offset);
			this.Draw(g, rectangle);
		}

		public override Size DefaultBezierVector(int connIndex)
		{
			return new Size(0, 0);
		}

		private void Draw(Graphics g, Rectangle rect)
		{
			// The text area is the box inset by 5 on every side, so a default 230 by 50 box leaves
			// 220 by 40 for the caption.
			Rectangle rectangle = new Rectangle(rect.X + 5, rect.Y + 5, rect.Width - 10, rect.Height - 10);
			Annotation.captionFormat.LineAlignment = StringAlignment.Center;
			using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(222, 222, 222)))
			{
				g.FillRectangle(solidBrush, rect);
			}
			// Draws a left bracket: a 20-pixel stub along the top, the full left edge, and a
			// 20-pixel stub along the bottom.
			using (Pen pen = new Pen(Color.FromArgb(34, 34, 34)))
			{
				g.DrawLine(pen, rect.Location, new Point(rect.X + 20, rect.Y));
				g.DrawLine(pen, rect.Location, new Point(rect.X, rect.Bottom));
				g.DrawLine(pen, new Point(rect.X, rect.Y + rect.Height), new Point(rect.X + 20, rect.Bottom));
			}
			// Sets a single tab stop interval of 56, so tab characters in the caption line up.
			float[] singleArray = new float[] { 56f };
			Annotation.captionFormat.SetTabStops(0f, singleArray);
			g.DrawString(this.Caption, MicroflowObject.CaptionFont, MicroflowObject.CaptionBrush, rectangle, Annotation.captionFormat);
		}

		internal override Size DefaultSize
		{
			get
			{
				return Annotation.DEFAULT_SIZE;
			}
		}

		public override IReadOnlyList<IConnectionPoint> GetConnectionPoints()
		{
			return this.GetConnectionPoints(this.GetRectangle());
		}

		public override IReadOnlyList<IConnectionPoint> GetConnectionPoints(Rectangle rect)
		{
			List<IConnectionPoint> connectionPoints = new List<IConnectionPoint>();
			Point middlePoint = RectangleUtil.GetMiddlePoint(rect);
			// Adds four points at the middles of the edges, indexed 0 Top, 1 Bottom, 2 Left and 3
			// Right; each one takes the rectangle's middle point for the coordinate along its
			// edge.
			connectionPoints.Add(new ConnectionPoint(this, new Point(middlePoint.X, rect.Top), ConnectionPoint.ConnectionSide.Top, 0));
			connectionPoints.Add(new ConnectionPoint(this, new Point(middlePoint.X, rect.Bottom), ConnectionPoint.ConnectionSide.Bottom, 1));
			connectionPoints.Add(new ConnectionPoint(this, new Point(rect.Left, middlePoint.Y), ConnectionPoint.ConnectionSide.Left, 2));
			connectionPoints.Add(new ConnectionPoint(this, new Point(rect.Right, middlePoint.Y), ConnectionPoint.ConnectionSide.Right, 3));
			return connectionPoints;
		}

		public override ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new AnnotationPropertyGridSpec(this), this);
		}

		public Annotation(IMicroflowObjectCollection container, Location relativeMiddlePoint) : base(container, relativeMiddlePoint)
		{
			// The caption starts as the default text. The initial 230 by 50 size is stored inside
			// UndoManager.JustDo, whose lambda returns the Dimensions it set.
			this._caption = new UndoAware<string>(this, "Add your annotation here.", false);
			UndoManager.JustDo<Dimensions>(this, () => {
				Dimensions dimension = new Dimensions(230, 50);
				this.SizeStorage = dimension;
				return dimension;
			});
		}

		/// <summary>
		/// Passes Location.Empty as the middle point, so the annotation still gets the default
		/// caption and size.
		/// </summary>
		[UsedImplicitly]
		private Annotation(IMicroflowObjectCollection container) : this(container, Location.Empty)
		{
		}

		public override string GetHelpPageName()
		{
			return "annotation";
		}

		[ModelProperty("Caption", RetentionType.Model, SdkName="caption")]
		public string Caption
		{
			get
			{
				return this._caption.Value;
			}
			set
			{
				this._caption.Value = value;
			}
		}
	}
}
