/*
 * Models a container widget that holds a list of child widgets and an HTML render mode, and
 * inherits conditional visibility. InsertWidget, RemoveChild and ReplaceChild add, remove and swap
 * children, all through the owned list. The container's view hands InsertWidget and RemoveChild to
 * its layout helper, so canvas edits land in this list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.DivContainers
{
	/// <summary>
	/// A container that renders its widgets, one under the other, inside one HTML element (a div
	/// by default, or another sectioning element).
	/// </summary>
	[ModelClass("Forms", "DivContainer", SdkName = "Pages$DivContainer")]
	public class DivContainer : ConditionallyVisibleWidget, IWidgetContainer
	{
		private readonly UndoAwareList<Widget> widgets;
		private readonly UndoAware<ContainerRenderMode> _renderMode;

		public DivContainer(IWidgetContainer container)
			: base(container)
		{
			widgets = new UndoAwareList<Widget>(this);
			// Renders as a div until another mode is chosen.
			_renderMode = new UndoAware<ContainerRenderMode>(this, ContainerRenderMode.Div);
		}

		[ModelProperty("Widgets", RetentionType.Embedded, SdkName = "widgets")]
		public IList<Widget> Widgets => widgets;

		[ModelProperty("RenderMode", RetentionType.Persistent, SdkName = "renderMode")]
		public ContainerRenderMode RenderMode
		{
			get { return _renderMode.Value; }
			set { _renderMode.Value = value; }
		}

		/// <summary>
		/// The container itself is not a tab stop.
		/// </summary>
		public override bool HasTabIndex => false;

		public override bool IsLayoutWidget => true;

		public void InsertWidget(int index, Widget widget)
		{
			ElementUtil.InsertChild(this, widgets, index, widget, true);
		}

		public void RemoveChild(IFormsElement child)
		{
			// The child must be a Widget; any other element makes the cast throw.
			widgets.Remove((Widget) child);
		}

		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
			ElementUtil.ReplaceChild(this, widgets, child, replacements);
		}
	}
}
