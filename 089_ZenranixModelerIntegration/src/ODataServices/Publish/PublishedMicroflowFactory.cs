/*
 * Builds published microflows and adds IMicroflow extension helpers that decide which parts of a
 * microflow can be published, with HttpResponse-typed parameters always left out. Create makes the
 * published microflow, builds one published parameter for each remaining microflow parameter, and
 * adds them all in one AddParameters call, so enumerations are refreshed once instead of once per
 * parameter.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    public static class PublishedMicroflowFactory
    {
        /// <summary>
        /// Keeps every parameter whose type is not HttpResponse, in the microflow's order; Check
        /// and Create both depend on this filter.
        /// </summary>
        public static IEnumerable<IMicroflowParameter> GetParametersToPublish(this IMicroflow microflow)
        {
            return microflow.GetParameters().Where(mp => mp.Type != SystemModuleDataTypes.HttpResponseType);
        }

        public static PublishedMicroflow Create(PublishedODataService container, IMicroflow microflow)
        {
            var publish = new PublishedMicroflow(container, microflow.Identifier);
            List<PublishedMicroflowParameter> toPublish = new List<PublishedMicroflowParameter>();
            foreach (IMicroflowParameter parameter in microflow.GetParametersToPublish())
            {
                var pubParam = new PublishedMicroflowParameter(publish);
                pubParam.SetMicroflowParameterId((MicroflowParameterIdentifier)parameter.Identifier);
                toPublish.Add(pubParam);
            }
            publish.AddParameters(toPublish);
            return publish;
        }

        /// <summary>
        /// Takes the entity of each publishable parameter and of the return type, drops nulls from
        /// non-entity types, removes duplicates and keeps those the service does not publish. With
        /// two Order parameters, a Customer return and only Order published, the result is Customer
        /// alone.
        /// </summary>
        public static IEnumerable<EntityIdentifier> MissingReferencedEntities(this IMicroflow microflow, PublishedODataService service)
        {
            return microflow.GetParametersToPublish().Select(p => p.Type.EntityId).Append(microflow.ReturnType.EntityId)
                .WhereNotNull().Distinct().Where(e => !service.IsPublished(e));
        }
    }
}
