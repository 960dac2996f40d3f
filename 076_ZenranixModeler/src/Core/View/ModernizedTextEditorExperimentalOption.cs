/*
 * Defines an experimental option that lets the user switch the modernized expression editor on or
 * off, giving its group, name, checkbox and label text to the base class. The option is always
 * available, and its on or off state is read from and written directly to the
 * UseModernizedExpressionEditor flag in the modeler settings.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Main;
using static Zenranix.Modeler.Internationalization.Localizations;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View
{
    [Service]
    public class ModernizedTextEditorExperimentalOption : Experimental.ExperimentalOptionBase
    {
        /// <summary>
        /// Both dependencies are passed to the base class; the settings manager comes back as the
        /// field the two methods below use.
        /// </summary>
        public ModernizedTextEditorExperimentalOption(IModelerSettingsManager modelerSettingsManager, IAnalyticsEventManager analyticsEventManager) : base(modelerSettingsManager, analyticsEventManager)
        {
        }

        public override ExperimentalFeature Feature => ExperimentalFeature.ModernizedTextEditor;

        public override LocalizableString Group => "Expression editor";

        public override LocalizableString Name => "Modernized text editor";

        public override LocalizableString CheckBoxText => "Use the modernized expression editor";

        public override Option<LocalizableString> LabelText => I18n("The editor allows you to write rich text statements and get instant feedback on their validity. In Studio Pro, it is often used to write an expression for a decision or to write an XPath expression for data filtering.");

        public override bool IsAvailable => true;

        protected override bool ReadSettingEnabled()
        {
            return this.modelerSettingsManager.Settings.UseModernizedExpressionEditor;
        }

        /// <summary>
        /// Only sets the flag on the current settings object; this method does not save the
        /// settings itself.
        /// </summary>
        protected override void WriteSettingEnabled(bool enabled)
        {
            this.modelerSettingsManager.Settings.UseModernizedExpressionEditor = enabled;
        }
    }
}
