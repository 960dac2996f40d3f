/*
 * Validates document names against one pattern: a letter or underscore first, then only letters,
 * digits and underscores. The combined check rejects blank names first and then checks the
 * pattern, showing an information box for whichever check fails first.
 */
using System.Text.RegularExpressions;
using static Zenranix.DatabaseConnector.Services.UI.StudioProUiServices;

namespace Zenranix.DatabaseConnector.Extension.Controls
{
    class DocumentNameValidations
    {
        /// <summary>
        /// Unknown is returned only by the pattern check, and only for blank input.
        /// </summary>
        public enum ValidationResult
        {
            Valid,
            NotValid,
            Unknown
        }

        /// <summary>
        /// For example, _abc1 and Query2 match, while 2Query and my-query do not.
        /// </summary>
        private const string ALPHABETS_DIGITS_AND_UNDERSCORES_PATTERN = @"^[a-zA-Z_][a-zA-Z0-9_]*$";

        public static ValidationResult ContainsOnlyLettersDigitsAndUnderscores(string value)
        {
            // Null, empty or whitespace-only input is reported as Unknown rather than NotValid.
            if (string.IsNullOrWhiteSpace(value))
            {
                return DocumentNameValidations.ValidationResult.Unknown;
            }
            bool isValidName = Regex.Match(value, ALPHABETS_DIGITS_AND_UNDERSCORES_PATTERN).Success;
            if (!isValidName)
            {
                return DocumentNameValidations.ValidationResult.NotValid;
            }
            return DocumentNameValidations.ValidationResult.Valid;
        }

        private static ValidationResult CheckAndWarnStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(string value)
        {
            // Only NotValid triggers the warning, so Unknown from blank input passes as Valid
            // here.
            if (ContainsOnlyLettersDigitsAndUnderscores(value) == DocumentNameValidations.ValidationResult.NotValid)
            {
                MessageBoxService.ShowInformation(string.Format("The name '{0}' is not valid. Names should start with a letter or underscore and can only contain letters, digits and underscores.", value), null, null, null);
                return DocumentNameValidations.ValidationResult.NotValid;
            }
            return DocumentNameValidations.ValidationResult.Valid;
        }

        private static ValidationResult CheckAndWarnNotBlank(string value)
        {
            bool isNotBlank = !string.IsNullOrWhiteSpace(value);
            if (!isNotBlank)
            {
                MessageBoxService.ShowInformation("Document Name cannot be empty.", null, null, null);
            }
            return isNotBlank ? DocumentNameValidations.ValidationResult.Valid : DocumentNameValidations.ValidationResult.NotValid;
        }

        public static ValidationResult CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(string value)
        {
            // The || short-circuits: a blank name shows only the empty-name message and never
            // reaches the pattern check, so at most one message box appears per call.
            if (CheckAndWarnNotBlank(value) != DocumentNameValidations.ValidationResult.Valid
                || CheckAndWarnStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(value) != DocumentNameValidations.ValidationResult.Valid)
            {
                return DocumentNameValidations.ValidationResult.NotValid;
            }
            return DocumentNameValidations.ValidationResult.Valid;
        }
    }
}
