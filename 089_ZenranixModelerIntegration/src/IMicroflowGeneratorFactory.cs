/*
 * Creates a microflow generator for a published REST resource and an entity, chosen by the
 * standard method; the key attribute may be null.
 */
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public interface IMicroflowGeneratorFactory
    {
        IMicroflowGenerator CreateEntityMicroflowGenerator(PublishedRestServiceResource resource, IEntity entity, [CanBeNull] IAttr keyAttribute, string keyParameterName, RestOperationStandardMethod generatorType);
    }
}
