/*
 * Builds OData Capabilities vocabulary annotations that tell clients what an entity set or entity
 * container permits. Terms are looked up by short name, such as "InsertRestrictions", through
 * FindDeclaredTerm in the Capabilities vocabulary model. Record-valued restrictions flow through
 * the Restriction overloads: the boolean and single-expression forms wrap their argument and defer
 * to the dictionary form, which turns each entry into a record property. The Insert, Update and
 * Delete builders add their detail properties only when the operation is allowed. Top, Skip,
 * Batch, CrossJoin, QuerySegment and SupportedFormats annotate their target with a bare value
 * instead of a record.
 */
using System.Linq;
using System.Collections.Generic;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.V1;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal static class CapabilitiesVocabulary
    {
        /// <summary>
        /// Prefix joined with a term's short name to form its qualified name in the Capabilities
        /// vocabulary.
        /// </summary>
        const string NamespaceName = "Org.OData.Capabilities.V1";

        static IEdmTerm FindDeclaredTerm(string termName)
        {
            // Qualifies the short name before the lookup, e.g. "CountRestrictions" becomes
            // "Org.OData.Capabilities.V1.CountRestrictions".
            return CapabilitiesVocabularyModel.Instance.FindDeclaredTerm($"{NamespaceName}.{termName}");
        }

        /// <summary>
        /// Shortest form, used by Searchable and Countable: wraps the flag in a boolean constant
        /// and passes it on as a one-property record.
        /// </summary>
        static IEdmVocabularyAnnotation Restriction(this IEdmEntitySet @this, string termName, string propertyName, bool value)
        {
            return @this.Restriction(
                termName,
                propertyName,
                new EdmBooleanConstant(value)
            );
        }
        /// <summary>
        /// Puts the single property into a one-entry dictionary so that the record is built by the
        /// dictionary overload.
        /// </summary>
        static IEdmVocabularyAnnotation Restriction(this IEdmEntitySet @this, string termName, string propertyName, IEdmExpression value)
        {
            return @this.Restriction(
                termName,
                new Dictionary<string, IEdmExpression>
                {
                    [propertyName] = value
                });
        }

        /// <summary>
        /// Every restriction record ends here: each dictionary entry becomes one record property
        /// named by its key, and the record is attached to the entity set under the looked-up term.
        /// </summary>
        static IEdmVocabularyAnnotation Restriction(this IEdmEntitySet @this, string termName, IDictionary<string, IEdmExpression> values)
        {
            var term = FindDeclaredTerm(termName);

            var propertyConstructors = values
                .Select(entry => new EdmPropertyConstructor(entry.Key, entry.Value));
            var record = new EdmRecordExpression(propertyConstructors);

            return new EdmVocabularyAnnotation(@this, term, record);
        }

        // § 2.3.2 Insert Restrictions

        internal static IEdmVocabularyAnnotation InsertRestrictions(this IEdmEntitySet @this,
            bool value,
            IEnumerable<string> nonInsertableProperties,
            IEnumerable<string> nonInsertableNavigationProperties,
            IEnumerable<string> requiredProperties
        )
        {
            // Insertable is always present, while the remaining properties are added only for an
            // insertable set, so a false value yields a record with just Insertable = false.
            var values = new Dictionary<string, IEdmExpression>
            {
                ["Insertable"] = new EdmBooleanConstant(value)
            };

            if (value)
            {
                // Empty lists are left out rather than emitted as empty collections; value true
                // with nonInsertableProperties ["Id"] and the other two lists empty gives
                // Insertable, NonInsertableProperties [Id], MaxLevels 0 and
                // TypecastSegmentSupported false.
                if (nonInsertableProperties.Any())
                {
                    values.Add("NonInsertableProperties", new EdmCollectionExpression(
                        nonInsertableProperties.Select(v => new EdmPropertyPathExpression(v))
                    ));
                }
                if (nonInsertableNavigationProperties.Any())
                {
                    // Navigation names become navigation property paths, unlike the structural
                    // lists, which become property paths.
                    values.Add("NonInsertableNavigationProperties", new EdmCollectionExpression(
                        nonInsertableNavigationProperties.Select(v => new EdmNavigationPropertyPathExpression(v))
                    ));
                }
                if (requiredProperties.Any())
                {
                    values.Add($"RequiredProperties", new EdmCollectionExpression(
                        requiredProperties.Select(v => new EdmPropertyPathExpression(v))
                    ));
                }

                // These two values are fixed for every insertable set, whatever the lists hold.
                values.Add("MaxLevels", new EdmIntegerConstant(0));
                values.Add("TypecastSegmentSupported", new EdmBooleanConstant(false));
            }

            return @this.Restriction("InsertRestrictions", values);
        }

        internal static IEdmVocabularyAnnotation NoDeepInsertSupport(this IEdmEntitySet @this)
        {
            // Declares deep insert and Content-ID references unsupported for the set; there is no
            // argument to turn them on.
            var values = new Dictionary<string, IEdmExpression>
            {
                ["Supported"] = new EdmBooleanConstant(false),
                ["ContentIDSupported"] = new EdmBooleanConstant(false)
            };

            return @this.Restriction("DeepInsertSupport", values);
        }

        // § 2.3.3 Update Restrictions
        internal static IEdmVocabularyAnnotation UpdateRestrictions(this IEdmEntitySet @this,
            bool value,
            IEnumerable<string> nonUpdatableProperties,
            IEnumerable<string> nonUpdatableNavigationProperties
        )
        {
            // As with inserts, a false value leaves Updatable as the only property.
            var values = new Dictionary<string, IEdmExpression>
            {
                ["Updatable"] = new EdmBooleanConstant(value)
            };

            if (value)
            {
                // The enum type and member are built anew on each call and serve only as this
                // annotation's UpdateMethod value.
                var patchEnum = new EdmEnumMember(
                    new EdmEnumType(NamespaceName, "HttpMethod"),
                    "PATCH",
                    new EdmEnumMemberValue(2)
                );

                // These four are fixed for every updatable set, declaring PATCH as the update
                // method with delta updates but no filter or type-cast segments.
                values.Add("DeltaUpdateSupported", new EdmBooleanConstant(true));
                values.Add("UpdateMethod", new EdmEnumMemberExpression(new[] { patchEnum }));
                values.Add("FilterSegmentSupported", new EdmBooleanConstant(false));
                values.Add("TypecastSegmentSupported", new EdmBooleanConstant(false));

                if (nonUpdatableProperties.Any())
                {
                    values.Add("NonUpdatableProperties", new EdmCollectionExpression(
                        nonUpdatableProperties.Select(v => new EdmPropertyPathExpression(v))
                    ));
                }

                if (nonUpdatableNavigationProperties.Any())
                {
                    values.Add("NonUpdatableNavigationProperties", new EdmCollectionExpression(
                        nonUpdatableNavigationProperties.Select(v => new EdmNavigationPropertyPathExpression(v))
                    ));
                }

                values.Add("MaxLevels", new EdmIntegerConstant(0));
            }

            return @this.Restriction("UpdateRestrictions", values);
        }

        // § 2.3.4 Delete Restrictions
        internal static IEdmVocabularyAnnotation DeleteRestrictions(this IEdmEntitySet @this,
            bool value,
            IEnumerable<string> nonDeletableNavigationProperties
        )
        {
            // A false value yields just Deletable; a true one adds the fixed MaxLevels,
            // FilterSegmentSupported and TypecastSegmentSupported values and, when the list is
            // non-empty, the non-deletable navigation paths.
            var values = new Dictionary<string, IEdmExpression>
            {
                ["Deletable"] = new EdmBooleanConstant(value)
            };

            if (value)
            {
                if (nonDeletableNavigationProperties.Any())
                {
                    values.Add("NonDeletableNavigationProperties", new EdmCollectionExpression(
                        nonDeletableNavigationProperties.Select(v => new EdmNavigationPropertyPathExpression(v))
                    ));
                }

                values.Add("MaxLevels", new EdmIntegerConstant(0));
                values.Add("FilterSegmentSupported", new EdmBooleanConstant(false));
                values.Add("TypecastSegmentSupported", new EdmBooleanConstant(false));
            }

            return @this.Restriction("DeleteRestrictions", values);
        }

        // § 2.4 Filter Restrictions
        internal static IEdmVocabularyAnnotation FilterRestrictions(this IEdmEntitySet @this,
            bool value,
            IEnumerable<string> nonFilterableProperties
        )
        {
            var values = new Dictionary<string, IEdmExpression>
            {
                ["Filterable"] = new EdmBooleanConstant(value)
            };

            // The exclusion list is dropped both when filtering is off and when it is empty, so
            // Filterable = false never carries NonFilterableProperties.
            if (value && nonFilterableProperties.Any())
            {
                values.Add("NonFilterableProperties", new EdmCollectionExpression(
                    nonFilterableProperties.Select(v => new EdmPropertyPathExpression(v))
                ));
            }

            return @this.Restriction("FilterRestrictions", values);
        }

        // § 2.4 Sort Restrictions
        internal static IEdmVocabularyAnnotation SortRestrictions(this IEdmEntitySet @this,
            bool value,
            IEnumerable<string> nonSortableProperties
        )
        {
            var values = new Dictionary<string, IEdmExpression>
            {
                ["Sortable"] = new EdmBooleanConstant(value)
            };

            // Same rule as filtering: exclusions appear only for a sortable set with at least one
            // excluded name.
            if (value && nonSortableProperties.Any())
            {
                values.Add("NonSortableProperties", new EdmCollectionExpression(
                    nonSortableProperties.Select(v => new EdmPropertyPathExpression(v))
                ));
            }

            return @this.Restriction("SortRestrictions", values);
        }

        // § 2.6 Search Restrictions
        internal static IEdmVocabularyAnnotation Searchable(this IEdmEntitySet @this, bool value)
        {
            // Produces a SearchRestrictions record holding only Searchable.
            return @this.Restriction("SearchRestrictions", "Searchable", value);
        }
        // § 2.7 Count Restrictions
        internal static IEdmVocabularyAnnotation Countable(this IEdmEntitySet @this, bool value)
        {
            // Produces a CountRestrictions record holding only Countable.
            return @this.Restriction("CountRestrictions", "Countable", value);
        }

        // TopSupported
        internal static IEdmVocabularyAnnotation TopSupported(this IEdmEntitySet @this, bool value)
        {
            // Unlike the restriction builders, this annotates with the boolean itself rather than
            // a record.
            return new EdmVocabularyAnnotation(@this, FindDeclaredTerm("TopSupported"), new EdmBooleanConstant(value));
        }

        // SkipSupported
        internal static IEdmVocabularyAnnotation SkipSupported(this IEdmEntitySet @this, bool value)
        {
            return new EdmVocabularyAnnotation(@this, FindDeclaredTerm("SkipSupported"), new EdmBooleanConstant(value));
        }

        // BatchSupported
        internal static IEdmVocabularyAnnotation BatchSupported(this IEdmEntityContainer @this, bool value)
        {
            // Targets the entity container rather than an entity set, as do the three annotations
            // below.
            return new EdmVocabularyAnnotation(@this, FindDeclaredTerm("BatchSupported"), new EdmBooleanConstant(value));
        }

        // CrossJoinSupported
        // Specifies whether service operation supports $crossjoin
        internal static IEdmVocabularyAnnotation CrossJoinSupported(this IEdmEntityContainer @this, bool value)
        {
            return new EdmVocabularyAnnotation(@this, FindDeclaredTerm("CrossJoinSupported"), new EdmBooleanConstant(value));
        }

        // QuerySegmentSupported
        internal static IEdmVocabularyAnnotation QuerySegmentSupported(this IEdmEntityContainer @this, bool value)
        {
            return new EdmVocabularyAnnotation(@this, FindDeclaredTerm("QuerySegmentSupported"), new EdmBooleanConstant(value));
        }

        // SupportedFormats
        internal static IEdmVocabularyAnnotation SupportedFormats(this IEdmEntityContainer @this, string value)
        {
            // The one format string is wrapped in a single-element collection, so each call
            // declares exactly one format.
            return new EdmVocabularyAnnotation(@this, FindDeclaredTerm("SupportedFormats"), new EdmCollectionExpression(new EdmStringConstant(value)));
        }
    }
}
