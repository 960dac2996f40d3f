/*
 * Supplies the Runtime tab of the project settings: CollectTabs registers the tab under TAB_NAME,
 * and CollectControls fills it only when asked for that same tab. Each control is bound through
 * Get/Set lambdas straight to the IRuntimeSettings instance, so edits write directly into the
 * settings object. Some controls appear only under conditions checked while the tab is built:
 * BCrypt cost when BCrypt is the hash algorithm, optimistic locking when that option is specified,
 * and the system-context switch while it is still enabled. The three microflow selectors share
 * SelectMicroflow and differ only in the return type they require, and BeforeCommit never blocks a
 * commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Core.View.Settings.ProjectSettings;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Settings.Runtime;

namespace Zenranix.Modeler.Settings
{
    public class RuntimeUIPart : IProjectSettingsUIPart
    {
        private readonly IRuntimeSettings runtimeSettings;
        private readonly IDialogs dialogs;
        private readonly IOptionProvider optionProvider;
        private readonly IUrlResolver urlResolver;

        public RuntimeUIPart(
            [NotNull] IRuntimeSettings runtimeSettings,
            [NotNull] IDialogs dialogs,
            IOptionProvider optionProvider,
            IUrlResolver urlResolver)
        {
            this.runtimeSettings = runtimeSettings ?? throw new ArgumentNullException(nameof(runtimeSettings));
            this.dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
            // Unlike the first two, optionProvider and urlResolver are not null-checked; both are
            // dereferenced when the Runtime tab's controls are built.
            this.optionProvider = optionProvider;
            this.urlResolver = urlResolver;
        }

        public void CollectTabs(ITabCollection tabs)
        {
            tabs.AddTab(TAB_NAME, 2);
        }

        public void CollectControls(LocalizableString tabName, IGroup grp)
        {
            // CollectControls is invoked with each tab's name, so every other tab returns here
            // without adding controls.
            if (tabName != TAB_NAME)
            {
                return;
            }

            // ToList makes a fresh list, so adding the project's own version below does not touch
            // the shared set of supported versions.
            var supportedJavaVersions = JavaVersionExtensions.SupportedJavaVersions.ToList();

            // If project has the selected JavaVersion outside of the supported range, ie. Java 14, it should still be
            // visible in the select box, otherwise a random value will be selected, causing a mandatory value validation error further on.
            if (!supportedJavaVersions.Contains(runtimeSettings.JavaVersion))
            {
                supportedJavaVersions.Add(runtimeSettings.JavaVersion);
            }

            // Sorting by enum value places an appended out-of-range version among the others
            // rather than at the end.
            supportedJavaVersions.Sort();

            grp.AddComboBoxEnum(
                    "Java version",
                    supportedJavaVersions.ToList())
                .Get(() => runtimeSettings.JavaVersion)
                .Set(v => runtimeSettings.JavaVersion = v)
                .Editable(supportedJavaVersions.Count > 1);

            // Each selector stores a microflow identifier; its handler limits the choices to
            // microflows with the required signature.
            grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(
                    runtimeSettings, "After startup",
                    OnSelectAfterStartupMicroflow)
                .Get(() => runtimeSettings.AfterStartupMicroflowId)
                .Set(v => runtimeSettings.AfterStartupMicroflowId = v);

            grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(
                    runtimeSettings, "Before shutdown",
                    OnSelectBeforeShutDownMicroflow)
                .Get(() => runtimeSettings.BeforeShutdownMicroflowId)
                .Set(v => runtimeSettings.BeforeShutdownMicroflowId = v);

            grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(
                    runtimeSettings, "Health check",
                    OnSelectHealthCheckMicroflow)
                .Get(() => runtimeSettings.HealthCheckMicroflowId)
                .Set(v => runtimeSettings.HealthCheckMicroflowId = v);

            grp.AddComboBoxEnum<FirstDayOfWeekEnum>("First day of the week")
                .Get(() => runtimeSettings.FirstDayOfWeek)
                .Set(v => runtimeSettings.FirstDayOfWeek = v);

            grp.AddComboBox(
                    "Default time zone",
                    TimeZones.AllWithNone,
                    t => t.Description)
                .Get(() => TimeZones.Get(runtimeSettings.DefaultTimeZoneCode))
                .Set(v => runtimeSettings.DefaultTimeZoneCode = v.Code);

            grp.AddLabel("NOTE: Existing users without a time zone setting will be assigned this time zone when starting the application. The default time zone is also used for new users.")
                .IndentControlMargin();

            grp.AddComboBox(
                    "Scheduled event time zone",
                    TimeZones.AllWithUTC,
                    t => t.Description)
                .Get(() => TimeZones.Get(runtimeSettings.ScheduledEventTimeZoneCode))
                .Set(v => runtimeSettings.ScheduledEventTimeZoneCode = v.Code);

            grp.AddComboBox(
                    "Hash algorithm",
                    RuntimeSettings.AllowedHashAlgorithmTypes,
                    LocalizedEnumUtil.GetLocalizedCaption)
                .Get(() => runtimeSettings.HashAlgorithm).Set(v => runtimeSettings.HashAlgorithm = v);

            // This check runs once while the tab is built, so the cost control reflects the
            // algorithm stored at that moment; this method adds no code that shows or hides it
            // when the combo box changes.
            if (runtimeSettings.HashAlgorithm == HashAlgorithmType.BCrypt)
            {
                grp.AddNumericUpDown(
                        "BCrypt cost",
                        10,
                        30)
                    .Get(() => runtimeSettings.BcryptCost)
                    .Set(cost => runtimeSettings.BcryptCost = cost);
            }

            grp.AddRadioButtonsEnum<RoundingMode>(
                    "Round numbers",
                    false)
                .Get(() => runtimeSettings.RoundingMode)
                .Set(v => runtimeSettings.RoundingMode = v);

            grp.AddLabel("This setting determines how numbers are rounded. Examples: When rounding half away from zero, 2.5 becomes 3 and -1.5 becomes -2. When rounding half to the nearest even number, 2.5 becomes 2 and 5.5 becomes 6.")
                .IndentControlMargin();

            grp.AddRadioButtonsBool(
                    "Multiple sessions per user",
                    default,
                    default,
                    false)
                .Get(() => runtimeSettings.AllowUserMultipleSessions)
                .Set(v => runtimeSettings.AllowUserMultipleSessions = v);

            grp.AddLabel("If this setting is enabled, users can sign in multiple times through different clients (e.g. desktop browser and tablet). NOTE: In production this only works with licenses based on concurrent users.")
                .IndentControlMargin();

            // The optimistic locking switch is offered only when this option has been specified to
            // the modeler; otherwise the stored value stays untouched.
            if (optionProvider.Options.IsOptionSpecified<EnableDataStorageOptimisticLockingSetting>())
            {
                grp.AddRadioButtonsBool(
                        "Optimistic locking",
                        default,
                        default, false)
                    .Get(() => runtimeSettings.EnableDataStorageOptimisticLocking)
                    .Set(v => runtimeSettings.EnableDataStorageOptimisticLocking = v)
                    .Tag(runtimeSettings);
            }

            grp.AddRadioButtonsBool(
                    "OQL version 2",
                    default,
                    default,
                    false)
                .Get(() => runtimeSettings.UseOQLVersion2)
                .Set(v => runtimeSettings.UseOQLVersion2 = v)
                .Tag(runtimeSettings);

            grp.AddLabel("When set to 'Yes', all OQL will be parsed using the (changed) syntax defined in OQL version 2. Note that this may affect the behavior of existing OQL in this app.")
                .IndentControlMargin();

            grp.AddLink(Resources.DistributionSettingsUIPart_ViewDocumentation,
                    urlResolver.GetAbsoluteHelpPageUrl("app-settings/#oql-version-2"))
                .IndentControlMargin();

            // The switch is built only while the setting is on, so once it has been turned off and
            // the tab is rebuilt, the control no longer appears and the setting cannot be turned
            // back on here.
            if (runtimeSettings.UseSystemContextForBackgroundTasks)
            {
                grp.AddRadioButtonsBool(
                        "System context tasks",
                        default,
                        default,
                        false)
                    .Get(() => runtimeSettings.UseSystemContextForBackgroundTasks)
                    .Set(v =>
                    {
                        // The value is written only when the setting is currently on and the user
                        // confirms; declining leaves it on, and when it is already off nothing is
                        // written, so this setter can never enable it.
                        if (runtimeSettings.UseSystemContextForBackgroundTasks &&
                            dialogs.AskConfirmation("Since using system contexts for executing in task queues is deprecated, you will not be able to enable this setting after disabling it. Are you sure want to disable it?"))
                        {
                            runtimeSettings.UseSystemContextForBackgroundTasks = v;
                        }
                    });
                grp.AddLabel("If this setting is enabled, microflow and Java actions that are executed in a task queue will use the system context. This setting is deprecated, if you disable it you will not be able to enable it again.")
                   .IndentControlMargin();
            }

            grp.AddRadioButtonsBool(
                    "Foreign key constraints",
                    default,
                    default,
                    false)
                .Get(() => runtimeSettings.UseDatabaseForeignKeyConstraints)
                .Set(v => runtimeSettings.UseDatabaseForeignKeyConstraints = v);

            grp.AddLabel(
                    "If this setting is enabled, database foreign key constraints will be used. An attempt to commit a dangling reference will throw a runtime exception.")
                .IndentControlMargin();

            grp.AddRadioButtonsEnum<SslCertificateAlgorithm>(
                    "SSL Certificate Algorithm",
                    false)
                .Get(() => runtimeSettings.SslCertificateAlgorithm)
                .Set(v => runtimeSettings.SslCertificateAlgorithm = v);
        }

        private SelectorResult<IMicroflow> OnSelectAfterStartupMicroflow(IMicroflow current)
        {
            // After-startup microflows take no parameters and must return a Boolean.
            return SelectMicroflow(current, new List<NameAndType>(), DataType.Boolean);
        }

        private SelectorResult<IMicroflow> OnSelectBeforeShutDownMicroflow(IMicroflow current)
        {
            // Before-shutdown microflows take no parameters and return nothing.
            return SelectMicroflow(current, new List<NameAndType>(), DataType.Void);
        }

        private SelectorResult<IMicroflow> OnSelectHealthCheckMicroflow(IMicroflow current)
        {
            // Health check microflows take no parameters and must return a String.
            return SelectMicroflow(current, new List<NameAndType>(), DataType.String);
        }

        private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow microflow, System.Collections.Generic.IEnumerable<NameAndType> parameters, DataType returnType)
        {
            // The runtime settings are passed as the context in which the microflow is looked up
            // and chosen.
            return CommonSelectors.ObsoleteSelectMicroflow(runtimeSettings, microflow, parameters, returnType);
        }

        public bool BeforeCommit()
        {
            // The Runtime tab performs no checks of its own, so a commit always proceeds.
            return true;
        }

        /// <summary>
        /// The same static instance is used to register the tab and to match it in CollectControls,
        /// so both always refer to one name.
        /// </summary>
        public static LocalizableString TAB_NAME { get; } = "Runtime";
    }
}
