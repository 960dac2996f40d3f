using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
    /// <summary>
    /// The page editor's controls and tasks for the microflow a widget or action calls: choosing
    /// the microflow (its parameters follow it) and the call's options its configuration allows.
    /// </summary>
    public static class MicroflowSettingsUtil
    {
        /// <param name="settings">The call's settings.</param>
        /// <param name="grp">The group the controls go in.</param>
        /// <param name="caption">The caption of the microflow selector.</param>
        /// <param name="config">Which options the call has (validation, progress, asynchronous); none without it.</param>
        public static void CollectControls(MicroflowSettings settings, IGroup grp, string caption = "Microflow", MicroflowSettingsConfig config = null)
        {
            grp.AddSelector<IMicroflow>(caption, current => CommonSelectors.SelectMicroflow(settings, current))
                .Get(() => settings.Microflow)
                .Set(microflow => settings.SetMicroflowAndFixParameters(microflow));

            if (config == null)
            {
                return;
            }

            if (config.SupportsValidation)
            {
                grp.AddComboBoxEnum<FormValidations>("Validations")
                    .Get(() => settings.FormValidations)
                    .Set(v => settings.FormValidations = v);
            }

            if (config.SupportsProgress)
            {
                grp.AddComboBoxEnum<ProgressBarType>("Progress bar")
                    .Get(() => settings.ProgressBar)
                    .Set(v => settings.ProgressBar = v);
            }

            if (config.SupportsAsynchronous)
            {
                grp.AddCheckBox("Asynchronous")
                    .Get(() => settings.Asynchronous)
                    .Set(v => settings.Asynchronous = v);
            }
        }

        /// <summary>
        /// The tasks of the call, in the given category: select the microflow, go to it.
        /// </summary>
        public static void RegisterTasks(MicroflowSettings settings, TaskRegistry registry, MicroflowSettingsConfig config, string categoryName = "")
        {
            registry.RegisterAction(Localizations.I18n("Select microflow..."), () => SelectAndSetMicroflow(settings), categoryName);
            RegisterGotoTask(settings, registry, config, categoryName);
        }

        /// <summary>
        /// The tasks of an action's call; omitActionName leaves the action's name out of the
        /// task names (they then stand in a menu named after it).
        /// </summary>
        public static void RegisterTasks(MicroflowSettings settings, TaskRegistry registry, bool omitActionName = false)
        {
            registry.RegisterAction(omitActionName ? Localizations.I18n("Select microflow...") : Localizations.I18n("Select on click microflow..."),
                () => SelectAndSetMicroflow(settings));
            RegisterGotoTask(settings, registry, null);
        }

        /// <summary>
        /// Go to the called microflow, when there is one.
        /// </summary>
        public static void RegisterGotoTask(MicroflowSettings settings, TaskRegistry registry, MicroflowSettingsConfig config, string categoryName = "")
        {
            if (settings.MicroflowId != null)
            {
                registry.RegisterShowAction(settings, settings.MicroflowId, categoryName);
            }
        }

        /// <summary>
        /// Asks for the microflow and sets it (its parameters mapped anew); false when the choice
        /// is cancelled or none is chosen.
        /// </summary>
        public static bool SelectAndSetMicroflow(MicroflowSettings settings)
        {
            var result = CommonSelectors.SelectMicroflow(settings, settings.Microflow);
            if (!result.HasValue || result.Value == null)
            {
                return false;
            }

            UndoManager.Do(settings, Localizations.I18n("select microflow"), () => settings.SetMicroflowAndFixParameters(result.Value));
            return true;
        }
    }
}
