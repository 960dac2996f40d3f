/*
 * Top-level view of a parsed OData v4 model that hands out wrappers for its entity container and
 * entity types and reads model-wide annotations. Each property builds new wrappers each time it is
 * read.
 */
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

internal class EdmxModelV4 : IEdmxModel
{
    [NotNull] private readonly IEdmModel model;

    public EdmxModelV4([NotNull] IEdmModel model)
    {
        this.model = model;
    }

    public ODataVersion ODataVersion => ODataVersion.OData4;

    /// <summary>
    /// Null when the annotation is missing or is not a boolean constant expression.
    /// </summary>
    public bool? SupportsQuerySegment =>
        (model.GetCapabilityAnnotationExpression("Org.OData.Capabilities.V1.QuerySegmentSupported") as IEdmBooleanConstantExpression)?.Value;

    /// <summary>
    /// Yields one inner sequence per referenced document, listing the namespaces it includes.
    /// </summary>
    public IEnumerable<IEnumerable<string>> References => model.GetEdmReferences().Select(r => r.Includes.Select(inc => inc.Namespace));

    public IEnumerable<string> DeclaredNamespaces => model.DeclaredNamespaces;

    /// <summary>
    /// Yields zero or one container, because the model exposes a single EntityContainer.
    /// </summary>
    public IEnumerable<IEdmxEntityContainer> EntityContainers =>
        model.EntityContainer is not null
            ? new[] { new EdmxEntityContainerV4(model, model.EntityContainer) }
            : Enumerable.Empty<IEdmxEntityContainer>();

    public IEnumerable<IEdmxEntityType> EntityTypes =>
        model.SchemaElements.OfType<IEdmEntityType>().Select(entityType => new EdmxEntityTypeV4(model, entityType));

    public ElementDocumentation? Documentation => model.GetDocumentation(model.EntityContainer);
}
