/*
 * Finds strings for the actions with missing files in a module, optionally paired with a source
 * name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public interface IActionsWithMissingFilesFinder
    {
        IEnumerable<string> GetActionsWithMissingFiles(IModule module);
        (IEnumerable<string> files, string sourceName) GetActionsAndSourcesWithMissingFiles(IModule module);
    }
}
