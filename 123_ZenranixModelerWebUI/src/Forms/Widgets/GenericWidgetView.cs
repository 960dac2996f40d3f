namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	using System.Drawing;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.FormEditorControls;
	using Zenranix.Modeler.WebUI.Forms.Common;
	using Zenranix.Modeler.WebUI.Forms.Elements;

	/// <summary>
	/// Base of the canvas views of page widgets: the view of one widget that can be moved, copied,
	/// deleted and grown vertically inside its container view.
	/// </summary>
	public abstract class WidgetView<TWidget> : MoveableView<TWidget>, IWidgetView
		where TWidget : Widget
	{
		protected WidgetView(IFormsContainerView container, TWidget widget)
			: base(container, widget)
		{
		}

		public Widget Widget
		{
			get { return Element; }
		}

		/// <summary>
		/// A block-level widget takes a row of its own; inline widgets sharing a row are grouped.
		/// </summary>
		public virtual bool IsBlockLevelElement
		{
			get { return true; }
		}

		/// <summary>
		/// Whether the editor draws this widget compactly (smaller drop zones), as stored in the
		/// form view's view state under WidgetView.RENDER_COMPACT.
		/// </summary>
		public bool RenderCompact
		{
			get { return this.GetFormView().ViewState.Get(Element, WidgetView.RENDER_COMPACT) as bool? ?? false; }
		}

		public abstract Size CalculateSizeInner(Graphics graphics, int maxWidth);

		/// <summary>
		/// Views that can grow override this; the others keep the height they calculated.
		/// </summary>
		public virtual void SetPreferredHeight(int preferredHeight)
		{
		}

		public override IMoveableView GetCopy()
		{
			return CopyWidgetView();
		}

		IWidgetView IWidgetView.GetCopy()
		{
			return CopyWidgetView();
		}

		/// <summary>
		/// The container reference is left out of the deep copy; the copy gets a view of its own in
		/// the same container view.
		/// </summary>
		private IWidgetView CopyWidgetView()
		{
			TWidget copy = Replicator.MakeCopy(Element, null, typeof(IWidgetContainer));
			return PlatformWidgetRegistry.CreateView(copy, (IFormsContainerView)ContainerView);
		}
	}
}
