/*
 * Contract for one grid property: its name, type, default, descriptor attributes, value get and
 * set, validation and display text.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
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

        string GetUserValue();
    }
}
