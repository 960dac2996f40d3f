/*
 * Describes one editable property: its name, type and default, the attributes built for it, value
 * access, and validation returning a Result.
 */
using System;

namespace Zenranix.Modeler.Utility.Property
{
    public interface IPropertyInfo
    {
        string PropertyName { get; }
        Type PropertyType { get; }
        object PropertyDefaultValue { get; }
        Attribute[] BuildAttributes();
        object GetValue();
        void SetValue(object value);
        Result Validate();
    }
}
