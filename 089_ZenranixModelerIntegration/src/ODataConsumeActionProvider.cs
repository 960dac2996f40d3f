/*
 * Registers the three OData consume actions (send, delete and call action) as microflow action
 * types. Each type gets its caption, the provider's category and a factory that builds the action
 * for a given argument.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    class ODataConsumeActionProvider : IntegrationMicroflowActionProvider
    {
        protected override IList<IMicroflowActionType> CreateTypes() {
            return new List<IMicroflowActionType>
            {
                new MicroflowActionType<SendExternalObject>(SendExternalObject.CAPTION, CATEGORY_NAME, a => new SendExternalObject(a)), 
                new MicroflowActionType<DeleteExternalObject>(DeleteExternalObject.CAPTION, CATEGORY_NAME, a => new DeleteExternalObject(a)),
                new MicroflowActionType<CallExternalAction>(CallExternalAction.CAPTION, CATEGORY_NAME, a => new CallExternalAction(a))
            };
        }
    }
}
