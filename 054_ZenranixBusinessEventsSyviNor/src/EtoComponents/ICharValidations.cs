/*
 * Name checks that return CharValidations.ValidationResult: the value starts with a letter, or it
 * holds only letters, digits and underscores. A combined check also covers blank input and takes
 * the field's name.
 */
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents;

public interface ICharValidations
{
    CharValidations.ValidationResult StartWithALetter(string value);
    CharValidations.ValidationResult ContainsOnlyLettersDigitsAndUnderscores(string value);

    CharValidations.ValidationResult CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(
        string value, string nameOfField);
}
