/*
 * Turns the web debugging command-line option into one space-separated string of double-dash
 * flags, read from the configuration file the option names. Parse returns an empty string when the
 * option is absent or anything fails. ReadFile reports expected failures as Result errors, which
 * Parse passes to HandleError. Each error type is shown in a dialog at most once for the life of
 * the instance, tracked in a concurrent bag.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using System.Collections.Concurrent;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Controls.WebBrowser
{
    [Service]
    public class WebDebuggingOptionsParser : IWebDebuggingOptionsParser
    {
        private IOptionProvider _optionProvider;
        private IFileSystem _fileSystem;
        private IDialogs _dialogs;
        private readonly ConcurrentBag<ErrorType> errors;
        private static readonly LocalizableString UNEXPECTED_EXCEPTION_MESSAGE = (LocalizableString)"An exception occurred when trying to read the web debugging config file";

        public WebDebuggingOptionsParser(IOptionProvider optionProvider, IFileSystem fileSystem, IDialogs dialogs)
        {
            _optionProvider = optionProvider;
            _fileSystem = fileSystem;
            _dialogs = dialogs;
            errors = new ConcurrentBag<ErrorType>();
        }

        public string Parse()
        {
            try
            {
                var options = _optionProvider.Options;
                if (!options.IsOptionSpecified<WebDebuggingFeature>())
                {
                    // Without the option there are no extra flags and no dialog.
                    return string.Empty;
                }

                var commandLineFlagsResult = ReadFile(options);
                if (commandLineFlagsResult.IsOk)
                {
                    // Distinct works per line, before dashes are added: the lines "a  --b a" and
                    // "c" split to a, "", --b, a and then c, and end as "--a --b --c".
                    var flags = commandLineFlagsResult.OkValue.SelectMany(line =>
                        line.Trim().Split(' ').Select(Trim).Where(NotEmpty).Distinct().Select(Dashes));
                    return string.Join(" ", flags);
                }

                HandleError(commandLineFlagsResult.ErrorValue.ErrorType, commandLineFlagsResult.ErrorValue.Message, commandLineFlagsResult.ErrorValue.Exception);
                return string.Empty;
            }
            catch (Exception e)
            {
                // Only failures outside ReadFile reach here, such as reading the options, because
                // ReadFile turns its own exceptions into error results.
                HandleError(ErrorType.UNEXPECTED_EXCEPTION, UNEXPECTED_EXCEPTION_MESSAGE, e);
                return string.Empty;
            }
        }

        private void HandleError(ErrorType errorType, LocalizableString errorMessage, Exception exception)
        {
            // Repeated calls with the same error type add nothing and show no dialog.
            if (!errors.Contains(errorType))
            {
                errors.Add(errorType);
                _dialogs.Error(errorMessage, exception);
            }
        }

        private Result<string[], ParseError> ReadFile(IOptions options)
        {
            try
            {
                var configFile = options.GetOptionValue<WebDebuggingFeature>();
                // The option was given without a file path.
                if (string.IsNullOrEmpty(configFile))
                {
                    return NewResult.Error(new ParseError(
                        "Please provide a path to a configuration file when using the command line flag '{0}'".I18n(WebDebuggingFeature.FeatureName), ErrorType.PATH_NOT_PROVIDED));
                }

                if (!_fileSystem.FileExists(configFile))
                {
                    return NewResult.Error(new ParseError(
                        "Web debugging config file was not found at '{0}'".I18n(configFile), ErrorType.FILE_NOT_FOUND));
                }

                // The path is allowed for this read and removed from the allowed list again right
                // after it.
                _fileSystem.AddAllowedPath(configFile);
                var commandLineFlags = _fileSystem.ReadAllLines(configFile);
                _fileSystem.RemoveAllowedPath(configFile);

                return NewResult.Ok(commandLineFlags);
            }
            catch (Exception ex)
            {
                return NewResult.Error(new ParseError(UNEXPECTED_EXCEPTION_MESSAGE, ErrorType.UNEXPECTED_EXCEPTION, ex));
            }
        }

        private static string Trim(string flag) => flag.Trim();

        private static bool NotEmpty(string flag) => flag.Length > 0;

        /// <summary>
        /// The check is ordinal; a bare flag x becomes --x, and flags already starting with two
        /// dashes pass unchanged.
        /// </summary>
        private static string Dashes(string flag) => flag.StartsWith("--", StringComparison.Ordinal) ? flag : "--" + flag;

        internal enum ErrorType
        {
            FILE_NOT_FOUND,
            PATH_NOT_PROVIDED,
            UNEXPECTED_EXCEPTION
        }
        /// <summary>
        /// Exception is left null for the expected path errors and is set only for unexpected
        /// failures.
        /// </summary>
        private record ParseError(LocalizableString Message, ErrorType ErrorType, Exception Exception = null);
    }
}
