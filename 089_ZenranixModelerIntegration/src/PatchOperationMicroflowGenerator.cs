/*
 * Generates a PATCH operation microflow for an entity, with a single "body" parameter of that
 * entity's object type and no return value. Unlike the get-by-key generator, it adds no actions.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class PatchOperationMicroflowGenerator : MicroflowGenerator
    {
        private readonly IEntity entity;

        /// <summary>
        /// The location is the resource's container's container, or null when either link is null.
        /// </summary>
        public PatchOperationMicroflowGenerator(PublishedRestServiceResource resource, IEntity entity): base(resource?.Container?.Container)
        {
            this.entity = entity ?? throw new ArgumentNullException("entity");

            suggestedName = $"{this.entity.Name}_Patch";
        }

        public override Zenranix.Modeler.Microflows.Microflow Generate()
        {
            base.Generate();

            var objectType = DataType.Object(this.entity);

            microflowParameters.Add(new NameAndType("body", objectType));

            microflow.InitParametersAndReturnType(microflowParameters, DataType.Void);
            return microflow;
        }
    }
}
