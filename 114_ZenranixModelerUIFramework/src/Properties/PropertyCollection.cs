/*
 * List-backed property collection that fills itself during construction by asking the properties
 * object to add its properties.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework.Properties
{
    internal sealed class PropertyCollection : IPropertyCollection
    {
        public IPropertiesObject PropertiesObject { get; }
        private readonly List<IPropertyInfo> properties = new();

        public PropertyCollection(IPropertiesObject propertiesObject)
        {
            this.PropertiesObject = propertiesObject;
            propertiesObject.CollectProperties(this);
        }
        /// <summary>
        /// Enumeration goes through a read-only wrapper, so callers cannot add items by casting the
        /// enumerable.
        /// </summary>
        public IEnumerator<IPropertyInfo> GetEnumerator() => this.properties.AsReadOnly().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.properties.AsReadOnly().GetEnumerator();
        /// <summary>
        /// Duplicates are kept, and the same instance is returned so callers can keep configuring
        /// it.
        /// </summary>
        public IPropertyInfo AddProperty(IPropertyInfo property)
        {
            this.properties.Add(property);
            return property;
        }

    }
}
