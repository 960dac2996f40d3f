/*
 * An enumerable set of property metadata tied to the object whose properties it gathers.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public interface IPropertyCollection : IEnumerable<IPropertyInfo>
    {
        IPropertiesObject PropertiesObject { get; }

        IPropertyInfo AddProperty(IPropertyInfo property);
    }
}
