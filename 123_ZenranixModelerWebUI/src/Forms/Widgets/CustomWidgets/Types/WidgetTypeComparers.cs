/*
 * Holds IEqualityComparer implementations for the widget type classes, each kept in a static
 * field. Every Equals handles nulls first and then calls the type's own IsEqualTo. Every
 * GetHashCode uses at most one field that IsEqualTo also compares, so equal objects always get
 * equal hashes. WidgetObjectType.IsEqualTo passes propertyType to SequenceEqual.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types
{
    internal static class WidgetTypeComparers
    {
        internal static PropertyTypeComparer propertyType = new PropertyTypeComparer();
        internal static EnumerationValueComparer enumerationValue = new EnumerationValueComparer();
        internal static TranslationComparer translation = new TranslationComparer();
        internal static ObjectTypeComparer objectType = new ObjectTypeComparer();
        internal static ReturnTypeComparer returnType = new ReturnTypeComparer();
        internal static ActionVariableComparer actionVariable = new ActionVariableComparer();

        /// <summary>
        /// Hashing only by Key stays consistent with Equals: two property types with the same Key
        /// can share a hash and still be unequal.
        /// </summary>
        internal class PropertyTypeComparer : IEqualityComparer<WidgetPropertyType>
        {
            public bool Equals(WidgetPropertyType x, WidgetPropertyType y)
            {
                // Two nulls are equal; a null and a non-null are not. IsEqualTo is reached only
                // when both are non-null.
                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                {
                    return ReferenceEquals(x, y);
                }

                return x.IsEqualTo(y);
            }

            public int GetHashCode(WidgetPropertyType obj)
            {
                // A null object or a null Key hashes to 0.
                return obj?.Key?.GetHashCode() ?? 0;
            }
        }

        internal class EnumerationValueComparer : IEqualityComparer<WidgetEnumerationValue>
        {
            public bool Equals(WidgetEnumerationValue x, WidgetEnumerationValue y)
            {
                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                {
                    return ReferenceEquals(x, y);
                }

                return x.IsEqualTo(y);
            }

            public int GetHashCode(WidgetEnumerationValue obj)
            {
                return obj?.Key?.GetHashCode() ?? 0;
            }
        }

        internal class TranslationComparer : IEqualityComparer<WidgetTranslation>
        {
            public bool Equals(WidgetTranslation x, WidgetTranslation y)
            {
                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                {
                    return ReferenceEquals(x, y);
                }

                return x.IsEqualTo(y);
            }

            public int GetHashCode(WidgetTranslation obj)
            {
                // Hashes by LanguageCode alone, and a null object or a null code gives 0.
                return obj?.LanguageCode?.GetHashCode() ?? 0;
            }
        }

        internal class ObjectTypeComparer : IEqualityComparer<WidgetObjectType>
        {
            public bool Equals(WidgetObjectType x, WidgetObjectType y)
            {
                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                {
                    return ReferenceEquals(x, y);
                }

                return x.IsEqualTo(y);
            }

            /// <summary>
            /// The constant 0 fits any equality, because equal object types always get the same
            /// hash. All object types share one hash bucket.
            /// </summary>
            public int GetHashCode(WidgetObjectType obj)
            {
                return 0;
            }
        }

        internal class ReturnTypeComparer : IEqualityComparer<WidgetReturnType>
        {
            public bool Equals(WidgetReturnType x, WidgetReturnType y)
            {
                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                {
                    return ReferenceEquals(x, y);
                }

                return x.IsEqualTo(y);
            }

            public int GetHashCode(WidgetReturnType obj)
            {
                // Uses only Type, so return types with the same Type but a different IsList or
                // EntityProperty share a hash and stay unequal.
                return obj == null ? 0 : obj.Type.GetHashCode();
            }
        }

        internal class ActionVariableComparer : IEqualityComparer<WidgetActionVariable>
        {
            public bool Equals(WidgetActionVariable x, WidgetActionVariable y)
            {
                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                {
                    return ReferenceEquals(x, y);
                }

                return x.IsEqualTo(y);
            }

            public int GetHashCode(WidgetActionVariable obj)
            {
                // Matches PropertyTypeComparer: the hash comes from Key, and a null object or Key
                // gives 0.
                return obj?.Key?.GetHashCode() ?? 0;
            }
        }
    }
}
