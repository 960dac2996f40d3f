/*
 * Holds the names used to find Capabilities vocabulary annotations in OData metadata. Constants
 * that hold a full dotted term name identify an annotation term. The short names that follow each
 * one are property names read from inside that term's record.
 */
namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
    public static class CapabilitiesVocabularyTerms
    {
        // Org.OData.Capabilities.V1
        public const string COUNT_RESTRICTIONS = "Org.OData.Capabilities.V1.CountRestrictions";
        /// <summary>
        /// A property name, not a term: look it up inside the CountRestrictions record rather than
        /// as an annotation of its own.
        /// </summary>
        public const string COUNTABLE_PROPERTY_NAME = "Countable";

        public const string SORT_RESTRICTIONS = "Org.OData.Capabilities.V1.SortRestrictions";
        public const string SORTABLE_ANNOTATION_NAME = "Sortable";
        public const string NON_SORTABLE_PROPERTIES_NAME = "NonSortableProperties";

        public const string FILTER_RESTRICTIONS = "Org.OData.Capabilities.V1.FilterRestrictions";
        public const string FILTERABLE_ANNOTATION_NAME = "Filterable";
        public const string NON_FILTERABLE_PROPERTIES_NAME = "NonFilterableProperties";

        /// <summary>
        /// A standalone term; no record property names are listed for it.
        /// </summary>
        public const string QUERY_SEGMENT_SUPPORTED = "Org.OData.Capabilities.V1.QuerySegmentSupported";

        public const string UPDATE_RESTRICTIONS = "Org.OData.Capabilities.V1.UpdateRestrictions";
        public const string UPDATABLE_ANNOTATION_NAME = "Updatable";
        public const string DELTA_UPDATE_SUPPORTED_ANNOTATION_NAME = "DeltaUpdateSupported";
        public const string UPDATE_METHOD_ANNOTATION_NAME = "UpdateMethod";

        /// <summary>
        /// These two lists also belong to the UpdateRestrictions record above; one names plain
        /// properties, the other navigation properties.
        /// </summary>
        public const string NON_UPDATABLE_PROPERTIES_NAME = "NonUpdatableProperties";
        public const string NON_UPDATABLE_NAVIGATION_PROPERTIES_NAME = "NonUpdatableNavigationProperties";

        public const string INSERT_RESTRICTIONS = "Org.OData.Capabilities.V1.InsertRestrictions";
        public const string NON_INSERTABLE_PROPERTIES_NAME = "NonInsertableProperties";
        public const string NON_INSERTABLE_NAVIGATION_PROPERTIES_NAME = "NonInsertableNavigationProperties"; 
        public const string INSERTABLE_ANNOTATION_NAME = "Insertable";

        public const string DELETE_RESTRICTIONS = "Org.OData.Capabilities.V1.DeleteRestrictions";
        public const string DELETABLE_ANNOTATION_NAME = "Deletable";

        /// <summary>
        /// Despite the _NAME suffix, these two hold full term names, not record property names.
        /// </summary>
        public const string TOP_SUPPORTED_ANNOTATION_NAME = "Org.OData.Capabilities.V1.TopSupported";
        public const string SKIP_SUPPORTED_ANNOTATION_NAME = "Org.OData.Capabilities.V1.SkipSupported";
    }
}
