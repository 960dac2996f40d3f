/*
 * Adds the controls for one parameter value; the view store calls it with the call action for each
 * mapping.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.CodeActions
{
    public interface IParameterValueView
    {
        void CollectControls(IGroup grp, IMicroflowAction action);
    }
}
