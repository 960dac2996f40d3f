/*
 * An object that may define a variable; Variable is null when it defines none.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows
{
    public interface IMaybeVariableSource
    {
        [CanBeNull]
        VariableDefinition Variable { get;  }
    }
}
