/*
 * Turns a property value into display text for merge comparison. GetValue works from an
 * IPropertyValue, and GetLowLevel reads a named property straight from an MprObject. Both render
 * scalars with ToString. Both wrap lists in "[ " and " ]" around items joined by NewlineSeparated,
 * and both show object references by ID.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public static class PropertyChangeValueRetriever
    {
        /// <summary>
        /// Any IPropertyValue kind not matched here falls to the default case and yields null
        /// rather than text.
        /// </summary>
        public static string GetValue(IPropertyValue propertyValue)
        {
            switch (propertyValue)
            {
                case PrimitiveValue primitiveProperty:
                    return primitiveProperty.Value.ToString();

                case PrimitiveList primitiveList:
                    return "[ " + primitiveList.Values.NewlineSeparated() + " ]";

                case ObjectValue objectValue:
                    // An empty Guid stands for no referenced object, so it is shown as "null", the
                    // same text GetLowLevel gives for a null reference.
                    return objectValue.ID != Guid.Empty ? objectValue.ID.ToString() : "null";

                case ObjectList objectList:
                    return "[ " + objectList.IDs.NewlineSeparated() + " ]";

                default:
                    return null;
            }
        }

        /// <summary>
        /// Picks the rendering from the property's IsPrimitive and IsList flags. List values are
        /// cast to List&lt;object&gt; or List&lt;MprObject&gt;, so the raw value must be of exactly
        /// that list type.
        /// </summary>
        public static string GetLowLevel(MprObject obj, string propertyName)
        {
            var property = obj.GetProperty(propertyName);
            var value = property.Value;

            if (property.IsPrimitive)
            {
                if (property.IsList)
                    return "[ " + ((System.Collections.Generic.List<object>) value).Select(v => v.ToString()).NewlineSeparated() + " ]";
                else
                    return value.ToString();
            }
            else
            {
                // Object lists show only their IDs. For a single reference, ?. turns a null value
                // into null and ?? then turns that into "null".
                if (property.IsList)
                    return "[ " + ((System.Collections.Generic.List<MprObject>)value).Select(o => o.ID).NewlineSeparated() + " ]";
                else
                    return ((MprObject)value)?.ID.ToString() ?? "null";
            }
        }
    }
}
