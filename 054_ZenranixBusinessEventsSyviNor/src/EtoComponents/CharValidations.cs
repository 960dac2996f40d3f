/*
 * Checks user-entered names and shows an error box when a rule fails. It is exported through MEF
 * as ICharValidations, with the message box service injected. The two public single-rule checks
 * return Unknown for null or empty input. The combined public check runs the blank check first,
 * which turns an empty value into NotValid before the character rules get to see it.
 */
using System.Text.RegularExpressions;
using System.ComponentModel.Composition;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents
{
    [Export(typeof(ICharValidations))]
    public class CharValidations: ICharValidations
    {
        private readonly IMessageBoxService messageBoxService;

        [ImportingConstructor]
        public CharValidations(IMessageBoxService messageBoxService)
        {
            this.messageBoxService = messageBoxService;
        }
        /// <summary>
        /// Unknown means there was nothing to check, because the value was null or empty.
        /// </summary>
        public enum ValidationResult { Valid, NotValid, Unknown };

        public CharValidations.ValidationResult StartWithALetter(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return CharValidations.ValidationResult.Unknown;
            }
            // Accepts any Unicode letter, which is broader than the ASCII-only pattern used below.
            if (!char.IsLetter(value[0]))
            {
                return CharValidations.ValidationResult.NotValid;
            }
            return CharValidations.ValidationResult.Valid;
        }


        public CharValidations.ValidationResult ContainsOnlyLettersDigitsAndUnderscores(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return CharValidations.ValidationResult.Unknown;
            }
            // Only ASCII letters, digits and underscores are allowed, at least one character long.
            // For example, "Order_1" matches, while "Ordre é" fails because of the space and the
            // accented letter.
            var result = Regex.Match(value, @"^[a-zA-Z0-9_]+$");
            if (!result.Success)
            {
                return CharValidations.ValidationResult.NotValid;
            }
            return CharValidations.ValidationResult.Valid;
        }


        private CharValidations.ValidationResult CheckAndWarnStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(string value, string nameOfField)
        {
            // Only NotValid fails here, so Unknown from an empty value passes as Valid. For
            // example, "_abc" passes the character pattern but fails the first-letter rule, which
            // gives the error and NotValid.
            if (ContainsOnlyLettersDigitsAndUnderscores(value) == CharValidations.ValidationResult.NotValid
                || StartWithALetter(value) == CharValidations.ValidationResult.NotValid)
            {
                messageBoxService.ShowError($"The name '{value}' is not valid. " + nameOfField + " should start with a letter and can only contain letters, digits and underscores.");
                return CharValidations.ValidationResult.NotValid;
            }
            return CharValidations.ValidationResult.Valid;
        }

        private CharValidations.ValidationResult CheckAndWarnNotBlank(string value, string nameOfField)
        {
            var isNotBlank = !string.IsNullOrEmpty(value);
            if (!isNotBlank)
            {
                messageBoxService.ShowError(nameOfField + " can not be empty.");
            }
            // Unlike the character checks, an empty value gives NotValid here rather than Unknown.
            return isNotBlank ? CharValidations.ValidationResult.Valid : CharValidations.ValidationResult.NotValid;
        }

        public CharValidations.ValidationResult CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(string value, string nameOfField)
        {
            // The && short-circuits, so a blank value shows only the "can not be empty" error and
            // skips the character check, which would otherwise accept it.
            if (CheckAndWarnNotBlank(value, nameOfField) == CharValidations.ValidationResult.Valid
                && CheckAndWarnStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(value, nameOfField) == CharValidations.ValidationResult.Valid)
            {
                return CharValidations.ValidationResult.Valid;
            }
            return CharValidations.ValidationResult.NotValid;
        }
    }
}
