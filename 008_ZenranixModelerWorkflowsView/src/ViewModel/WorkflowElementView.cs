/*
 * Supplies the common base for workflow element views: it holds the typed element, turns the
 * subclass's form into a property descriptor, and answers description and help-page queries from
 * the element. Each provider declares the element type it handles and casts untyped objects to it
 * before calling its typed factory.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public abstract class WorkflowElementView<T> : IWorkflowElementView, ICustomPropertiesProvider, IDescribable, IDocumentObjectView, IHelpPageNameProvider where T : IDocumentObject
    {
        public abstract IDocumentObjectForm GetProperties();

        protected WorkflowElementView(T element)
        {
            Element = element;
        }

        IDocumentObject IDocumentObjectView.UntypedElement
        {
            get { return Element; }
        }

        protected T Element { get; }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            // GetProperties is called on every request, and the descriptor is built from that form
            // together with the element.
            return PropertiesControl.GetCustomTypeDescriptor(GetProperties(), Element);
        }

        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            return DocumentObjectUtil.GetDescription(Element, descriptionType);
        }

        /// <summary>
        /// The help page the element names; the workflows page for elements that name none.
        /// </summary>
        public string GetHelpPageName()
        {
            return (Element as IHelpPageNameProvider)?.GetHelpPageName() ?? "workflows";
        }

        /// <summary>
        /// True by default; subclasses that have no properties form override it.
        /// </summary>
        public virtual bool HasProperties
        {
            get { return true; }
        }
    }

    public abstract class WorkflowElementViewProvider<T> : IWorkflowElementViewProvider where T : IDocumentObject
    {
        protected abstract WorkflowElementView<T> CreateView(T element);

        public Type Type
        {
            get { return typeof (T); }
        }

        IWorkflowElementView IWorkflowElementViewProvider.CreateView(IDocumentObject documentObject)
        {
            // The cast throws when the object is not a T, so the object has to match Type before
            // this is called.
            return CreateView((T) documentObject);
        }
    }
}
