/*
 * Contract for a handler that turns command-line options into the form to show.
 */
namespace Zenranix.VersionSelector
{
    internal interface ICommandLineHandler
    {
        VersionSelectorBaseForm HandleCommandLineOptions();
    }
}
