/*
 * Holds the project's runtime configuration and checks it: three optional microflow references
 * (after startup, before shutdown, health check), time zones, password hashing, rounding,
 * sessions, locking, Java, OQL and SSL choices. Each setting lives in an UndoAware field that the
 * constructor creates with this object as owner and a default constant. A property tagged with
 * ModelProperty exposes each field, and its getter and setter go only through the field's Value.
 * Check resolves the set microflow references and reports any signature that does not fit its
 * role, and CollectUsages records those same references. Two service classes build this settings
 * part for a project-settings container and build the UI part for its Runtime tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Settings.Runtime;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    /// <summary>
    /// Registered as a model class, so the ModelProperty attributes on its properties give each
    /// setting a model name and an SDK name.
    /// </summary>
    [ModelClass("Settings", "ModelSettings", SdkName = "Settings$RuntimeSettings"), SelectableElement]
    public sealed class RuntimeSettings : ProjectSettingsPart, IRuntimeSettings
    {
        /// <summary>
        /// The hash algorithms the UI offers in its combo box, in this order, with the default
        /// BCrypt first.
        /// </summary>
        public static readonly IEnumerable<HashAlgorithmType> AllowedHashAlgorithmTypes = new List<HashAlgorithmType>
                                                      {
                                                          HashAlgorithmType.BCrypt,
                                                          HashAlgorithmType.SSHA256,
                                                          HashAlgorithmType.SHA256,
                                                          HashAlgorithmType.MD5,
                                                      };

        /// <summary>
        /// A subset of the allowed algorithms: they can still be chosen, but Check then raises
        /// warning CW0250. BCrypt and SSHA256 pass without a warning.
        /// </summary>
        private static readonly IEnumerable<HashAlgorithmType> DiscouragedHashAlgorithmTypes = new List<HashAlgorithmType>
                                                      {
                                                          HashAlgorithmType.SHA256,
                                                          HashAlgorithmType.MD5,
                                                      };

        /// <summary>
        /// These defaults seed the backing fields in the constructor, so changing one changes the
        /// value that new settings start with.
        /// </summary>
        public const FirstDayOfWeekEnum DEFAULT_FIRST_DAY_OF_WEEK = FirstDayOfWeekEnum.Default;

        public const HashAlgorithmType DEFAULT_HASH_ALGORITHM = HashAlgorithmType.BCrypt;

        public const RoundingMode DEFAULT_ROUNDING_MODE = RoundingMode.HalfUp;

        public const bool DEFAULT_ALLOW_USER_MULTIPLE_SESSIONS = false;

        public const bool DEFAULT_ENABLE_DATA_STORAGE_OPTIMISTIC_LOCKING = true;

        /// <summary>
        /// Used only as the starting BcryptCost; nothing in this class bounds a cost set later
        /// through the property.
        /// </summary>
        public const int DEFAULT_BCRYPT_COST = 10;

        public const bool DEFAULT_USE_SYSTEM_CONTEXT_FOR_BACKGROUND_TASKS = false;

        public const bool DEFAULT_USE_DATABASE_FOREIGN_KEY_CONSTRAINTS = true;

        public const JavaVersion DEFAULT_JAVA_VERSION = JavaVersion.Java21;

        public const bool DEFAULT_USE_OQL_VERSION_2 = true;

        public const SslCertificateAlgorithm DEFAULT_SSL_CERTIFICATE_ALGORITHM = SslCertificateAlgorithm.PKIX;

        /// <summary>
        /// Each field's Value holds the current setting, and the properties read and write only
        /// through it, so every change passes through the UndoAware wrapper.
        /// </summary>
        private readonly UndoAware<MicroflowIdentifier> _afterStartupMicroflowId;
        private readonly UndoAware<MicroflowIdentifier> _beforeShutdownMicroflowId;
        private readonly UndoAware<MicroflowIdentifier> _healthCheckMicroflowId;
        private readonly UndoAware<FirstDayOfWeekEnum> _firstDayOfWeek;
        private readonly UndoAware<string> _defaultTimeZoneCode;
        private readonly UndoAware<string> _scheduledEventTimeZoneCode;
        private readonly UndoAware<HashAlgorithmType> _hashAlgorithm;
        private readonly UndoAware<RoundingMode> _roundingMode;
        private readonly UndoAware<bool> _allowUserMultipleSessions;
        private readonly UndoAware<bool> _enableDataStorageOptimisticLocking;
        private readonly UndoAware<int> _bcryptCost;
        private readonly UndoAware<bool> _useSystemContextForBackgroundTasks;
        private readonly UndoAware<bool> _useDatabaseForeignKeyConstraints;
        private readonly UndoAware<JavaVersion> _javaVersion;
        private readonly UndoAware<bool> _useOQLVersion2;
        private readonly UndoAware<SslCertificateAlgorithm> _sslCertificateAlgorithm;

        /// <summary>
        /// Checks the microflow references against the signatures their runtime roles need, and
        /// flags discouraged hash algorithms. Each check runs on its own, so one call can report
        /// several problems.
        /// </summary>
        public void Check(IProblems problems)
        {
            // The warning carries the algorithm's name, for example "MD5" when MD5 is selected,
            // and is attached to these settings.
            if (DiscouragedHashAlgorithmTypes.Contains(HashAlgorithm))
                problems.AddWarning(ProblemDescriptions.CW0250__SELECTED_HASH_ALGORITHM_NOT_RECOMMENDED(HashAlgorithm.ToString())).At(this);

            // The startup microflow is optional: with no reference set, none of its checks run.
            // When set, it must take no parameters and return a Boolean.
            if (AfterStartupMicroflowId != null)
            {
                IMicroflow microflow = AfterStartupMicroflowId.Resolve(this);
                if (microflow.GetParameters().Any())
                    problems.AddError(ProblemDescriptions.CE0141__AFTER_STARTUP_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS).At(microflow).At(this);

                if (!microflow.ReturnType.IsBoolean)
                    problems.AddError(ProblemDescriptions.CE0142__AFTER_STARTUP_MICROFLOW_SHOULD_RETURN_BOOLEAN).At(microflow).At(this);
            }

            if (BeforeShutdownMicroflowId != null)
            {
                IMicroflow microflow = BeforeShutdownMicroflowId.Resolve(this);
                if (microflow.GetParameters().Any())
                    problems.AddError(ProblemDescriptions.CE0143__BEFORE_SHUTDOWN_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS).At(microflow).At(this);

                // The before-shutdown microflow must return nothing, which is tested through
                // IsVoid.
                if (!microflow.ReturnType.IsVoid)
                    problems.AddError(ProblemDescriptions.CE0144__BEFORE_SHUTDOWN_MICROFLOW_SHOULD_RETURN_NOTHING).At(microflow).At(this);
            }

            if (HealthCheckMicroflowId != null)
            {
                IMicroflow microflow = HealthCheckMicroflowId.Resolve(this);
                if (microflow.GetParameters().Any())
                    problems.AddError(ProblemDescriptions.CE0145__HEALTH_CHECK_MICROFLOW_CANNOT_HAVE_ANY_PARAMETERS).At(microflow).At(this);

                // The return type is tested by its kind, so any return type whose kind is String
                // passes.
                if (microflow.ReturnType.Kind != DataTypeKind.String)
                    problems.AddError(ProblemDescriptions.CE0146__RETURN_TYPE_OF_HEALTH_CHECK_MICROFLOW_SHOULD_BE_STRING).At(microflow).At(this);
            }
        }

        private static void OpenHelpPage(TaskRegistry taskRegistry)
        {
            taskRegistry.RegisterHelpPageAction("Help", "uniqueness-constraint-migration");
        }

        /// <summary>
        /// Creates every backing field with this instance as its owner. The three microflow
        /// references start as null, so Check skips them until one is chosen.
        /// </summary>
        public RuntimeSettings(IProjectSettings container) : base(container)
        {
            _afterStartupMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
            _beforeShutdownMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
            _healthCheckMicroflowId = new UndoAware<MicroflowIdentifier>(this, null);
            _firstDayOfWeek = new UndoAware<FirstDayOfWeekEnum>(this, DEFAULT_FIRST_DAY_OF_WEEK); 
            _defaultTimeZoneCode = new UndoAware<string>(this, "");
            // Scheduled events start in the Etc/UTC zone until the setting is changed.
            _scheduledEventTimeZoneCode = new UndoAware<string>(this, "Etc/UTC");
            _hashAlgorithm = new UndoAware<HashAlgorithmType>(this, DEFAULT_HASH_ALGORITHM);
            _roundingMode = new UndoAware<RoundingMode>(this, DEFAULT_ROUNDING_MODE);
            _allowUserMultipleSessions = new UndoAware<bool>(this, DEFAULT_ALLOW_USER_MULTIPLE_SESSIONS);
            _enableDataStorageOptimisticLocking = new UndoAware<bool>(this, DEFAULT_ENABLE_DATA_STORAGE_OPTIMISTIC_LOCKING);
            _bcryptCost = new UndoAware<int>(this, DEFAULT_BCRYPT_COST);
            _useSystemContextForBackgroundTasks = new UndoAware<bool>(this, DEFAULT_USE_SYSTEM_CONTEXT_FOR_BACKGROUND_TASKS);
            _useDatabaseForeignKeyConstraints = new UndoAware<bool>(this, DEFAULT_USE_DATABASE_FOREIGN_KEY_CONSTRAINTS);
            _javaVersion = new UndoAware<JavaVersion>(this, DEFAULT_JAVA_VERSION);
            _useOQLVersion2 = new UndoAware<bool>(this, DEFAULT_USE_OQL_VERSION_2);
            _sslCertificateAlgorithm = new UndoAware<SslCertificateAlgorithm>(this, DEFAULT_SSL_CERTIFICATE_ALGORITHM);
        }

        /// <summary>
        /// Marked Optional in the model, which matches Check: a null reference there means no
        /// startup microflow is configured.
        /// </summary>
        [ModelProperty("AfterStartupMicroflow", RetentionType.Manual, SdkName = "afterStartupMicroflow", Optional = true)]
        public MicroflowIdentifier AfterStartupMicroflowId
        {
            get { return _afterStartupMicroflowId.Value; }
            set { _afterStartupMicroflowId.Value = value; }
        }

        [ModelProperty("BeforeShutdownMicroflow", RetentionType.Manual, SdkName = "beforeShutdownMicroflow", Optional = true)]
        public MicroflowIdentifier BeforeShutdownMicroflowId
        {
            get { return _beforeShutdownMicroflowId.Value; }
            set { _beforeShutdownMicroflowId.Value = value; }
        }

        [ModelProperty("HealthCheckMicroflow", RetentionType.Manual, SdkName = "healthCheckMicroflow", Optional = true)]
        public MicroflowIdentifier HealthCheckMicroflowId
        {
            get { return _healthCheckMicroflowId.Value; }
            set { _healthCheckMicroflowId.Value = value; }
        }

        [ModelProperty("FirstDayOfWeek", RetentionType.Manual, SdkName = "firstDayOfWeek")]
        public FirstDayOfWeekEnum FirstDayOfWeek
        {
            get { return _firstDayOfWeek.Value; }
            set { _firstDayOfWeek.Value = value; }
        }

        [ModelProperty("DefaultTimeZoneCode", RetentionType.Manual, SdkName = "defaultTimeZoneCode")]
        public string DefaultTimeZoneCode
        {
            get { return _defaultTimeZoneCode.Value; }
            set { _defaultTimeZoneCode.Value = value; }
        }

        [ModelProperty("ScheduledEventTimeZoneCode", RetentionType.Manual, SdkName = "scheduledEventTimeZoneCode")]
        public string ScheduledEventTimeZoneCode
        {
            get { return _scheduledEventTimeZoneCode.Value; }
            set { _scheduledEventTimeZoneCode.Value = value; }
        }

        [ModelProperty("HashAlgorithm", RetentionType.Manual, SdkName = "hashAlgorithm")]
        public HashAlgorithmType HashAlgorithm
        {
            get { return _hashAlgorithm.Value; }
            set { _hashAlgorithm.Value = value; }
        }

        [ModelProperty("RoundingMode", RetentionType.Manual, SdkName = "roundingMode")]
        public RoundingMode RoundingMode
        {
            get { return _roundingMode.Value; }
            set { _roundingMode.Value = value; }
        }

        [ModelProperty("AllowUserMultipleSessions", RetentionType.Manual, SdkName = "allowUserMultipleSessions")]
        public bool AllowUserMultipleSessions
        {
            get { return _allowUserMultipleSessions.Value; }
            set { _allowUserMultipleSessions.Value = value; }
        }

        [ModelProperty("EnableDataStorageOptimisticLocking", RetentionType.Manual, SdkName = "enableDataStorageOptimisticLocking")]
        public bool EnableDataStorageOptimisticLocking
        {
            get { return _enableDataStorageOptimisticLocking.Value; }
            set { _enableDataStorageOptimisticLocking.Value = value; }
        }

        [ModelProperty("BcryptCost", RetentionType.Manual, SdkName = "bcryptCost")]
        public int BcryptCost
        {
            get { return _bcryptCost.Value; }
            set { _bcryptCost.Value = value; }
        }

        [ModelProperty("UseSystemContextForBackgroundTasks", RetentionType.Manual, SdkName = "useSystemContextForBackgroundTasks")]
        public bool UseSystemContextForBackgroundTasks
        {
            get { return _useSystemContextForBackgroundTasks.Value; }
            set { _useSystemContextForBackgroundTasks.Value = value; }
        }

        [ModelProperty("UseDatabaseForeignKeyConstraints", RetentionType.Manual, SdkName = "useDatabaseForeignKeyConstraints")]
        public bool UseDatabaseForeignKeyConstraints
        {
            get { return _useDatabaseForeignKeyConstraints.Value; }
            set { _useDatabaseForeignKeyConstraints.Value = value; }
        }

        [ModelProperty("JavaVersion", RetentionType.Manual, SdkName = "javaVersion")]
        public JavaVersion JavaVersion
        {
            get { return _javaVersion.Value; }
            set { _javaVersion.Value = value; }
        }

        [ModelProperty("UseOQLVersion2", RetentionType.Manual, SdkName = "useOQLVersion2")]
        public bool UseOQLVersion2
        {
            get { return _useOQLVersion2.Value; }
            set { _useOQLVersion2.Value = value; }
        }

        [ModelProperty("SslCertificateAlgorithm", RetentionType.Manual, SdkName = "sslCertificateAlgorithm")]
        public SslCertificateAlgorithm SslCertificateAlgorithm
        {
            get { return _sslCertificateAlgorithm.Value; }
            set { _sslCertificateAlgorithm.Value = value; }
        }

        /// <summary>
        /// Reports the three microflow references, each with a label, so usages of a microflow can
        /// point back to these settings. An unset reference is passed as null.
        /// </summary>
        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, AfterStartupMicroflowId, "After startup microflow");
            usages.AddUsage(this, BeforeShutdownMicroflowId, "Before shutdown microflow");
            usages.AddUsage(this, HealthCheckMicroflowId, "Health check microflow");
        }
    }

    /// <summary>
    /// Service that creates the runtime part when project settings are built. Each call returns a
    /// new RuntimeSettings bound to the given container.
    /// </summary>
    [Service]
    class RuntimeSettingsPartProvider : IProjectSettingsPartProvider
    {
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new RuntimeSettings(container);
        }
    }

    /// <summary>
    /// Service that builds the UI part for the Runtime tab. The command-line option provider is
    /// injected through the constructor.
    /// </summary>
    [Service]
    class RuntimeSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
    {
        private readonly Zenranix.Modeler.Utility.CommandLine.IOptionProvider optionProvider;
        public RuntimeSettingsUIPartProvider(Zenranix.Modeler.Utility.CommandLine.IOptionProvider optionProvider)
        {
            this.optionProvider = optionProvider;
        }

        /// <summary>
        /// A fixed weight of 2, used when this part is placed among the other project-settings UI
        /// parts.
        /// </summary>
        public override double Weight
        {
            get { return 2; }
        }

        public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
        {
            // The optimistic-locking control is shown only when the
            // EnableDataStorageOptimisticLockingSetting command-line option was given. Otherwise
            // that setting keeps whatever value it has and cannot be edited from this tab.
            return new RuntimeUIPart(projectSettings.RuntimeSettings, optionProvider.Options.IsOptionSpecified<EnableDataStorageOptimisticLockingSetting>());
        }
    }
}
