/*
 * Immutable pair of a display name and the Validation it belongs to, used to report a control's
 * validation outcome; both values are set in the constructor.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Common;

namespace Zenranix.Modeler.UIFramework.Validations
{
    internal class ControlValidationResult
    {
        public ControlValidationResult(LocalizableString displayName, [NotNull] Validation validation)
        {
            DisplayName = displayName;
            Validation = validation;
        }

        public LocalizableString DisplayName { get; }

        [NotNull]
        public Validation Validation { get; }
    }
}
