/*
 * Parses command-line arguments into options and describes the available options.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.CommandLine
{
    internal interface IOptionParser
    {
        IOptions ParseOptions(IList<string> args);

        string GetOptionsDescription();
    }
}
