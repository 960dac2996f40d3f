/*
 * Turns command-line arguments into an Options object using NDesk.Options and the injected option
 * definitions. The constructor rejects definitions that share a name. ParseOptions builds an
 * OptionSet whose callbacks fill a dictionary keyed by each definition's runtime type, then splits
 * the leftover arguments into dropped unknown options and positional Extra values.
 * GetOptionsDescription builds the same set without hidden options and writes its help text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility.Logging;
using NDesk.Options;

namespace Zenranix.Modeler.Utility.CommandLine
{
    /// <summary>
    /// Defines and parses modeler command-line options.
    /// </summary>
    [Service]
    internal class OptionParser : IOptionParser
    {
        public OptionParser([NotNull] IEnumerable<IOptionDefinition> optionDefinitions)
        {
            if (optionDefinitions == null)
                throw new ArgumentNullException(nameof(optionDefinitions));

            this.optionDefinitions = optionDefinitions.ToList();

            // Check for duplicate option names.
            var duplicates = this.optionDefinitions.Duplicates(o => o.Name).ToList();
            if (duplicates.Any())
                throw new InvalidOperationException("Duplicate option names: " + duplicates.CommasAnd());
        }

        #region IOptionParser implementation... (somebody use please)

        public IOptions ParseOptions(IList<string> args)
        {
            var optionValues = new Dictionary<Type, string>();

            var options = new Options(optionValues);
            // Hidden options are accepted when parsing, even though the description leaves them
            // out.
            var optionSet = GetOptionSet(optionValues, true);
            var unprocessedArgs = optionSet.Parse(args);

            // Leftover arguments shaped like options ("-x", "--x=1", "/x:1") are logged and
            // dropped; everything else becomes positional Extra arguments. An existing file's path
            // is no option, though it starts with "/" (an absolute path off Windows).
            var unknownOptionArgs = unprocessedArgs.Where(arg => optionRegex.IsMatch(arg) && !File.Exists(arg)).ToList();
            if (unknownOptionArgs.Any())
                logger.Warn("Ignoring these unknown command-line options: " + unknownOptionArgs.CommaSeparated());

            // Except keeps the order of first appearance but yields distinct items, so leftovers
            // "a b a" become Extra ["a", "b"].
            options.Extra.AddRange(unprocessedArgs.Except(unknownOptionArgs));
            return options;
        }

        public string GetOptionsDescription()
        {
            var stringWriter = new StringWriter();
            GetOptionSet(new Dictionary<Type, string>(), false).WriteOptionDescriptions(stringWriter);
            return stringWriter.ToString();
        }

        private OptionSet GetOptionSet(IDictionary<Type, string> optionValues, bool includeHiddenOptions)
        {
            var optionSet = new OptionSet();
            foreach (var option in this.optionDefinitions)
            {
                if (!option.IsHidden || includeHiddenOptions)
                {
                    // A trailing "=" makes NDesk require a value, so "--out=x" and "--out x" both
                    // reach the callback with "x".
                    optionSet.Add(option.Name + (option.TakesValue ? "=" : ""), option.Description, value =>
                        {
                            var optionType = option.GetType();
                            // Each option is keyed by its definition's type and the first
                            // occurrence wins, so "--out=a --out=b" keeps "a".
                            if (optionValues.ContainsKey(optionType))
                                return;

                            if (option.TakesValue)
                            {
                                optionValues.Add(optionType, value);
                            }
                            else
                            {
                                // A flag gets null when it is turned off with a trailing "-" (as
                                // in "-v-"), which leaves it unspecified; otherwise it is stored
                                // as "true".
                                if (value != null)
                                    optionValues.Add(optionType, "true");
                            }
                        });
                }
            }
            return optionSet;
        }

        #endregion

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Matches anything shaped like an option: "--", "-" or "/", then a name, then an optional
        /// value after ":" or "=". For example, "/x:1" gives name "x" and value "1".
        /// </summary>
        private static readonly Regex optionRegex = new Regex("^(?<flag>--|-|/)(?<name>[^:=]+)((?<sep>[:=])(?<value>.*))?$");
        private readonly IList<IOptionDefinition> optionDefinitions;
    }
}
