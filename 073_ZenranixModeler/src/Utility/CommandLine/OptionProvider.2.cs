/*
 * Parses the process command line once, at construction, and exposes the result. Element 0 of the
 * arguments, the executable path, is skipped. A parse failure does not escape the constructor:
 * Options becomes empty and Exception holds the error, so callers should check Exception before
 * relying on Options.
 */
using System;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.CommandLine
{
    [Service]
    class OptionProvider : IOptionProvider
    {
        readonly IOptionParser optionParser;

        public OptionProvider([NotNull] IOptionParser optionParser)
        {
            if (optionParser == null)
            {
                throw new ArgumentNullException(nameof(optionParser));
            }

            this.optionParser = optionParser;

            try
            {
                Options = optionParser.ParseOptions(Environment.GetCommandLineArgs().Skip(1).ToList());
                Exception = null;
            }
            catch (Exception e)
            {
                Options = new Options();
                Exception = e;
            }
        }

        public IOptions Options { get; }

        public Exception Exception { get; }

        public string GetOptionsDescription() => optionParser.GetOptionsDescription();
    }
}
