/*
 * Validates a proposed document name in three stages that stop at the first failure. The name must
 * not be blank, must contain only letters, digits and underscores, and must pass Studio Pro's own
 * name validation service. Each failing stage shows its own information message and returns false,
 * so the user sees one message per attempt.
 */
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using System.Text.RegularExpressions;

namespace Zenranix.DataImporter.Implementations.Validations
{
    public static class DocumentNameValidation
    {
        public static bool ValidDocumentName(string value)
        {
            return IsNotNullOrBlank(value) && ValidateName(value) && IsNotReservedKeyword(value);
        }

        public static bool IsNotReservedKeyword(string value)
        {
            // The platform service's verdict and its error message are used as they are.
            var validationResult = StudioProServices.NameValidationService.IsNameValid(value);
            if (!validationResult.IsValid)
            {
                StudioProUiServices.MessageBoxService.ShowInformation(validationResult.ErrorMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the other checks, this one shows no message. The first character must be a letter
        /// or an underscore and the rest letters, digits or underscores: _a1 and Data2 pass, while
        /// 2Data and my-doc fail.
        /// </summary>
        public static bool ContainsOnlyLettersDigitsAndUnderscores(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            var pattern = "^[a-zA-Z_][a-zA-Z0-9_]*$";
            return Regex.Match(value, pattern).Success;
        }

        private static bool ValidateName(string value)
        {
            if (!ContainsOnlyLettersDigitsAndUnderscores(value))
            {
                StudioProUiServices.MessageBoxService.ShowInformation($"The name '{value}' is not valid. Document name should start with a letter and can only contain letters, digits, and underscores.");
                return false;
            }

            return true;
        }

        private static bool IsNotNullOrBlank(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                StudioProUiServices.MessageBoxService.ShowInformation("Document name cannot be empty.");
                return false;
            }

            return true;
        }
    }
}
