/*
 * Contract for parsing argument strings into CommandLineParameters, and for building an
 * NDesk.Options OptionSet whose two string callbacks receive the parsed file-path and URL values.
 */
using System.Collections.Generic;
using NDesk.Options;

namespace Zenranix.VersionSelector
{
    internal interface ICommandLineParser
    {
        CommandLineParameters ParseCommandLineArguments(IEnumerable<string> args);

        OptionSet GetOptionSet(
            System.Action<string> setFilePath,
            System.Action<string> setUrl);
    }
}
