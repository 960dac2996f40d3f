/*
 * Adapts an IPropertyInfo to a ComponentModel PropertyDescriptor so it can be shown in a property
 * grid. The name and attributes are taken from the info once, at construction. Reads go straight
 * to the info, while writes go through the owning PropertiesDescriptor's SetValue. The component
 * argument passed by callers is ignored.
 */
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    internal class PropertyInfoDescriptor : PropertyDescriptor
    {
        private readonly IPropertyInfo propertyInfo;

        private readonly PropertiesDescriptor container;

        internal PropertyInfoDescriptor(PropertiesDescriptor container, IPropertyInfo propertyInfo) : base(propertyInfo.PropertyName, propertyInfo.BuildAttributes())
        {
            this.propertyInfo = propertyInfo;
            this.container = container;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public IPropertyInfo PropertyInfo
        {
            get { return this.propertyInfo; }
        }

        /// <summary>
        /// Reports the info object's own runtime type as the component type.
        /// </summary>
        public override Type ComponentType
        {
            get { return this.propertyInfo.GetType(); }
        }

        public override object GetValue(object component)
        {
            return this.propertyInfo.GetValue();
        }

        public override bool IsReadOnly
        {
            get
            {
                // Read-only exactly when the built attributes include ReadOnlyAttribute(true).
                return this.Attributes.Matches(ReadOnlyAttribute.Yes);
            }
        }

        public override Type PropertyType
        {
            get
            {
                // Any generic type, for example List<int>, is reported as object.
                if (propertyInfo.PropertyType.IsGenericType)
                    return typeof(object);
                return propertyInfo.PropertyType;
            }
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
            this.container.SetValue(this.propertyInfo, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            // A value equal to the info's default is not serialized; with a null default, every
            // non-null value is serialized.
            return !Equals(GetValue(component), this.propertyInfo.PropertyDefaultValue);
        }
    }
}
