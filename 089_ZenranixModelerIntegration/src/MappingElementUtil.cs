/*
 * Extension helpers over mapping trees. They walk up through DirectParent to find the nearest
 * relevant ancestor or entity. They walk down through the Children of object elements to flatten a
 * tree. Flattened trees are sorted by the full path text, so two trees can be compared or
 * synchronised element by element with the two private equality comparers.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class MappingElementUtil
    {
        /// <summary>
        /// Climbs DirectParent links and skips choice, inheritance and unmapped ancestors (Entity
        /// null) unless the matching flag includes them. For example, with all flags false, a value
        /// whose parent is a choice under a mapped object returns that object. Null is returned
        /// when the chain runs out.
        /// </summary>
        public static IObjectMappingElement GetAncestor(this IMappingElement mappingElement, bool includeUnmapped, bool includeChoice, bool includeInheritance)
        {
            var ancestor = mappingElement.DirectParent;
            while (ancestor != null)
            {
                if (!includeChoice && ancestor.IsChoiceType)
                {
                    ancestor = ancestor.DirectParent;
                    continue;
                }
                if (!includeInheritance && ancestor.IsInheritanceType)
                {
                    ancestor = ancestor.DirectParent;
                    continue;
                }
                if (!includeUnmapped && ancestor.Entity == null)
                {
                    ancestor = ancestor.DirectParent;
                    continue;
                }
                return ancestor;
            }

            return null;
        }

        /// <summary>
        /// Unmapped ancestors are always skipped, so a found ancestor has an entity. Only when none
        /// is found does includeParameter fall back to the document's parameter entity.
        /// </summary>
        public static IEntity GetAncestorEntity(this IMappingElement mappingElement, bool includeChoice, bool includeInheritance, bool includeParameter)
        {
            var ancestor = mappingElement.GetAncestor(false, includeChoice, includeInheritance);
            if (ancestor != null)
                return ancestor.Entity;
            return includeParameter ? mappingElement.MappingDocument?.ParameterEntity : null;
        }

        /// <summary>
        /// True if this element, or any element below it, is nillable with MinOccurs 0. Value
        /// elements end the recursion.
        /// </summary>
        public static bool HasNillableAndOptional(this IMappingElement mappingElement)
        {
            if (mappingElement.Nillable && mappingElement.MinOccurs == 0)
                return true;

            var obj = mappingElement as IObjectMappingElement;
            if (obj == null)
                return false;

            return obj.Children.Any(HasNillableAndOptional);
        }

        /// <summary>
        /// Every object element in the flattened tree adds its Entity, and Distinct removes the
        /// repeats using the entities' default equality.
        /// </summary>
        public static IEnumerable<IEntity> GetAllEntitiesUnique(this IObjectMappingElement mappingElement)
        {
            return Flatten(mappingElement)
                .OfType<IObjectMappingElement>()
                .Select(element => element.Entity)
                .Distinct();
        }

        /// <summary>
        /// Both trees are flattened and sorted by path before they are compared pair by pair, so
        /// trees with different element counts are never equal.
        /// </summary>
        public static bool IsSameStructure(this IMappingElement baseElement, IMappingElement referenceElement)
        {
            return baseElement.FlattenOrderByPath()
                .SequenceEqual(referenceElement.FlattenOrderByPath(), new MappingElementStructureComparer());
        }

        public static bool AreSameOriginalValues(this IMappingElement baseElement, IMappingElement referenceElement)
        {
            return baseElement.FlattenOrderByPathValueMappingElements()
                .SequenceEqual(referenceElement.FlattenOrderByPathValueMappingElements(),
                    new ValueMappingElementValueComparer());
        }

        /// <summary>
        /// Pairs the value elements of the two trees in path order. Zip stops at the shorter
        /// sequence, so when the counts differ the extra elements keep their values.
        /// </summary>
        public static void UpdateOriginalValues(this IMappingElement baseElement, IMappingElement referenceElement)
        {
            var baseValueMappingElements = baseElement.FlattenOrderByPath().OfType<ValueMappingElement>();
            var valueMappingElements = referenceElement.FlattenOrderByPath().OfType<ValueMappingElement>();

            baseValueMappingElements.Zip(valueMappingElements, (baseValue, referenceValue) => (baseValue, referenceValue)).ForEach(elements =>
            {
                elements.Item1.OriginalValue = elements.Item2.OriginalValue;
            });
        }

        /// <summary>
        /// Non-object elements are given an empty child list so the recursion stops at them.
        /// </summary>
        private static IEnumerable<IMappingElement> Flatten(this IMappingElement rootMappingElement)
        {
            return rootMappingElement.FlattenRecursively(element => (element as IObjectMappingElement)?.Children ?? new List<IMappingElement>());
        }

        private static IOrderedEnumerable<IMappingElement> FlattenOrderByPath(this IMappingElement rootMappingElement)
        {
            return rootMappingElement.Flatten().OrderBy(element => element.Path.FullPath);
        }

        private static IEnumerable<IValueMappingElement> FlattenOrderByPathValueMappingElements(
            this IMappingElement rootMappingElement)
        {
            return rootMappingElement.FlattenOrderByPath().OfType<ValueMappingElement>();
        }

        /// <summary>
        /// Uses the element type's default equality to search the flattened tree.
        /// </summary>
        public static bool Contains(this IMappingElement rootMappingElement, IMappingElement childMappingElement)
        {
            return rootMappingElement.Flatten().Contains(childMappingElement);
        }

		/// <summary>
		/// Object pairs match on many-ness, on the counts of object and value children, and on
		/// either both being roots or having the same exposed name. Value pairs match on exposed
		/// name and data type. A mix of object and value never matches.
		/// </summary>
		private class MappingElementStructureComparer : EqualityComparer<IMappingElement>
		{
		    public override bool Equals(IMappingElement baseElement, IMappingElement referenceElement)
		    {
		        return baseElement switch
		        {
		            IObjectMappingElement b when referenceElement is IObjectMappingElement r =>
		                           b.GetIsMany() == r.GetIsMany() &&
		                           b.ObjectChildren.Count == r.ObjectChildren.Count &&
		                           b.ValueChildren.Count == r.ValueChildren.Count &&
		                           (b.IsRoot && r.IsRoot || b.ExposedName == r.ExposedName),
		            IValueMappingElement v1 when referenceElement is IValueMappingElement v2 =>
		                            v1.ExposedName == v2.ExposedName &&
		                            v1.DataType == v2.DataType,
		            _ => false,
		        };
		    }

            /// <summary>
            /// SequenceEqual compares pairs with Equals only; this hash is the element's own and
            /// does not follow the structural equality.
            /// </summary>
            public override int GetHashCode(IMappingElement mappingElement)
            {
                return mappingElement.GetHashCode();
            }
        }

        private class ValueMappingElementValueComparer : EqualityComparer<IValueMappingElement>
        {
            /// <summary>
            /// Two null elements, or two null original values, compare equal.
            /// </summary>
            public override bool Equals(IValueMappingElement? baseValueElement, IValueMappingElement? referenceValueElement)
            {
                return baseValueElement?.OriginalValue == referenceValueElement?.OriginalValue;
            }

            public override int GetHashCode(IValueMappingElement valueMappingElement)
            {
                return valueMappingElement.GetHashCode();
            }
        }
    }
}
