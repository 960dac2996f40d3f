/*
 * An internal parser that turns command-line arguments into IOptions and produces a text
 * description of the options.
 */
using System.Collections.Generic;
using NDesk.Options;

namespace Zenranix.Modeler.Utility.CommandLine
{
    internal interface IOptionParser
    {
        IOptions ParseOptions(IList<string> args);
        string GetOptionsDescription();
    }
}
