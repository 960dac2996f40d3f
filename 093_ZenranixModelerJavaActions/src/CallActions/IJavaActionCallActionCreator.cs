/*
 * Contract for building a call action for a non-null Java action inside an action activity.
 */
using Zenranix.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    public interface IJavaActionCallActionCreator
    {
        JavaActionCallAction CreateAction(ActionActivity container, [NotNull] JavaAction javaAction);
    }
}
