/*
 * Declares a location that may belong to a Sprintr project and holds a line with a caption.
 */
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.WindowsShell
{
    public interface IRevLocation
    {
        bool IsSprintrProject { get; }

        ISprintrProject SprintrProject { get; }

        IRevLine Line { get; }
    }

    public interface IRevLine
    {
        string Caption { get; }
    }
}
