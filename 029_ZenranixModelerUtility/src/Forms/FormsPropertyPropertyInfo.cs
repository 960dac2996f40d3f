namespace Zenranix.Modeler.Utility.Forms
{
    using System;
    using Zenranix.Modeler.Utility.Property;
    using Zenranix.Modeler.Utility.UIFramework.PropertyGrid;

    /// <summary>
    /// Property information that keeps a reference to the property specification it was built from.
    /// </summary>
    /// <typeparam name = "T">The type of the property value.</typeparam>
    internal class FormsPropertyPropertyInfo<T> : PropertyInfo<T>, IFormsPropertyInfo
    {
        /// <summary>
        /// Keeps the spec so grid code can get back from the built property info to its form
        /// specification.
        /// </summary>
        private readonly IPropertyGridProperty spec;

        internal FormsPropertyPropertyInfo(IPropertyGridProperty spec, string category, string name, Func<T> getter) : base(category, name, getter)
        {
            this.spec = spec;
        }

        public IPropertyGridProperty FormsProperty
        {
            get { return this.spec; }
        }
    }
}
