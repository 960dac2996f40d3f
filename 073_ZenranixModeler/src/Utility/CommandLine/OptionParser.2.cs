/*
 * Turns command-line arguments into an IOptions with NDesk.Options, driven by option definitions
 * whose names must be unique. ParseOptions builds an OptionSet whose callbacks write into a
 * dictionary keyed by each definition's runtime type, and the returned Options reads that same
 * dictionary. Leftover arguments are split: those shaped like options are logged and dropped, and
 * the rest become Extra. GetOptionsDescription builds a separate set without hidden options, only
 * for help text.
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
    [Service]
    class OptionParser : IOptionParser
    {
        static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Matches a leading --, - or /, a name without ':' or '=', and an optional ':' or '='
        /// followed by a value. For example, "/log:debug" matches with name "log" and value
        /// "debug", while "input.txt" does not match.
        /// </summary>
        static readonly Regex optionRegex = new Regex(@"^(?<flag>--|-|/)(?<name>[^:=]+)((?<sep>[:=])(?<value>.*))?$");

        readonly IList<IOptionDefinition> optionDefinitions;

        public OptionParser([NotNull] IEnumerable<IOptionDefinition> optionDefinitions)
        {
            if (optionDefinitions == null)
            {
                throw new ArgumentNullException(nameof(optionDefinitions));
            }

            this.optionDefinitions = optionDefinitions.ToList();

            // Repeated names are rejected at construction, and the error lists each one.
            var duplicateNames = this.optionDefinitions.Duplicates(o => o.Name).ToList();
            if (duplicateNames.Any())
                throw new InvalidOperationException("Duplicate option names: " + duplicateNames.CommasAnd());
        }

        public IOptions ParseOptions(IList<string> args)
        {
            var optionValues = new Dictionary<Type, string>();
            // Options wraps optionValues before parsing, and the callbacks fill it during Parse,
            // so the returned object sees every value.
            var options = new Options(optionValues);
            
            // Hidden options are included here so they still parse, even though the help text
            // omits them. Parse returns the arguments NDesk did not consume.
            var unknownArgs = GetOptionSet(optionValues, true).Parse(args);

            // Unconsumed arguments that look like options are warned about and discarded instead
            // of being passed on as Extra.
            var unknownUnrecognizedArgs = unknownArgs.Where(arg => optionRegex.IsMatch(arg)).ToList();
            if (unknownUnrecognizedArgs.Any())
            {
                logger.Warn("Ignoring these unknown command-line options: " + unknownUnrecognizedArgs.CommaSeparated());
            }

            options.Extra.AddRange(unknownArgs.Except(unknownUnrecognizedArgs));

            return options;
        }

        public string GetOptionsDescription()
        {
            var output = new StringWriter();

            var optionSet = GetOptionSet(new Dictionary<Type, string>(), false);
            optionSet.WriteOptionDescriptions(output);

            return output.ToString();
        }

        OptionSet GetOptionSet(IDictionary<Type, string> optionValues, bool includeHiddenOptions)
        {
            var set = new OptionSet();

            foreach (var option in optionDefinitions)
            {
                if (!option.IsHidden || includeHiddenOptions)
                {
                    // A trailing "=" makes NDesk require a value for the option. Without it the
                    // option is a flag.
                    set.Add(option.Name + (option.TakesValue ? "=" : ""), option.Description, value =>
                    {
                        var type = option.GetType();
                        // Values are keyed by the definition's runtime type, so the first
                        // occurrence of an option wins and repeats are ignored.
                        if (optionValues.ContainsKey(type))
                        {
                            return;
                        }

                        if (option.TakesValue)
                        {
                            optionValues.Add(type, value);
                        }
                        else if(value != null)
                        {
                            // Flags record the string "true". A null value, which NDesk passes for
                            // a flag switched off with a trailing minus, records nothing.
                            optionValues.Add(type, "true");
                        }
                    });
                }
            }

            return set;
        }
    }
}
