/*
 * Declares turning command-line arguments into options and describing the options that are
 * accepted.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.CommandLine
{
    interface IOptionParser
    {
        IOptions ParseOptions(IList<string> args);
        string GetOptionsDescription();
    }
}
