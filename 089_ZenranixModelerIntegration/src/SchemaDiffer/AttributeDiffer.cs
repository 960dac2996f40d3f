/*
 * Compares one matched pair of attributes, where a null side means the attribute exists in only
 * one schema version.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    [Service]
    public class AttributeDiffer : IAttributeDiffer
    {
        public IEnumerable<IDiff> Diff(AttributeDiffElement? oldAttribute, AttributeDiffElement? newAttribute)
        {
            if (oldAttribute != null && newAttribute == null)
            {
                yield return new AttributeDiff(DiffType.Deletion, oldAttribute);
            }

            if (oldAttribute == null && newAttribute != null)
            {
                yield return new AttributeDiff(DiffType.Addition, newAttribute);
            }

            // Past this point both attributes are present; if both were null, nothing is yielded
            // at all.
            if (oldAttribute == null || newAttribute == null)
            {
                yield break;
            }

            var oldType = oldAttribute.Attribute.ZenranixType;
            var newType = newAttribute.Attribute.ZenranixType;

            // Only the runtime classes of the two types are compared, so differences within the
            // same type class produce no diff.
            if (oldType.GetType() != newType.GetType())
            {
                yield return new AttributeDiff(oldType, newType, newAttribute);
            }
        }
    }
}
