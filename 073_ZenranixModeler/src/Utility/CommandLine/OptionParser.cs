/*
 * Turns command-line arguments into an Options object using NDesk.Options, with one option for
 * each injected definition. Each recognised value is stored under the definition's runtime type.
 * Arguments that look like options but match no definition are logged and dropped, and the
 * remaining arguments become Extra. The same definitions also produce the help text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using NDesk.Options;

namespace Zenranix.Modeler.Utility.CommandLine {
    [Service]
    internal class OptionParser : IOptionParser {

        private readonly IList<IOptionDefinition> optionDefinitions;
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public OptionParser([NotNull] IEnumerable<IOptionDefinition> optionDefinitions) {
            if (optionDefinitions == null) throw new ArgumentNullException("optionDefinitions");
            this.optionDefinitions = optionDefinitions.ToList();

            // Definitions must have unique names; any repeated name makes construction throw, and
            // the message lists the duplicates.
            var duplicateOptions = this.optionDefinitions.Duplicates(o => o.Name).ToList();
            if (duplicateOptions.Any()) {
                throw new InvalidOperationException("Duplicate option names: " + duplicateOptions.CommasAnd(" and "));
            }
        }

        /// <summary>
        /// Recognises option-shaped arguments: a prefix of --, - or /, a name without : or =, then
        /// an optional : or = followed by a value. For example, "--log=debug" gives name "log" and
        /// value "debug".
        /// </summary>
        private static readonly Regex optionRegex = new Regex("^(?<flag>--|-|/)(?<name>[^:=]+)((?<sep>[:=])(?<value>.*))?$");

        public IOptions ParseOptions(IList<string> args) {
            var optionValues = new Dictionary<Type, string>();
            var options = new Options(optionValues);
            var extra = GetOptionSet(optionValues, true).Parse(args);

            // extra holds the arguments NDesk did not consume; those matching the regex are
            // treated as unknown options.
            var unknownOptions = extra.Where(arg => optionRegex.IsMatch(arg)).ToList();
            if (unknownOptions.Any()) {
                logger.Warn("Ignoring these unknown command-line options: " + unknownOptions.CommaSeparated());
            }

            options.Extra.AddRange(extra.Except(unknownOptions));
            return options;
        }

        public string GetOptionsDescription() {
            var stringWriter = new StringWriter();
            GetOptionSet(new Dictionary<Type, string>(), false).WriteOptionDescriptions(stringWriter);
            return stringWriter.ToString();
        }

        /// <summary>
        /// Hidden options are left out of the help text only, and parsing always includes them. The
        /// = suffix tells NDesk that the option requires a value.
        /// </summary>
        private OptionSet GetOptionSet(IDictionary<Type, string> optionValues, bool includeHiddenOptions) {
            var optionSet = new OptionSet();
            foreach (var option in optionDefinitions) {
                if (!(option.IsHidden && !includeHiddenOptions)) {
                    optionSet.Add(
                        option.Name + (option.TakesValue ? "=" : ""),
                        option.Description,
                        value => {
                            var type = option.GetType();
                            // The first occurrence of an option wins, and later repeats are
                            // ignored.
                            if (optionValues.ContainsKey(type)) return;
                            // A value option stores the supplied text. A flag stores "true", and
                            // records nothing when NDesk passes null, as it does for a flag
                            // switched off with a trailing -.
                            if (option.TakesValue) optionValues.Add(type, value);
                            else if (value != null) optionValues.Add(type, "true");
                        }
                    );
                }
            }
            return optionSet;
        }

    }
}
