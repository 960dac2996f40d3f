/*
 * Form spec for an element of type T that adds no controls, so its property grid stays empty. The
 * title is Description.Type of T.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class EmptyPropertyGridSpec<T> : DefaultFormSpec
    {
        protected T Element { get; }

        public EmptyPropertyGridSpec(T element)
        {
            Element = element;
        }

        public override string Title => Description.Type(typeof(T));

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
        }
    }
}
