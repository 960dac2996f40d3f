/*
 * Tells whether a Java action is a system action and supplies its manual code.
 */
using Zenranix.Modeler.CodeGeneration;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    public interface ISystemActionsCodeProvider
    {
        bool IsSystemAction(IJavaAction action);

        IManualCode GetManualCode(IJavaAction action);
    }
}
