/*
 * Edits a custom setting's name and value in a form. The name text box is checked for emptiness,
 * for a match in the supplied reserved names, and for a clash with another setting in the same
 * container. The value text box is checked for emptiness. Each check reports a blocking error.
 */
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Core.DocumentTypes;
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public class CustomSettingForm : DocumentObjectForm<CustomSetting>
    {
        private readonly LocalizableString title;
        private readonly string[] reservedNames;

        public CustomSettingForm(CustomSetting customSetting, LocalizableString title, string[] reservedNames) : base(customSetting)
        {
            this.title = title;
            this.reservedNames = reservedNames;
        }

        public override LocalizableString Title
        {
            get { return title; }
        }

        public override int Width
        {
            get { return 500; }
        }

        public override int ControlMargin
        {
            get { return 64; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            grp.AddTextBox("Name").Get(() => Element.Name).Set(v => Element.Name = v).Validate(ValidateName);
            grp.AddMultilineTextBox("Value", minLines: 1).Get(() => Element.Value).Set(v => Element.Value = v).Resizable().Validate(ValidateValue);
        }

        /// <summary>
        /// Checks run in order and the first failure is returned; null means the name passed every
        /// check.
        /// </summary>
        internal Validation ValidateName()
        {
            if (string.IsNullOrEmpty(Element.Name))
            {
                return Validation.BlockingError(Resources.CustomSettingNameErrorMessage);
            }

            // string[].Contains uses default string equality, so the match is exact and
            // case-sensitive.
            if (reservedNames.Contains(Element.Name))
            {
                return Validation.BlockingError(Resources.CustomSettingReservedNameErrorMessage);
            }

            // The edited setting is skipped, so keeping its own name is allowed; renaming it to
            // "Host" when a sibling is already "Host" fails.
            if (Element.Container.CustomSettings.Any(c => c != Element && c.Name == Element.Name))
            {
                return Validation.BlockingError(Resources.CustomSettingExistingNameErrorMessage);
            }

            return null;
        }

        internal Validation ValidateValue()
        {
            // Whether the value is non-empty is passed to BlockingError together with the message.
            return Validation.BlockingError(!string.IsNullOrEmpty(Element.Value), Resources.CustomSettingValueErrorMessage);
        }
    }
}
