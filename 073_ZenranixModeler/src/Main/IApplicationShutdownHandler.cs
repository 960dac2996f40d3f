/*
 * Contract for code that runs at application shutdown, through a single OnShutdown method.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    [RegisterAll]
    public interface IApplicationShutdownHandler
    {
        void OnShutdown();
    }
}
