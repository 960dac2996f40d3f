/*
 * Wraps an existing PropertyDescriptor and a target instance as an IPropertyInfo, so properties
 * described by ComponentModel can sit alongside PropertyInfo entries. The name, type, attributes,
 * default and value all come from the descriptor applied to the instance. Validation always
 * succeeds.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class StaticPropertyInfo : IPropertyInfo
    {
        private readonly PropertyDescriptor descriptor;
        
        private readonly object instance;

        public StaticPropertyInfo(PropertyDescriptor descriptor, object instance)
        {
            this.descriptor = descriptor;
            this.instance = instance;
        }
        
        public string PropertyName => descriptor.Name;

        public Type PropertyType => descriptor.PropertyType;

        public Result Validate()
        {
            return Result.Success();
        }

        public string GetUserValue()
        {
            // A null value gives an empty string.
            return GetValue()?.ToString() ?? "";
        }

        public object PropertyDefaultValue
        {
            get
            {
                // Returns null when the descriptor carries no DefaultValueAttribute.
                var attribute = (DefaultValueAttribute) descriptor.Attributes[typeof(DefaultValueAttribute)];
                return attribute?.Value;
            }
        }

        public Attribute[] BuildAttributes()
        {
            // Copies the descriptor's attribute collection into a new plain array.
            var attributes = new Attribute[descriptor.Attributes.Count];
            for (var i = 0; i < descriptor.Attributes.Count; i++)
                attributes[i] = descriptor.Attributes[i];
            return attributes;
        }

        public object GetValue()
        {
            return descriptor.GetValue(instance);
        }

        /// <summary>
        /// The write goes straight to the descriptor, with no type check or validation here.
        /// </summary>
        public void SetValue(object value)
        {
            descriptor.SetValue(instance, value);
        }
    }
}
