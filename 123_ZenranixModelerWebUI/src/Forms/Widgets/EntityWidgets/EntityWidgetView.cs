using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	/// <summary>
	/// Canvas view of an entity widget (data view, grid, list view, image viewer...): an outline
	/// around the content the subclass lays out in its view helper.
	/// </summary>
	public abstract class EntityWidgetView<TWidget> : ConditionallyVisibleWidgetView<TWidget>
		where TWidget : EntityWidget
	{
		private IViewHelper contentViewHelper;

		protected EntityWidgetView(IFormsContainerView container, TWidget widget)
			: base(container, widget)
		{
		}

		/// <summary>
		/// The helper that sizes, places and paints the widget's content; made once, on first use.
		/// </summary>
		protected abstract IViewHelper ConstructContentViewHelper();

		protected IViewHelper ContentViewHelper
		{
			get { return contentViewHelper ?? (contentViewHelper = ConstructContentViewHelper()); }
		}

		/// <summary>
		/// The members of the widget's entity that can be connected to it (or dragged onto it), or
		/// the reason there are none.
		/// </summary>
		protected abstract Result<List<Node>> GetConnectorNodes(bool draggable);

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			ContentViewHelper.CalculateSize(graphics, maxWidth);
			return ContentViewHelper.Rectangle.Size;
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			ContentViewHelper.SetLocation(graphics, location);
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			ContentViewHelper.Paint(graphics);
		}

		/// <summary>
		/// Called after the data source changed. When the entity changed (hasColumnChanges is null)
		/// the user is asked whether to fill the widget from the new entity; otherwise the contents
		/// stay as they are.
		/// </summary>
		public virtual void GenerateContents(bool? hasColumnChanges)
		{
			if (hasColumnChanges == null)
			{
				EntityWidgetHelper.GenerateContents(Element, GenerateContentsEnum.Ask, ServiceLocator.Resolve<IModelerSettingsManager>());
			}
		}
	}
}
