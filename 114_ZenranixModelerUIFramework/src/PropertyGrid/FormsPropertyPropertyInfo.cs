/*
 * Property info that also keeps the form element it was built from, exposing it through
 * IFormsPropertyInfo.
 */
namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    internal class FormsPropertyPropertyInfo<T> : PropertyInfo<T>, IFormsPropertyInfo
    {
        internal FormsPropertyPropertyInfo(IPropertyGridProperty spec, string category, string name, System.Func<T> getter)
            : base(category, name, getter)
        {
            FormsProperty = spec;
        }

        public IPropertyGridProperty FormsProperty { get; }
    }
}
