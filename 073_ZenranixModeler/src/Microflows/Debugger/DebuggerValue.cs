/*
 * Base class for values shown in the debugger. The name is fixed when the object is built, and
 * each subclass supplies the icon, type name and value text.
 */
using System.Drawing;

namespace Zenranix.Modeler.Microflows.Debugger
{
    public abstract class DebuggerValue
    {
        protected DebuggerValue(string name)
        {
            Name = name;
        }

        public abstract Image Icon { get; }

        public string Name { get; private set; }
        public abstract string TypeName { get; }
        public abstract string Value { get; }
    }
}
