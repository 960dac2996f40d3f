/*
 * Declares deriving a valid name from a candidate and checking names.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface INameValidationService
{
    string GetValidName(string candidateName);
    ValidationResult IsNameValid(string name);
}
