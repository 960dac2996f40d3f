/*
 * A YamlDotNet type inspector that returns the inner inspector's properties sorted by a
 * caller-supplied map from name to rank, so serialized keys come out in a fixed order.
 */
using System;
using System.Linq;
using YamlDotNet.Serialization.TypeInspectors;
using YamlDotNet.Serialization;
using System.Collections.Generic;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public class CustomOrderTypeInspector : TypeInspectorSkeleton
    {
        private readonly ITypeInspector _innerTypeInspector;
        private readonly Dictionary<string, int> _propertyOrder;

        public CustomOrderTypeInspector(ITypeInspector innerTypeInspector, Dictionary<string, int> propertyOrder)
        {
            _innerTypeInspector = innerTypeInspector;
            _propertyOrder = propertyOrder;
        }

        public override IEnumerable<IPropertyDescriptor> GetProperties(Type type, object container)
        {
            return _innerTypeInspector.GetProperties(type, container)
                .OrderBy(x => GetPropertyOrderIndex(x));
        }

        /// <summary>
        /// Names missing from the map rank int.MaxValue. OrderBy is stable, so with ranks {b:0,
        /// a:1}, properties a, b, c come out as b, a, c.
        /// </summary>
        private int GetPropertyOrderIndex(IPropertyDescriptor property)
        {
            return _propertyOrder.TryGetValue(property.Name, out int order) ? order : int.MaxValue;
        }
    }
}
