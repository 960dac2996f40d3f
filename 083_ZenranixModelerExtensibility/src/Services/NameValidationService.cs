using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Checks and makes names for extensions by the IDE's own rules for model names (the strict
    /// rules: a letter or underscore first, then letters, digits and underscores, no reserved word).
    /// </summary>
    [Service]
    public class NameValidationService : INameValidationService
    {
        public string GetValidName(string candidateName)
        {
            return NameUtil.ReplaceInvalidChars(candidateName, NameConfig.Strict);
        }

        public ValidationResult IsNameValid(string name)
        {
            var result = NameUtil.IsValidName(NameConfig.Strict, name);
            return result.Successful ? ValidationResult.Valid : ValidationResult.Invalid(result.ErrorMessage);
        }
    }
}
