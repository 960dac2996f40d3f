/*
 * Parses the process's command line once, at construction, skipping the first element, which is
 * the executable path. A parse failure is caught and kept in Exception, and Options falls back to
 * an empty set. Callers must check Exception to tell "no options" from "bad options".
 */
using Zenranix.Common;
using System;
using System.Linq;

namespace Zenranix.Modeler.Utility.CommandLine
{
    /// <summary>
    /// Provides the Modeler command-line options.
    /// </summary>
    [Service]
    internal class OptionProvider : IOptionProvider
    {
        public OptionProvider([NotNull] IOptionParser optionParser)
        {
            if (optionParser == null)
                throw new ArgumentNullException(nameof(optionParser));

            this.optionParser = optionParser;

            try
            {
                Options = this.optionParser.ParseOptions(Environment.GetCommandLineArgs().Skip(1).ToList());
                Exception = null;
            }
            catch (Exception e)
            {
                Options = new Options();
                Exception = e;
            }
        }

        #region IOptionProvider implementation... (somebody use please)

        public IOptions Options { get; }

        public Exception Exception { get; }

        public string GetOptionsDescription()
        {
            // The description comes from the parser whether or not parsing succeeded.
            return optionParser.GetOptionsDescription();
        }

        #endregion

        private readonly IOptionParser optionParser;
    }
}
