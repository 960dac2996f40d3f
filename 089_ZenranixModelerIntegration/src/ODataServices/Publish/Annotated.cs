/*
 * Pairs an annotatable EDM element with the vocabulary annotations that belong to it, so both
 * travel together while a model is being built.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

public class Annotated<T>(T value, IEnumerable<IEdmVocabularyAnnotation> annotations)
    where T : IEdmVocabularyAnnotatable
{
    public T Value { get; } = value;
    public IEnumerable<IEdmVocabularyAnnotation> Annotations { get; } = annotations;

    /// <summary>
    /// Returns a new instance with the annotation added last, leaving this instance and its
    /// sequence unchanged.
    /// </summary>
    public Annotated<T> Append(IEdmVocabularyAnnotation annotation)
        => new(Value, Annotations.Append(annotation));

    public static Annotated<TDoc> WithDescription<TDoc>(TDoc value, IHasPublicDocumentation hasPublicDocumentation)
        where TDoc : IEdmVocabularyAnnotatable
        => new(value, hasPublicDocumentation.CreateDescriptionAnnotations(value));
}
