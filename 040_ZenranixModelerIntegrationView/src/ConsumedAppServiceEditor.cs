/*
 * Opens a consumed app service in a tabbed editor whose content is laid out by a
 * ConsumedAppServiceSpec for that same service.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.View
{
    public class ConsumedAppServiceEditor : UIFrameworkTabbedEditorControl
    {
        public ConsumedAppServiceEditor(IConsumedAppService importedAppService) : base(importedAppService)
        {
            ConsumedAppServiceSpec gridSpec = new ConsumedAppServiceSpec(importedAppService);
            Init(gridSpec);
        }
    }
}
