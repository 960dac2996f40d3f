/*
 * Builds the Runtime tab of the project settings on top of an IRuntimeSettings instance.
 * CollectTabs registers the tab, and CollectControls then fills it with controls. Their Get and
 * Set lambdas read and write the settings object directly, so each edit goes straight to the model
 * and nothing is held back for commit. Each microflow selector asks for parameterless microflows
 * with the return type that RuntimeSettings.Check requires. The optimistic-locking control appears
 * only when the constructor's flag is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public class RuntimeUIPart : IProjectSettingsUIPart
    {
        public const string TAB_NAME = "Runtime";
        private readonly IRuntimeSettings runtimeSettings;
        private readonly bool showEnableDataStorageOptimisticLocking;

        /// <summary>
        /// A null settings object is rejected at once, because every control's getter and setter
        /// dereferences it.
        /// </summary>
        public RuntimeUIPart([NotNull] IRuntimeSettings runtimeSettings, bool showEnableDataStorageOptimisticLocking)
        {
            if (runtimeSettings == null)
                throw new ArgumentNullException("runtimeSettings");
            this.runtimeSettings = runtimeSettings;
            this.showEnableDataStorageOptimisticLocking = showEnableDataStorageOptimisticLocking;
        }

        public void CollectTabs(ITabCollection tabs)
        {
            // Registers the Runtime tab. CollectControls later matches this same name before it
            // adds controls.
            tabs.AddTab(TAB_NAME, 2);
        }

        public void CollectControls(string tabName, IGroup grp)
        {
            // Called for each tab; any other tab gets no controls from this part.
            if (tabName != TAB_NAME)
                return;

            grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(runtimeSettings, "After startup", OnSelectAfterStartupMicroflow)
                .Get(() => runtimeSettings.AfterStartupMicroflowId)
                .Set(v => runtimeSettings.AfterStartupMicroflowId = v);

            grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(runtimeSettings, "Before shutdown", OnSelectBeforeShutDownMicroflow)
                .Get(() => runtimeSettings.BeforeShutdownMicroflowId)
                .Set(v => runtimeSettings.BeforeShutdownMicroflowId = v);

            grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(runtimeSettings, "Health check", OnSelectHealthCheckMicroflow)
                .Get(() => runtimeSettings.HealthCheckMicroflowId)
                .Set(v => runtimeSettings.HealthCheckMicroflowId = v);

            grp.AddComboBoxEnum<FirstDayOfWeekEnum>("First day of the week")
                .Get(() => runtimeSettings.FirstDayOfWeek)
                .Set(v => runtimeSettings.FirstDayOfWeek = v);

            // Time zones are stored by code: the getter looks up the stored code through
            // TimeZones.Get, and the setter writes back only the chosen entry's Code. This list
            // includes an entry for no time zone.
            grp.AddComboBox("Default time zone", TimeZones.AllWithNone, t => t.Description)
                .Get(() => TimeZones.Get(runtimeSettings.DefaultTimeZoneCode))
                .Set(v => runtimeSettings.DefaultTimeZoneCode = v.Code);
            grp.AddLabel("NOTE: Existing users without a time zone setting will be assigned this time zone when starting the application. The default time zone is also used for new users.").IndentControlMargin();

            // Uses the same code round-trip as above, with a list that includes UTC.
            grp.AddComboBox("Scheduled event time zone", TimeZones.AllWithUTC, t => t.Description)
                .Get(() => TimeZones.Get(runtimeSettings.ScheduledEventTimeZoneCode))
                .Set(v => runtimeSettings.ScheduledEventTimeZoneCode = v.Code);

            // Only the algorithms in RuntimeSettings.AllowedHashAlgorithmTypes are offered, each
            // labelled by its enum caption. Discouraged ones can still be selected and are flagged
            // later by Check.
            grp.AddComboBox("Hash algorithm", RuntimeSettings.AllowedHashAlgorithmTypes, EnumUtil.GetCaption)
                    .Get(() => runtimeSettings.HashAlgorithm)
                    .Set(v => runtimeSettings.HashAlgorithm = v);
                
            grp.AddRadioButtonsEnum<RoundingMode>("Round numbers")
                .Get(() => runtimeSettings.RoundingMode)
                .Set(v => runtimeSettings.RoundingMode = v);

            grp.AddLabel("This setting determines how numbers are rounded. Examples: When rounding half away from zero, 2.5 becomes 3 and -1.5 becomes -2. When rounding half to the nearest even number, 2.5 becomes 2 and 5.5 becomes 6.").IndentControlMargin();
            grp.AddRadioButtonsBool("Multiple sessions per user", "Yes", "No")
                .Get(() => runtimeSettings.AllowUserMultipleSessions)
                .Set(v => runtimeSettings.AllowUserMultipleSessions = v);

            grp.AddLabel("If this setting is enabled, users can sign in multiple times through different clients (e.g. desktop browser and tablet). NOTE: In production this only works with licenses based on concurrent users.").IndentControlMargin();

            // When the flag is false, this control is never created, so the tab cannot change the
            // setting.
            if (showEnableDataStorageOptimisticLocking)
                grp.AddRadioButtonsBool("Optimistic locking", "Yes", "No")
                    .Get(() => runtimeSettings.EnableDataStorageOptimisticLocking)
                    .Set(v => runtimeSettings.EnableDataStorageOptimisticLocking = v)
                    .Tag(runtimeSettings);
        }

        /// <summary>
        /// An empty parameter list and a Boolean return type match the CE0141 and CE0142 checks in
        /// RuntimeSettings.Check.
        /// </summary>
        private SelectorResult<IMicroflow> OnSelectAfterStartupMicroflow(IMicroflow current)
        {
            return SelectMicroflow(current, new List<NameAndType>(), DataType.Boolean);
        }

        private SelectorResult<IMicroflow> OnSelectBeforeShutDownMicroflow(IMicroflow current)
        {
            // An empty parameter list and a Void return type match the CE0143 and CE0144 checks.
            return SelectMicroflow(current, new List<NameAndType>(), DataType.Void);
        }

        private SelectorResult<IMicroflow> OnSelectHealthCheckMicroflow(IMicroflow current)
        {
            // An empty parameter list and a String return type match the CE0145 and CE0146 checks.
            return SelectMicroflow(current, new List<NameAndType>(), DataType.String);
        }

        /// <summary>
        /// Passes the request to CommonSelectors with these settings as context, searching system,
        /// App Store and user modules.
        /// </summary>
        private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow microflow, IEnumerable<NameAndType> parameters, DataType returnType)
        {
            return CommonSelectors.SelectMicroflow(runtimeSettings, microflow, parameters, returnType, ModuleCategory.SystemAndAppStoreAndUser);
        }

        /// <summary>
        /// Every setter has already written straight through to the settings, so nothing is left to
        /// apply and commit is always allowed.
        /// </summary>
        public bool BeforeCommit()
        {
            return true;
        }
    }
}
