/*
 * Pairs an EDM element that can carry vocabulary annotations with the annotations attached to it.
 * Neither member changes after construction.
 */
#nullable disable
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Microsoft.OData.Edm.Vocabularies;
using MoreLinq;

namespace Zenranix.Modeler.Integration
{
    public class Annotated<T> where T : IEdmVocabularyAnnotatable
    {
        public Annotated(T value, IEnumerable<IEdmVocabularyAnnotation> annotations)
        {
            Value = value;
            Annotations = annotations;
        }

        public T Value { get; }
        public IEnumerable<IEdmVocabularyAnnotation> Annotations { get; }

        /// <summary>
        /// Builds a new wrapper with the extra annotation at the end of the sequence and leaves
        /// this instance as it was.
        /// </summary>
        public Annotated<T> Append(IEdmVocabularyAnnotation annotation) =>
            new Annotated<T>(Value, MoreEnumerable.Append(Annotations, annotation));

        /// <summary>
        /// Seeds the annotation sequence with whatever description annotations the documentation
        /// source creates for the value.
        /// </summary>
        public static Annotated<TDoc> WithDescription<TDoc>(TDoc value, IHasPublicDocumentation hasPublicDocumentation) where TDoc : IEdmVocabularyAnnotatable =>
            new Annotated<TDoc>(value, hasPublicDocumentation.CreateDescriptionAnnotations(value));
    }
}
