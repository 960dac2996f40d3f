/*
 * Describes one toolbox entry and builds a widget from it. CreateElement passes the container's
 * form to CreateInstance, which runs the stored factory. The resulting widget is wrapped in a view
 * through PlatformWidgetRegistry and marked with the Toolbox origin.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Common.WidgetToolbar
{
	public class WidgetToolbarItem : IToolBarItem
	{
		private readonly IElementType elementType;
		private readonly IElementType subElementType;
		private readonly string caption;
		private readonly Image image;
		private readonly Eto.Drawing.Image etoImage;
		/// <summary>
		/// Factory supplied by the caller; CreateInstance calls it with the widget container.
		/// </summary>
		private readonly Func<IWidgetContainer, Widget> createInstance;

		public WidgetToolbarItem(IElementType elementType, string caption, Image image, Eto.Drawing.Image etoImage, Func<IWidgetContainer, Widget> createInstance, IElementType subElementType = null)
		{
			this.caption = caption;
			this.image = image;
			this.etoImage = etoImage;
			this.createInstance = createInstance;
			this.elementType = elementType;
			// When no sub-element type is supplied, this stays null.
			this.subElementType = subElementType;
		}

		public IElementType ElementType
		{
			get
			{
				return this.elementType;
			}
		}

		public IElementType SubElementType
		{
			get
			{
				return this.subElementType;
			}
		}

		public string Caption
		{
			get
			{
				return this.caption;
			}
		}

		public Image Image
		{
			get
			{
				return this.image;
			}
		}

		public Eto.Drawing.Image EtoImage
		{
			get
			{
				return this.etoImage;
			}
		}

		public IMoveableView CreateElement(IContainerView containerView)
		{
			// A container that is not an IFormsContainerView makes this cast throw
			// InvalidCastException.
			IFormsContainerView container = (IFormsContainerView)containerView;
			IMoveableView widget = PlatformWidgetRegistry.CreateView(this.CreateInstance(container.Form), container);
			// For views derived from MoveableView, the Toolbox origin makes PostInsert run
			// parameterization and raise Created.
			widget.Origin = ViewOrigin.Toolbox;
			return widget;
		}

		public Widget CreateInstance(IWidgetContainer container)
		{
			// The factory call is passed through UndoManager.JustDo together with the container,
			// and the widget it returns is passed back.
			return UndoManager.JustDo(container, () => this.createInstance(container));
		}
	}
}
