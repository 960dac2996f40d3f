/*
 * Diffs two flat lists of category, name and value triples, base against mine, into one descriptor
 * per property present on either side. PropertiesMerger walks every category crossed with every
 * property name and looks up at most one match on each side. It then picks the added, deleted,
 * changed or unchanged descriptor. The descriptor classes and PropertyData are immutable holders
 * whose DebuggerDisplay shows their fields.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    [Service]
    public class PropertiesMerger : IPropertiesMerger
    {
        public IEnumerable<IPropertyDescriptor> MergeProperties(IList<PropertyData> baseProperties, IList<PropertyData> mineProperties)
        {
            var result = new List<IPropertyDescriptor>();
            // Union drops duplicates and keeps first-seen order, base before mine. Results are
            // therefore grouped by category in that order, and within a category they follow the
            // name order built the same way.
            var categories =
                baseProperties.Select(bp => bp.Category).Union(mineProperties.Select(mp => mp.Category)).ToList();
            var allPropertyNames =
                baseProperties.Select(bp => bp.Name).Union(mineProperties.Select(mp => mp.Name)).ToList();

            // Every name is tried in every category, and a name missing from both sides of a
            // category adds nothing. Example: base has General/Name "A" and General/Width "10",
            // while mine has General/Name "B" and Layout/Width "10". The result is Name changed
            // from A to B, General/Width deleted and Layout/Width added, with Layout/Name skipped.
            // A property that moves between categories therefore shows as a delete plus an add.
            foreach (var category in categories)
            {
                var basePropsOfThisCategory = baseProperties.Where(bp => bp.Category == category).ToList();
                var minePropsOfThisCategory = mineProperties.Where(mp => mp.Category == category).ToList();

                foreach (var propertyName in allPropertyNames)
                {
                    // SingleOrDefault throws InvalidOperationException when one side holds the
                    // same name twice in a category, so each list needs unique category and name
                    // pairs.
                    var baseProp = basePropsOfThisCategory.SingleOrDefault(bp => bp.Name == propertyName);
                    var mineProp = minePropsOfThisCategory.SingleOrDefault(mp => mp.Name == propertyName);
                    // The static string.Equals compares ordinally and treats two nulls as equal,
                    // so a null value on both sides counts as unchanged.
                    if (baseProp != null && mineProp != null)
                    {
                        // they both exist
                        if (string.Equals(baseProp.Value, mineProp.Value))
                        {
                            // both exist and are equal
                            result.Add(new UnchangedPropertyDescriptor(category, propertyName, mineProp.Value));
                        }
                        else
                        {
                            // both exist but have different values
                            result.Add(new ChangedPropertyDescriptor(category, propertyName, baseProp.Value,
                                mineProp.Value));
                        }
                    }
                    else if (baseProp == null && mineProp != null)
                    {
                        // mine exists, but base does not
                        result.Add(new AddedPropertyDescriptor(category, propertyName, mineProp.Value));
                    }
                    else if (baseProp != null)
                    {
                        // base exists, but mine does not
                        result.Add(new DeletedPropertyDescriptor(category, propertyName, baseProp.Value));
                    }
                }
            }
            return result;
        }
    }

    [DebuggerDisplay("Added property. Name: {Name}; Category: {Category}; Value: {NewValue}")]
    public class AddedPropertyDescriptor : IPropertyDescriptor
    {
        public AddedPropertyDescriptor(string category, string name, string newValue)
        {
            Category = category;
            Name = name;
            NewValue = newValue;
        }

        public string Category { get; }
        public string Name { get; }
        public string NewValue { get; }
    }

    [DebuggerDisplay("Deleted property. Name: {Name}; Category: {Category}; Original Value: {OriginalValue}")]
    public class DeletedPropertyDescriptor : IPropertyDescriptor
    {
        public DeletedPropertyDescriptor(string category, string name, string originalValue)
        {
            Category = category;
            Name = name;
            OriginalValue = originalValue;
        }

        public string Category { get; }
        public string Name { get; }
        public string OriginalValue { get; }
    }

    /// <summary>
    /// Keeps both sides' text when base and mine differ, whereas the unchanged descriptor keeps
    /// only the mine value.
    /// </summary>
    [DebuggerDisplay("Changed property. Name: {Name}; Category: {Category}; Original Value: {OriginalValue}; New Value: {NewValue}")]
    public class ChangedPropertyDescriptor : IPropertyDescriptor
    {
        public ChangedPropertyDescriptor(string category, string name, string originalValue, string newValue)
        {
            Category = category;
            Name = name;
            OriginalValue = originalValue;
            NewValue = newValue;
        }

        public string Category { get; }
        public string Name { get; }
        public string OriginalValue { get; }
        public string NewValue { get; }
    }

    [DebuggerDisplay("Property. Name: {Name}; Category: {Category}; Value: {Value}")]
    public class UnchangedPropertyDescriptor : IPropertyDescriptor
    {
        public UnchangedPropertyDescriptor(string category, string name, string value)
        {
            Category = category;
            Name = name;
            Value = value;
        }

        public string Category { get; }
        public string Name { get; }
        public string Value { get; }
    }

    /// <summary>
    /// Input triple for the merger; values take part in the comparison only as text.
    /// </summary>
    [DebuggerDisplay("Property. Name: {Name}; Category: {Category}; Value: {Value}")]
    public class PropertyData
    {
        public PropertyData(string category, string name, string value)
        {
            Category = category;
            Name = name;
            Value = value;
        }

        public string Category { get; }
        public string Name { get; }
        public string Value { get; }
    }
}
