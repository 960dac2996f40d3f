/*
 * Maps a standard REST operation kind to the generator that builds its microflow for the given
 * resource and entity. The GetAll and Patch generators receive only the resource and entity. The
 * GetByKey, Delete and Post generators also receive the key attribute and key parameter name, so
 * callers must supply these for those kinds.
 */
using Zenranix.Modeler.DomainModels;
using System;

namespace Zenranix.Modeler.Integration
{
    public class MicroflowGeneratorFactory : IMicroflowGeneratorFactory
    {
        public IMicroflowGenerator CreateEntityMicroflowGenerator(PublishedRestServiceResource resource, IEntity entity, IAttr keyAttribute,
            string keyParameterName, RestOperationStandardMethod generatorType)
        {
            switch (generatorType)
            {
                case RestOperationStandardMethod.GetAll:
                    return new GetAllOperationMicroflowGenerator(resource, entity);
                case RestOperationStandardMethod.GetByKey:
                    return new GetByKeyOperationMicroflowGenerator(resource, entity, keyAttribute, keyParameterName);
                case RestOperationStandardMethod.Delete:
                    return new DeleteOperationMicroflowGenerator(resource, entity, keyAttribute, keyParameterName);
                case RestOperationStandardMethod.Post:
                    return new PostOperationMicroflowGenerator(resource, entity, keyAttribute, keyParameterName);
                case RestOperationStandardMethod.Patch:
                    return new PatchOperationMicroflowGenerator(resource, entity);
                default:
                    // Any other value of RestOperationStandardMethod, including an undefined
                    // integer cast to it, has no generator and throws here.
                    throw new NotImplementedException();
            }
        }
    }
}
