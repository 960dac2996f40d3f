/*
 * Acts as the custom type descriptor that a .NET property grid inspects instead of a real object.
 * It asks an IPropertiesObject to fill a PropertyCollection and wraps each entry in a
 * PropertyInfoDescriptor. Attribute, name, converter, editor and event queries go to
 * TypeDescriptor with custom descriptors bypassed. The collection is rebuilt and cached on each
 * GetProperties call. GetDefaultProperty reads that cache, so it returns null until GetProperties
 * has run once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class PropertiesDescriptor : ICustomTypeDescriptor
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IPropertiesObject propertiesObject;

        /// <summary>
        /// Last collected set: null until GetProperties runs, then replaced on every later call.
        /// </summary>
        private PropertyCollection propertyCollection;

        public PropertiesDescriptor(IPropertiesObject propertiesObject, Action<IPropertyInfo, object> setValue)
        {
            this.propertiesObject = propertiesObject;
            this.SetValue = setValue;
        }

        public IPropertiesObject PropertiesObject => propertiesObject;

        /// <summary>
        /// Callback supplied at construction, exposed to code in this assembly.
        /// </summary>
        internal Action<IPropertyInfo, object> SetValue { get; }

        private PropertyCollection CollectProperties()
        {
            PropertyCollection properties = new PropertyCollection();
            propertiesObject.CollectProperties(properties);
            return properties;
        }

        #region ICustomTypeDescriptor implementation

        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);

        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);

        string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);

        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            if (propertyCollection == null)
            {
                return null;
            }
            // Picks the explicitly named default first, then a property called Name, then the
            // first property. E.g. with no default set and properties [Id, Name], Name is chosen.
            IPropertyInfo propertyInfo = propertyCollection.GetDefaultProperty() ??
                                         propertyCollection.Properties.FirstOrDefault(p => p.PropertyName == "Name") ??
                                         propertyCollection.Properties.FirstOrDefault();
            return propertyInfo != null
                ? new PropertyInfoDescriptor(this, propertyInfo)
                : null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);

        /// <summary>
        /// Attribute filters are ignored, so every collected property is returned.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) => ((ICustomTypeDescriptor)this).GetProperties();

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            try
            {
                // Collected afresh on every call, so the rows follow the object's current state.
                propertyCollection = CollectProperties();
            }
            catch (Exception ex)
            {
                // On failure, the error is logged and the rows are replaced by a single Exception
                // row whose Stack trace value is the exception text, so the grid still has
                // something to show.
                logger.ErrorException("An exception occurred while collecting properties", ex);
                propertyCollection = new PropertyCollection();
                propertyCollection.AddProperty("Exception", "Stack trace", () => ex.ToString());
            }
            List<PropertyDescriptor> ret = new List<PropertyDescriptor>();
            foreach (IPropertyInfo property in propertyCollection)
            {
                ret.Add(new PropertyInfoDescriptor(this, property));
            }
            return new PropertyDescriptorCollection(ret.ToArray());
        }

        /// <summary>
        /// Each descriptor resolves its owner to this wrapper, not to the underlying properties
        /// object.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;
        #endregion
    }
}
