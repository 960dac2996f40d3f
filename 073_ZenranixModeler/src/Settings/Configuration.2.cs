/*
 * Stores one named server configuration: runtime and admin ports with their local-only flags, the
 * application root URL, JVM heap and extra parameters, database connection details, plus lists of
 * custom settings and constant values. Every scalar lives in an undo-aware holder seeded from a
 * DEFAULT_ constant by the constructor, and each public property only reads or writes that holder.
 * Check validates the database fields against the chosen DatabaseType, then reports duplicate
 * constants and custom setting names and lets each constant value check itself.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Settings
{
    [SelectableElement]
    [UIName("Configuration")]
    [ModelClass("Settings", "ServerConfiguration", SdkName = "Settings$Configuration")]
    public sealed class Configuration : DocumentObject<IConfigurationSettings>, IConfiguration
    {
        #region Defaults

        /// <summary>
        /// Seed values the constructor copies into the holders below; by default the runtime port
        /// is 8080 and open to other hosts, while the admin port is 8090 and local only.
        /// </summary>
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_APPLICATION_ROOT_URL = "http://localhost:8080/";
        public const int DEFAULT_RUNTIME_PORT_NUMBER = 8080;
        public const int DEFAULT_ADMIN_PORT_NUMBER = 8090;
        public const bool DEFAULT_RUNTIME_PORT_ONLY_LOCAL = false;
        public const bool DEFAULT_ADMIN_PORT_ONLY_LOCAL = true;
        public const int DEFAULT_MAX_JAVA_HEAP_SIZE = 0;
        public const string DEFAULT_EXTRA_JVM_PARAMETERS = "";
        public const DatabaseType DEFAULT_DATABASE_TYPE = DatabaseType.Hsqldb;
        public const string DEFAULT_DATABASE_URL = "";
        public const string DEFAULT_DATABASE_NAME = "default";
        public const bool DEFAULT_DATABASE_USE_INTEGRATED_SECURITY = false;
        public const string DEFAULT_DATABASE_USER_NAME = "";
        public const string DEFAULT_DATABASE_PASSWORD = "";

        #endregion

        private readonly UndoAware<string> _name;
        private readonly UndoAware<string> _applicationRootUrl;
        private readonly UndoAware<int> _runtimePortNumber;
        private readonly UndoAware<int> _adminPortNumber;
        private readonly UndoAware<bool> _runtimePortOnlyLocal;
        private readonly UndoAware<bool> _adminPortOnlyLocal;
        private readonly UndoAware<int> _maxJavaHeapSize;
        private readonly UndoAware<string> _extraJvmParameters;

        private readonly UndoAware<DatabaseType> _databaseType;
        private readonly UndoAware<string> _databaseUrl;
        private readonly UndoAware<string> _databaseName;
        private readonly UndoAware<bool> _databaseUseIntegratedSecurity;
        private readonly UndoAware<string> _databaseUserName;
        private readonly UndoAware<string> _databasePassword;

        /// <summary>
        /// Lists owned by this configuration; the public properties expose them directly, and Check
        /// scans both for duplicates.
        /// </summary>
        private readonly UndoAwareList<CustomSetting> customSettings;
        private readonly UndoAwareList<ConstantValue> constantValues;

        /// <summary>
        /// Exposes the static naming rule for database names, taken from
        /// NameConfig.AllowReservedWordsConfig at the end of the class.
        /// </summary>
        public static NameConfig DatabaseNameConfig => databaseNameConfig;

        public void Check(IProblems problems)
        {
            // Operator precedence makes this three alternatives: a blank name unless the type is
            // Oracle, a blank URL unless the type is Hsqldb, or, for any non-Hsqldb type without
            // integrated security, a blank user name or password. With the defaults (Hsqldb, name
            // "default") none holds; switching to Oracle with a blank URL trips the second, while
            // Oracle with URL, user and password set but a blank name passes.
            if (DatabaseName.Trim() == "" && (DatabaseType != DatabaseType.Oracle) ||
                (DatabaseUrl.Trim() == "" && (DatabaseType != DatabaseType.Hsqldb)) ||
                ((DatabaseType != DatabaseType.Hsqldb) && !DatabaseUseIntegratedSecurity &&
                 (DatabaseUserName.Trim() == "" || DatabasePassword.Trim() == "")))
            {
                problems.AddError(ProblemDescriptions.CE0042__DATABASE_SETTINGS_ARE_NOT_COMPLETE).At(this);
            }

            // One CE0043 error for each constant id the Duplicates helper returns; every value
            // still runs its own check afterwards.
            foreach (var duplicate in constantValues.Duplicates(v => v.ConstantId))
            {
                problems.AddError(ProblemDescriptions.CE0043__DUPLICATE_VALUE_FOR_CONSTANT(duplicate.ToString())).At(this);
            }
            foreach (var v in constantValues)
            {
                v.Check(problems);
            }

            // Same rule for custom settings, keyed by Name, reporting CE0044.
            foreach (var name in customSettings.Duplicates(v => v.Name))
            {
                problems.AddError(ProblemDescriptions.CE0044__DUPLICATE_CUSTOM_SERVER_SETTING(name)).At(this);
            }
        }

        #region Model Properties

        /// <summary>
        /// Takes the name from the caller; every other property starts from its DEFAULT_ constant.
        /// </summary>
        public Configuration(IConfigurationSettings container, string name)
            : base(container)
        {
            _name = new UndoAware<string>(this, name);
            _applicationRootUrl = new UndoAware<string>(this, DEFAULT_APPLICATION_ROOT_URL);
            _runtimePortNumber = new UndoAware<int>(this, DEFAULT_RUNTIME_PORT_NUMBER);
            _adminPortNumber = new UndoAware<int>(this, DEFAULT_ADMIN_PORT_NUMBER);
            _runtimePortOnlyLocal = new UndoAware<bool>(this, DEFAULT_RUNTIME_PORT_ONLY_LOCAL);
            _adminPortOnlyLocal = new UndoAware<bool>(this, DEFAULT_ADMIN_PORT_ONLY_LOCAL);
            _maxJavaHeapSize = new UndoAware<int>(this, DEFAULT_MAX_JAVA_HEAP_SIZE);
            _extraJvmParameters = new UndoAware<string>(this, DEFAULT_EXTRA_JVM_PARAMETERS);
            _databaseType = new UndoAware<DatabaseType>(this, DEFAULT_DATABASE_TYPE);
            _databaseUrl = new UndoAware<string>(this, DEFAULT_DATABASE_URL);
            _databaseName = new UndoAware<string>(this, DEFAULT_DATABASE_NAME);
            _databaseUseIntegratedSecurity = new UndoAware<bool>(this, DEFAULT_DATABASE_USE_INTEGRATED_SECURITY);
            _databaseUserName = new UndoAware<string>(this, DEFAULT_DATABASE_USER_NAME);
            _databasePassword = new UndoAware<string>(this, DEFAULT_DATABASE_PASSWORD);

            customSettings = new UndoAwareList<CustomSetting>(this);
            constantValues = new UndoAwareList<ConstantValue>(this);
        }

        /// <summary>
        /// Delegates with DEFAULT_NAME; UsedImplicitly marks it as constructed without a visible
        /// call site.
        /// </summary>
        [UsedImplicitly]
        private Configuration(IConfigurationSettings container)
            : this(container, DEFAULT_NAME)
        {
        }

        [ModelProperty("Name", RetentionType.FullRetain, SdkName = "name")]
        public string Name
        {
            get { return _name.Value; }
            set { _name.Value = value; }
        }

        [ModelProperty("ApplicationRootUrl", RetentionType.FullRetain, SdkName = "applicationRootUrl")]
        public string ApplicationRootUrl
        {
            get { return _applicationRootUrl.Value; }
            set { _applicationRootUrl.Value = value; }
        }

        /// <summary>
        /// The model name and SdkName are separate strings that differ from the C# property name,
        /// so renaming RuntimePortNumber leaves both unchanged; the same holds for AdminPortNumber
        /// and the two local-only flags.
        /// </summary>
        [ModelProperty("HttpPortNumber", RetentionType.FullRetain, SdkName = "runtimePortNumber")]
        public int RuntimePortNumber
        {
            // The setter stores any int; this class checks no port range, and Check does not look
            // at ports.
            get { return _runtimePortNumber.Value; }
            set { _runtimePortNumber.Value = value; }
        }

        [ModelProperty("ServerPortNumber", RetentionType.FullRetain, SdkName = "adminPortNumber")]
        public int AdminPortNumber
        {
            get { return _adminPortNumber.Value; }
            set { _adminPortNumber.Value = value; }
        }

        [ModelProperty("OpenHttpPort", RetentionType.FullRetain, SdkName = "runtimePortOnlyLocal")]
        public bool RuntimePortOnlyLocal
        {
            get { return _runtimePortOnlyLocal.Value; }
            set { _runtimePortOnlyLocal.Value = value; }
        }

        [ModelProperty("OpenAdminPort", RetentionType.FullRetain, SdkName = "adminPortOnlyLocal")]
        public bool AdminPortOnlyLocal
        {
            get { return _adminPortOnlyLocal.Value; }
            set { _adminPortOnlyLocal.Value = value; }
        }

        [ModelProperty("MaxJavaHeapSize", RetentionType.FullRetain, SdkName = "maxJavaHeapSize")]
        public int MaxJavaHeapSize
        {
            get { return _maxJavaHeapSize.Value; }
            set { _maxJavaHeapSize.Value = value; }
        }

        [ModelProperty("ExtraJvmParameters", RetentionType.FullRetain, SdkName = "extraJvmParameters")]
        public string ExtraJvmParameters
        {
            get { return _extraJvmParameters.Value; }
            set { _extraJvmParameters.Value = value; }
        }

        /// <summary>
        /// Check reads this value to decide which database fields must be filled.
        /// </summary>
        [ModelProperty("DatabaseType", RetentionType.FullRetain, SdkName = "databaseType")]
        public DatabaseType DatabaseType
        {
            get { return _databaseType.Value; }
            set { _databaseType.Value = value; }
        }

        [ModelProperty("DatabaseUrl", RetentionType.FullRetain, SdkName = "databaseUrl")]
        public string DatabaseUrl
        {
            get { return _databaseUrl.Value; }
            set { _databaseUrl.Value = value; }
        }

        [ModelProperty("DatabaseName", RetentionType.FullRetain, SdkName = "databaseName")]
        public string DatabaseName
        {
            get { return _databaseName.Value; }
            set { _databaseName.Value = value; }
        }

        /// <summary>
        /// When true, Check stops requiring DatabaseUserName and DatabasePassword for non-Hsqldb
        /// types.
        /// </summary>
        [ModelProperty("DatabaseUseIntegratedSecurity", RetentionType.FullRetain,
            SdkName = "databaseUseIntegratedSecurity")]
        public bool DatabaseUseIntegratedSecurity
        {
            get { return _databaseUseIntegratedSecurity.Value; }
            set { _databaseUseIntegratedSecurity.Value = value; }
        }

        [ModelProperty("DatabaseUserName", RetentionType.FullRetain, SdkName = "databaseUserName")]
        public string DatabaseUserName
        {
            get { return _databaseUserName.Value; }
            set { _databaseUserName.Value = value; }
        }

        /// <summary>
        /// Check treats a whitespace-only value as missing, the same as for the user name.
        /// </summary>
        [ModelProperty("DatabasePassword", RetentionType.FullRetain, SdkName = "databasePassword")]
        public string DatabasePassword
        {
            get { return _databasePassword.Value; }
            set { _databasePassword.Value = value; }
        }
        /// <summary>
        /// Both lists are returned as the live undo-aware lists, so callers edit them in place.
        /// </summary>
        [ModelProperty("CustomSettings", RetentionType.FullRetain, SdkName = "customSettings", Mergeable = true)]
        public System.Collections.Generic.IList<CustomSetting> CustomSettings => customSettings;

        [ModelProperty("ConstantValues", RetentionType.FullRetain, SdkName = "constantValues", Mergeable = true)]
        public System.Collections.Generic.IList<ConstantValue> ConstantValues => constantValues;

        #endregion

        public override string GetHelpPageName()
        {
            return "configuration";
        }

        /// <summary>
        /// A static readonly field is initialized before the class is first used, so
        /// DatabaseNameConfig can return it even though it is declared later.
        /// </summary>
        private static readonly NameConfig databaseNameConfig = NameConfig.AllowReservedWordsConfig;
    }
}
