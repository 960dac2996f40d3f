/*
 * Converts an element's public documentation into Core vocabulary annotations on a given EDM
 * target: the summary becomes Description and the description becomes LongDescription.
 */
using System.Collections.Generic;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.V1;

namespace Zenranix.Modeler.Integration
{
    static class HasPublicDocumentationExtensions
    {
        /// <summary>
        /// Lazily yields zero, one or two annotations. A null or empty text yields nothing for its
        /// term, so an undocumented element adds no annotations.
        /// </summary>
        public static IEnumerable<IEdmVocabularyAnnotation> CreateDescriptionAnnotations(this IHasPublicDocumentation hasPublicDocumentation, IEdmVocabularyAnnotatable target)
        {
            if (!string.IsNullOrEmpty(hasPublicDocumentation.Summary))
            {
                yield return new EdmVocabularyAnnotation(
                    target,
                    CoreVocabularyModel.DescriptionTerm,
                    new EdmStringConstant(hasPublicDocumentation.Summary));
            }

            if (!string.IsNullOrEmpty(hasPublicDocumentation.Description))
            {
                yield return new EdmVocabularyAnnotation(
                    target,
                    CoreVocabularyModel.LongDescriptionTerm,
                    new EdmStringConstant(hasPublicDocumentation.Description));
            }
        }
    }
}
