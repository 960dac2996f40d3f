/*
 * Emits Core vocabulary documentation annotations for anything with public documentation,
 * attaching them to the given annotatable EDM element.
 */
using System.Collections.Generic;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.V1;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal static class HasPublicDocumentationExtensions
    {
        /// <summary>
        /// Lazy iterator: Summary and Description are read only when the result is enumerated.
        /// </summary>
        public static IEnumerable<IEdmVocabularyAnnotation> CreateDescriptionAnnotations(this IHasPublicDocumentation hasPublicDocumentation, IEdmVocabularyAnnotatable target)
        {
            // Summary becomes a Core Description annotation and Description a LongDescription;
            // each is skipped when null or empty, so the sequence holds zero, one or two
            // annotations.
            if (!string.IsNullOrEmpty(hasPublicDocumentation.Summary))
            {
                yield return new EdmVocabularyAnnotation(
                    target,
                    CoreVocabularyModel.DescriptionTerm,
                    new EdmStringConstant(hasPublicDocumentation.Summary)
                );
            }
            if (!string.IsNullOrEmpty(hasPublicDocumentation.Description))
            {
                yield return new EdmVocabularyAnnotation(
                    target,
                    CoreVocabularyModel.LongDescriptionTerm,
                    new EdmStringConstant(hasPublicDocumentation.Description)
                );
            }
        }
    }
}
