/*
 * Describes one kind of form widget for the editor toolbar: its caption, image, element type, the
 * set of form types it applies to, and two factories supplied by the caller. CreateElement chains
 * the factories, first building the widget inside the container view's form and then building a
 * view for that widget, so the view factory must accept what the instance factory produces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    [System.Diagnostics.DebuggerDisplay("WidgetType '{Caption}'")]
    public class WidgetType : IToolBarItem
    {
        private readonly IElementType elementType;
        private readonly String caption;
        private readonly Image image;
        private readonly Func<IWidgetContainer, Widget> createInstance;
        private readonly Func<IFormsContainerView, IFormsElement, IMoveableView> createView;
        private readonly HashSet<Type> formTypes;

        public WidgetType(IElementType elementType, String caption, Image image, Func<IWidgetContainer, Widget> createInstance,
             Func<IFormsContainerView, IFormsElement, IMoveableView> createView, IEnumerable<Type> formTypes)
        {
            this.caption = caption;
            this.image = image;
            this.createInstance = createInstance;
            this.createView = createView;
            this.formTypes = formTypes.ToSet();
            this.elementType = elementType;
        }

        /// <summary>
        /// Returns the stored set itself, so changes made by a caller affect this widget type.
        /// </summary>
        public HashSet<Type> FormTypes
        {
            get { return formTypes; }
        }

        public IElementType ElementType
        {
            get
            {
                return elementType;
            }
        }

        public string Caption
        {
            get { return caption; }
        }

        public Image Image
        {
            get { return image; }
        }

        public IMoveableView CreateElement(IContainerView containerView)
        {
            // The cast throws InvalidCastException when the container is not a forms container
            // view, so this item can only create elements in form views.
            IFormsContainerView formsContainerView = (IFormsContainerView) containerView;
            // The instance is built before the view because the view factory takes the new widget
            // as its element argument.
            return CreateView(formsContainerView, CreateInstance(formsContainerView.Form));
        }

        public Widget CreateInstance(IWidgetContainer container)
        {
            // The factory is not called directly but through UndoManager.JustDo with the target
            // container, and the widget it returns is passed back.
            return UndoManager.JustDo(container, () => createInstance(container));
        }

        /// <summary>
        /// This function does NOT move the widget into a container!
        /// </summary>
        public IWidgetView CreateView(IFormsContainerView containerView, IFormsElement widget)
        {
            // A view factory that returns an IMoveableView without IWidgetView makes this cast
            // throw InvalidCastException.
            return (IWidgetView) createView(containerView, widget);
        }
    }
}
