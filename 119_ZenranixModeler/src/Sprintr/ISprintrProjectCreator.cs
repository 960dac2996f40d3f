/*
 * Creates a Sprintr project from a name and a sequence of string key-value metadata pairs.
 */
using System.Collections.Generic;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Sprintr
{
    public interface ISprintrProjectCreator
    {
        ISprintrProject CreateSprintrProject(string projectName, IEnumerable<KeyValuePair<string, string>> metadata);
    }
}
