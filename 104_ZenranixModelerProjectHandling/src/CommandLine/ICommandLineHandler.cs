/*
 * Declares the contract for acting on options passed on the command line.
 */
using Zenranix.Modeler.ProjectHandling.Openers;
using Mono.Options;

namespace Zenranix.Modeler.ProjectHandling.CommandLine
{
    public interface ICommandLineHandler
    {
        void HandleCommandLineOptions();
    }
}
