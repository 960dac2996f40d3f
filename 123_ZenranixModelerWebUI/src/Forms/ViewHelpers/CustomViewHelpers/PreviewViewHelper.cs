/*
 * Turns a tree of preview definitions into view helpers by recursing through Create, and gives the
 * concrete helpers a shared CSS color parser and a Grow value copied from the definition. A single
 * drop-zone property set is created per top-level call and shared by every recursive call, which
 * decides whether each drop zone is interactive. Subclasses supply width measurement, sizing and
 * painting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers
{
	public abstract class PreviewViewHelper : EmptyViewHelper, IDynamicViewHelper
	{
		public double Grow { get; }

		/// <summary>
		/// The preview gives colors as CSS colors ("#f5f5f5", "white"); none, or one this cannot
		/// read, gives Color.Empty, which paints the default.
		/// </summary>
		protected static Color ParseColor(string cssColor)
		{
			if (string.IsNullOrWhiteSpace(cssColor))
				return Color.Empty;
			try
			{
				return ColorTranslator.FromHtml(cssColor.Trim());
			}
			catch (Exception)
			{
				// Any exception from FromHtml, such as one for an unrecognised name, becomes
				// Color.Empty, so a bad color does not stop the preview from building.
				return Color.Empty;
			}
		}

		protected PreviewViewHelper(PreviewDefinition props) {
			this.Grow = props.Grow;
		}

		public abstract int GetMinimumWidth(Graphics graphics);
		public abstract int? GetPreferredWidth(Graphics graphics);

		public abstract override void CalculateSize(Graphics graphics, int maxWidth);
		public abstract override void Paint(Graphics g);

		internal static IDynamicViewHelper Create(PreviewDefinition content, CustomWidgetView view) {
			// The fresh set limits drop-zone tracking to this one definition tree.
			return Create(content, view, new HashSet<WidgetValue>());
		}

		private static IDynamicViewHelper Create(PreviewDefinition content, CustomWidgetView view, ISet<WidgetValue> dropZoneProperties) {
			switch (content) {
				case TextPreviewDefinition text:
					return new PreviewTextViewHelper(text);
				case ImagePreviewDefinition image:
					return new PreviewImageViewHelper(image);
				case SelectablePreviewDefinition selectable:
					// The child is built first, through the same shared set, and then handed to
					// the object view that wraps it.
					var inner = Create(selectable.Child, view, dropZoneProperties);
					var objectView = new CustomWidgetObjectView(view, selectable.Object, inner);
					return objectView.AsViewHelper();
				case RowLayoutPreviewDefinition rowLayout:
					var rowChildren = rowLayout.Children.Select(c => Create(c, view, dropZoneProperties)).ToList();
					return new PreviewRowLayoutViewHelper(rowLayout, rowChildren);
				case ContainerPreviewDefinition container:
					var containerChildren = container.Children.Select(c => Create(c, view, dropZoneProperties)).ToList();
					return new PreviewContainerViewHelper(container, containerChildren);
				case DropZonePreviewDefinition dropZone: {
					var head = 0;
					var valueView = new CustomWidgetValueView(view, dropZone.Property, ref head, view.RenderCompact, () => dropZone.Placeholder).AsViewHelper();
					// Add returns false for a property already seen: with two drop zones on the
					// same property, the first is returned as is and the second is wrapped in
					// NonInteractiveViewHelper.
					return dropZoneProperties.Add(dropZone.Property) ? valueView : new NonInteractiveViewHelper(valueView);
				}
				default:
					// Any definition type not matched by the cases above ends here.
					throw new ArgumentException($"Unsupported preview definition type {content.GetType()}");
			}
		}
	}
}
