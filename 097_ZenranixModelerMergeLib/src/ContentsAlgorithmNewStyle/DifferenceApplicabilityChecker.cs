/*
 * Checks whether differences can still be applied to contents that may have changed since the
 * original. Both object trees are flattened into ID-keyed dictionaries. Objects created by the
 * differences are exempt, and only property changes and mergeable list adds and removes are
 * tested; every one of them must pass. Values are compared through wrappers that reduce object
 * references to IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    [Service]
    internal class DifferenceApplicabilityChecker : IDifferenceApplicabilityChecker
    {
        public bool IsCompatible(MprObject originalContents, MprObject currentContents,
            IReadOnlyList<IDifference> differences)
        {
            // Roots with different IDs are not compared, and the result is compatible.
            if (originalContents.ID != currentContents.ID)
            {
                return true;
            }

            var originalDictionary =
                originalContents.CreateDictionary();
            var currentDictionary = currentContents.CreateDictionary();

            var createdIDs = differences.OfType<ObjectCreateDifference>().Select(ocd => ocd.ID).ToSet();

            // The filter keeps the switch below from reaching its throwing arm. All returns true
            // when no differences remain.
            return differences.Where(FilterDifferenceByType)
                .All(d => IsCompatible(originalDictionary, currentDictionary, createdIDs, d));
        }

        private static bool FilterDifferenceByType(IDifference difference)
        {
            return difference is PropertyChangeDifference or MergeableListAddDifference
                or MergeableListRemoveDifference;
        }

        private static bool IsCompatible(IReadOnlyDictionary<Guid, MprObject> original,
            IReadOnlyDictionary<Guid, MprObject> current, ISet<Guid> createdIDs, IDifference difference)
        {
            // Objects created by these differences are accepted without a lookup in either tree.
            if (createdIDs.Contains(difference.ID))
            {
                return true;
            }

            // An object that is absent from the current tree cannot take the change.
            if (!current.TryGetValue(difference.ID, out var currentObject))
            {
                return false;
            }

            var originalObject = original[difference.ID];

            return difference switch
            {
                PropertyChangeDifference propertyChangeDifference => IsPropertyChangeDifferenceCompatible(
                    propertyChangeDifference, originalObject, currentObject),
                MergeableListAddDifference => true,
                MergeableListRemoveDifference mergeableListRemoveDifference =>
                    IsMergeableListRemoveDifferenceCompatible(mergeableListRemoveDifference, currentObject),
                _ => throw new ArgumentException("Unexpected type of a difference.", nameof(difference))
            };
        }

        private static bool IsPropertyChangeDifferenceCompatible(PropertyChangeDifference difference,
            MprObject originalObject, MprObject currentObject)
        {
            var oldProperty = originalObject.GetProperty(difference.PropertyName);
            // A mergeable primitive property is accepted whatever its current value.
            if (oldProperty.IsPrimitive && oldProperty.IsMergeable)
            {
                return true;
            }

            // With independent properties only the target matters: it must be unchanged since the
            // original, or it must already hold the new value.
            if (currentObject.IndependentProperties)
            {
                var oldValue = GetPropertyValue(oldProperty);
                var currentValue = GetPropertyValue(currentObject.GetProperty(difference.PropertyName));

                return oldValue.IsEqual(currentValue) || currentValue.IsEqual(difference.NewValue);
            }

            // Otherwise every property must be unchanged, except the target when it already equals
            // the new value. For example, original {A=1, B=2} with current {A=5, B=2} and the
            // change A→5 passes, but current {A=1, B=3} fails because B differs.
            foreach (var mprProperty in originalObject.Properties)
            {
                var oldValue = GetPropertyValue(mprProperty);
                var currentValue = GetPropertyValue(currentObject.GetProperty(mprProperty.Name));

                var propertyIsTarget =
                    difference.PropertyName == mprProperty.Name && currentValue.IsEqual(difference.NewValue);

                if (!oldValue.IsEqual(currentValue) && !propertyIsTarget)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsMergeableListRemoveDifferenceCompatible(
            MergeableListRemoveDifference mergeableListRemoveDifference, MprObject currentObject)
        {
            var currentList = GetPropertyValue(currentObject.GetProperty(mergeableListRemoveDifference.PropertyName)) as ObjectList;

            // A value that is not an ObjectList is accepted. Otherwise the removed ID must still
            // be in the current list.
            return currentList == null || currentList.IDs.Contains(mergeableListRemoveDifference.RemovedID);
        }

        /// <summary>
        /// Chooses the wrapper from IsPrimitive and IsList. A null object reference becomes
        /// ObjectValue(Guid.Empty), and object lists become lists of IDs.
        /// </summary>
        private static IPropertyValue GetPropertyValue(MprProperty property)
        {
            if (property.IsPrimitive && !property.IsList)
            {
                return new PrimitiveValue(property.Value);
            }

            if (property.IsPrimitive && property.IsList)
            {
                return new PrimitiveList((List<object>) property.Value);
            }

            if (!property.IsPrimitive && !property.IsList)
            {
                return new ObjectValue(((MprObject) property.Value)?.ID ?? Guid.Empty);
            }

            if (!property.IsPrimitive && property.IsList)
            {
                return new ObjectList(((List<MprObject>) property.Value).ConvertAll(obj => obj.ID));
            }

            throw new ArgumentException("Unknown property type.", nameof(property));
        }
    }
}
