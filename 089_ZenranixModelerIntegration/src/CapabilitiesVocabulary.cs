/*
 * Builds OData Capabilities vocabulary annotations as extension methods. Entity sets get
 * restriction records that hold a single boolean property, while entity containers get a bare
 * boolean constant or a string collection. Every term is resolved by its qualified name in the
 * library's Capabilities vocabulary model, so each term name passed here must match a term
 * declared there.
 */
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.V1;

namespace Zenranix.Modeler.Integration
{
    internal static class CapabilitiesVocabulary
    {
        private const string NamespaceName = "Org.OData.Capabilities.V1";

        /// <summary>
        /// Prefixes the term name with the vocabulary namespace and looks it up in the library's
        /// Capabilities model. For example, "InsertRestrictions" becomes
        /// "Org.OData.Capabilities.V1.InsertRestrictions".
        /// </summary>
        private static IEdmTerm FindDeclaredTerm(string termName)
        {
            return CapabilitiesVocabularyModel.Instance.FindDeclaredTerm(NamespaceName + "." + termName);
        }

        /// <summary>
        /// Wraps the value in a record with exactly one property, and no other properties of the
        /// restriction are set. For example, Insertable(false) yields an InsertRestrictions
        /// annotation whose record holds only Insertable = false.
        /// </summary>
        private static IEdmVocabularyAnnotation Restriction(
            this IEdmEntitySet @this,
            string termName,
            string propertyName,
            bool value)
        {
            IEdmTerm term = FindDeclaredTerm(termName);
            IEdmRecordExpression record = new EdmRecordExpression(
                new EdmPropertyConstructor(propertyName, new EdmBooleanConstant(value))
            );

            return new EdmVocabularyAnnotation(@this, term, record);
        }

        internal static IEdmVocabularyAnnotation Insertable(this IEdmEntitySet @this, bool value)
        {
            return Restriction(@this, "InsertRestrictions", "Insertable", value);
        }

        internal static IEdmVocabularyAnnotation Updatable(this IEdmEntitySet @this, bool value)
        {
            return Restriction(@this, "UpdateRestrictions", "Updatable", value);
        }

        internal static IEdmVocabularyAnnotation Deletable(this IEdmEntitySet @this, bool value)
        {
            return Restriction(@this, "DeleteRestrictions", "Deletable", value);
        }

        internal static IEdmVocabularyAnnotation Searchable(this IEdmEntitySet @this, bool value)
        {
            return Restriction(@this, "SearchRestrictions", "Searchable", value);
        }

        /// <summary>
        /// Boolean container-level terms take a bare constant, unlike the record form used for entity set
        /// restrictions.
        /// </summary>
        internal static IEdmVocabularyAnnotation BatchSupported(this IEdmEntityContainer @this, bool value)
        {
            return new EdmVocabularyAnnotation(
                @this,
                FindDeclaredTerm("BatchSupported"),
                new EdmBooleanConstant(value)
            );
        }

        internal static IEdmVocabularyAnnotation CrossJoinSupported(this IEdmEntityContainer @this, bool value)
        {
            return new EdmVocabularyAnnotation(
                @this,
                FindDeclaredTerm("CrossJoinSupported"),
                new EdmBooleanConstant(value)
            );
        }

        /// <summary>
        /// A single format string is wrapped in a one-element collection. For example,
        /// "application/json" becomes a collection holding only that string.
        /// </summary>
        internal static IEdmVocabularyAnnotation SupportedFormats(this IEdmEntityContainer @this, string value)
        {
            return new EdmVocabularyAnnotation(
                @this,
                FindDeclaredTerm("SupportedFormats"),
                new EdmCollectionExpression(new EdmStringConstant(value))
            );
        }
    }
}
