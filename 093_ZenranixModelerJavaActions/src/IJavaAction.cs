/*
 * A code action that can also be exposed and is addressed by a Java action identifier.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.ExposedActions;

namespace Zenranix.Modeler.JavaActions
{
    public interface IJavaAction : ICodeAction, IExposableAction
    {
        JavaActionIdentifier Identifier { get; }
    }
}
