/*
 * Base for edit forms bound to a single document object: the object is fixed at construction and
 * supplies the form's title, help page and the object returned to callers, while
 * EmptyDocumentObjectForm adds no controls.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    public abstract class DocumentObjectForm<TElement> : DefaultFormSpec, IDocumentObjectForm where TElement : IDocumentObject
    {
        protected DocumentObjectForm([NotNull] TElement element)
        {
            Element = element;
        }

        [NotNull]
        protected TElement Element { get; }

        /// <summary>
        /// The title is "Edit " followed by the object's type and name, title-cased.
        /// </summary>
        public override string Title => "Edit " + Zenranix.Modeler.Utility.StringUtil.TitleCase(Description.TypeAndName(Element));

        public override string HelpPageName => Element.GetHelpPageName();

        [NotNull]
        public IDocumentObject GetDocumentObject()
        {
            return Element;
        }
    }

    public class EmptyDocumentObjectForm<T> : DocumentObjectForm<T> where T : IDocumentObject
    {
        protected EmptyDocumentObjectForm(T obj) : base(obj) { }

        /// <summary>
        /// Deliberately adds no controls, so only the base form's title and help page apply.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
        }
    }

}
