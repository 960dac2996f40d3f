/*
 * Parses the process's own command line once at construction and keeps the result. If parsing
 * fails, it keeps an empty Options plus the caught exception instead, so startup continues with no
 * options set.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.CommandLine {
    [Service]
    internal class OptionProvider : IOptionProvider {
        private readonly IOptionParser optionParser;

        public OptionProvider([NotNull] IOptionParser optionParser) {
            this.optionParser = optionParser ?? throw new ArgumentNullException("optionParser");
            try {
                // The first element of GetCommandLineArgs is the program itself, so it is skipped.
                var args = Environment.GetCommandLineArgs().Skip(1).ToList();
                Options = optionParser.ParseOptions(args);
                Exception = null;
            } catch (Exception exception) {
                Options = new Options();
                Exception = exception;
            }
        }

        public IOptions Options { get; }

        public Exception Exception { get; }
        
        public string GetOptionsDescription() {
            return optionParser.GetOptionsDescription();
        }
    }
}
