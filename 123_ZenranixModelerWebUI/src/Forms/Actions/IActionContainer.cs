/*
 * Document object that returns the action configuration for a given client action.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public interface IActionContainer : IDocumentObject
    {
        ActionConfig GetActionConfig(ClientAction clientAction);
    }
}
