/*
 * Registers two REST microflow action types under the shared integration category. "Call REST
 * service" creates a RestCallAction through the constructor that also sets location override to
 * true, while "Send REST request" receives only the container.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    class RestConsumeActionProvider : IntegrationMicroflowActionProvider
    {
        protected override IList<IMicroflowActionType> CreateTypes()
        {
            return new List<IMicroflowActionType>
            {
                new MicroflowActionType<RestCallAction>("Call REST service", CATEGORY_NAME, a => new RestCallAction(a ,true)),
                new MicroflowActionType<RestOperationCallAction>("Send REST request", CATEGORY_NAME, a => new RestOperationCallAction(a)),
            };
        }
    }
}
