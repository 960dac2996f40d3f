/*
 * Contract for comparing base and mine property lists into per-property descriptors, each exposing
 * a category and a name.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface IPropertiesMerger
    {
        IEnumerable<IPropertyDescriptor> MergeProperties(IList<PropertyData> baseProperties,
            IList<PropertyData> mineProperties);
    }

    public interface IPropertyDescriptor
    {
        string Category { get; }
        string Name { get; }
    }
}
