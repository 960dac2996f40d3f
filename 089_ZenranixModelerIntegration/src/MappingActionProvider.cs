/*
 * Supplies the two mapping microflow actions, import and export, under the shared category; each
 * action type pairs a caption with a factory that builds the action from its argument.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    [Service]
    class MappingActionProvider : IntegrationMicroflowActionProvider
    {
        protected override IList<IMicroflowActionType> CreateTypes()
        {
            return new List<IMicroflowActionType>
            {
                new MicroflowActionType<ImportAction>(ImportAction.CAPTION, CATEGORY_NAME, a => new ImportAction(a)),
                new MicroflowActionType<ExportAction>(ExportAction.CAPTION, CATEGORY_NAME, a => new ExportAction(a))
            };
        }
    }
}
