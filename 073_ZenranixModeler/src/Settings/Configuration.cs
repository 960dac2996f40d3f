/*
 * Holds one named server configuration of a project: ports and their local-only flags, JVM
 * options, database connection fields, custom settings, constant values and an optional tracing
 * part. Each scalar setting is kept in an UndoAware wrapper and each list in an UndoAwareList, all
 * created with this object as owner in the public constructor, so every property read and write
 * goes through those wrappers. Check validates the database fields, reports duplicate constant and
 * custom setting keys, asks the secret manager whether private constant values have a secret, and
 * flags the Db2 type. It writes errors to the given problems sink, tagged at this object, and
 * never throws for invalid settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	[Storage.ModelClass("Settings", "ServerConfiguration", SdkName = "Settings$Configuration")]
	[UIName("Configuration")]
	[SelectableElement]
	public sealed class Configuration : DocumentObject<IConfigurationSettings>, IConfiguration
	{
		public const string DEFAULT_NAME = "";
		/// <summary>
		/// These defaults seed the wrappers in the public constructor; the admin port starts
		/// local-only while the runtime port does not, and the heap size and JVM parameters start
		/// as 0 and empty.
		/// </summary>
		public const string DEFAULT_APPLICATION_ROOT_URL = "http://localhost:8080/";
		public const int DEFAULT_RUNTIME_PORT_NUMBER = 8080;
		public const int DEFAULT_ADMIN_PORT_NUMBER = 8090;
		public const bool DEFAULT_RUNTIME_PORT_ONLY_LOCAL = false;
		public const bool DEFAULT_ADMIN_PORT_ONLY_LOCAL = true;
		public const int DEFAULT_MAX_JAVA_HEAP_SIZE = 0;
		public const string DEFAULT_EXTRA_JVM_PARAMETERS = "";
		/// <summary>
		/// With Hsqldb as the default type, a fresh configuration passes the database rule in
		/// Check: the name starts as "default", and an empty URL is only rejected for other types.
		/// </summary>
		public const DatabaseType DEFAULT_DATABASE_TYPE = DatabaseType.Hsqldb;
		public const string DEFAULT_DATABASE_URL = "";
		public const string DEFAULT_DATABASE_NAME = "default";
		public const bool DEFAULT_DATABASE_USE_INTEGRATED_SECURITY = false;
		public const string DEFAULT_DATABASE_USER_NAME = "";
		public const string DEFAULT_DATABASE_PASSWORD = "";

		#region Properties
		/// <summary>
		/// The properties below only read and write the wrapper's Value, so a change goes through
		/// the UndoAware wrapper created in the constructor.
		/// </summary>
		private readonly UndoAware<string> _name;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "name")]
		public string Name { get => _name.Value; set => _name.Value = value; }

		private readonly UndoAware<string> _applicationRootUrl;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "applicationRootUrl")]
		public string ApplicationRootUrl { get => _applicationRootUrl.Value; set => _applicationRootUrl.Value = value; }

		private readonly UndoAware<int> _runtimePortNumber;
		/// <summary>
		/// The positional name given to ModelProperty here differs from both the property name and
		/// SdkName, as it also does for the admin port and the two local-only flags.
		/// </summary>
		[Storage.ModelProperty("HttpPortNumber", RetentionType = RetentionType.All, SdkName = "runtimePortNumber")]
		public int RuntimePortNumber { get => _runtimePortNumber.Value; set => _runtimePortNumber.Value = value; }

		private readonly UndoAware<int> _adminPortNumber;
		[Storage.ModelProperty("ServerPortNumber", RetentionType = RetentionType.All, SdkName = "adminPortNumber")]
		public int AdminPortNumber { get => _adminPortNumber.Value; set => _adminPortNumber.Value = value; }

		private readonly UndoAware<bool> _runtimePortOnlyLocal;
		[Storage.ModelProperty("OpenHttpPort", RetentionType = RetentionType.All, SdkName = "runtimePortOnlyLocal")]
		public bool RuntimePortOnlyLocal { get => _runtimePortOnlyLocal.Value; set => _runtimePortOnlyLocal.Value = value; }

		private readonly UndoAware<bool> _adminPortOnlyLocal;
		[Storage.ModelProperty("OpenAdminPort", RetentionType = RetentionType.All, SdkName = "adminPortOnlyLocal")]
		public bool AdminPortOnlyLocal { get => _adminPortOnlyLocal.Value; set => _adminPortOnlyLocal.Value = value; }

		private readonly UndoAware<int> _maxJavaHeapSize;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "maxJavaHeapSize")]
		public int MaxJavaHeapSize { get => _maxJavaHeapSize.Value; set => _maxJavaHeapSize.Value = value; }

		private readonly UndoAware<string> _extraJvmParameters;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "extraJvmParameters")]
		public string ExtraJvmParameters { get => _extraJvmParameters.Value; set => _extraJvmParameters.Value = value; }

		private readonly UndoAware<DatabaseType> _databaseType;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "databaseType")]
		public DatabaseType DatabaseType { get => _databaseType.Value; set => _databaseType.Value = value; }

		private readonly UndoAware<string> _databaseUrl;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "databaseUrl")]
		public string DatabaseUrl { get => _databaseUrl.Value; set => _databaseUrl.Value = value; }

		private readonly UndoAware<string> _databaseName;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "databaseName")]
		public string DatabaseName { get => _databaseName.Value; set => _databaseName.Value = value; }

		private readonly UndoAware<bool> _databaseUseIntegratedSecurity;
		[Storage.ModelProperty("DatabaseUseIntegratedSecurity", RetentionType = RetentionType.All, SdkName = "databaseUseIntegratedSecurity")]
		public bool DatabaseUseIntegratedSecurity { get => _databaseUseIntegratedSecurity.Value; set => _databaseUseIntegratedSecurity.Value = value; }

		private readonly UndoAware<string> _databaseUserName;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "databaseUserName")]
		public string DatabaseUserName { get => _databaseUserName.Value; set => _databaseUserName.Value = value; }

		private readonly UndoAware<string> _databasePassword;
		/// <summary>
		/// Marked NoTextSearch, unlike the other database fields.
		/// </summary>
		[NoTextSearch]
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "databasePassword")]
		public string DatabasePassword { get => _databasePassword.Value; set => _databasePassword.Value = value; }

		/// <summary>
		/// Check finds duplicates in this list by Name; entries are CustomSetting objects with this
		/// configuration as container.
		/// </summary>
		private readonly UndoAwareList<CustomSetting> customSettings;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "customSettings", Mergeable = true)]
		public IList<CustomSetting> CustomSettings => this.customSettings;

		/// <summary>
		/// Check finds duplicates in this list by ConstantId and asks the secret manager about
		/// entries holding a PrivateValue.
		/// </summary>
		private readonly UndoAwareList<ConstantValue> constantValues;
		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "constantValues", Mergeable = true)]
		public IList<ConstantValue> ConstantValues => this.constantValues;

		/// <summary>
		/// Starts as null and is marked Optional in storage.
		/// </summary>
		private readonly UndoAware<TracingConfiguration> _tracing;

		[Storage.ModelProperty(RetentionType = RetentionType.All, SdkName = "tracing", Optional = true)]
		public TracingConfiguration Tracing
		{
			get => _tracing.Value; 
			set
			{
				_tracing.Value = value;
				// Only a non-null value is given this configuration as Container; assigning null
				// just empties the slot.
				if (value != null)
					value.Container = this;
			}
		}

		#endregion

		#region Name constants

		/// <summary>
		/// A single static NameConfig that allows reserved words, shared by every configuration
		/// through DatabaseNameConfig.
		/// </summary>
		private static readonly NameConfig databaseNameConfig = NameConfig.AllowReservedWordsConfig;

		public static NameConfig DatabaseNameConfig => databaseNameConfig;

		#endregion

		/// <summary>
		/// The database rule needs a nonblank name unless the type is Oracle, a nonblank URL unless
		/// it is Hsqldb, and, for any type other than Hsqldb without integrated security, both a
		/// nonblank user name and password. Example: Hsqldb with name "default" and an empty URL
		/// passes; Oracle with a URL but a blank password and integrated security off fails.
		/// </summary>
		public void Check(IProblems problems, ISecretManager secretManager)
		{
			// check if db settings are given
			if ((DatabaseName.Trim() == String.Empty && DatabaseType != DatabaseType.Oracle)
				|| (DatabaseUrl.Trim() == String.Empty && DatabaseType != DatabaseType.Hsqldb)
				|| (DatabaseType != DatabaseType.Hsqldb && !DatabaseUseIntegratedSecurity && (DatabaseUserName.Trim() == String.Empty || DatabasePassword.Trim() == String.Empty))
			   )
			{
				// One error is added however many of the database conditions fail.
				problems.AddError(ProblemDescriptions.CE0042__DATABASE_SETTINGS_ARE_NOT_COMPLETE).At(this);
			}

			// check duplicate configuration constant values
			foreach (ConstantIdentifier duplicate in Zenranix.Modeler.Utility.EnumerableUtil.Duplicates(constantValues, v => v.ConstantId))
			{
				// One error for each key that Duplicates yields over the constant values keyed by
				// ConstantId.
				problems.AddError(ProblemDescriptions.CE0043__DUPLICATE_VALUE_FOR_CONSTANT(duplicate.ToString())).At(this);
			}

			// check configuration constant values with private values that are not specified
			CheckUnspecifiedConstants(problems, secretManager);

			// check duplicate custom setting values
			foreach (string duplicate in Zenranix.Modeler.Utility.EnumerableUtil.Duplicates(customSettings, v => v.Name))
			{
				// Same duplicate rule as for constants, keyed by the custom setting's Name.
				problems.AddError(ProblemDescriptions.CE0044__DUPLICATE_CUSTOM_SERVER_SETTING(duplicate)).At(this);
			}
			
			// Reported whenever the type is Db2, independent of whether the other database fields
			// are complete.
			if (DatabaseType == DatabaseType.Db2)
			{
				problems.AddError(ProblemDescriptions.CE5129__DB2_DATABASE_NO_LONGER_SUPPORTED).At(this);
			}
		}

		/// <summary>
		/// Collects every constant value that holds a PrivateValue for which the secret manager has
		/// no secret in this project, and reports them together in one error.
		/// </summary>
		private void CheckUnspecifiedConstants(IProblems problems, ISecretManager secretManager)
		{
			IProject project = GetProject();
			List<ConstantValue> constantValuesWithoutSecrets = ConstantValues
				.Where(constantValue =>
				{
					// A value that is not a PrivateValue needs no secret, so it is never reported
					// here.
					if (constantValue.Value is not PrivateValue)
					{
						return false;
					}

					// The lookup uses this project and the constant's SecretManagerKey, which is
					// built from this configuration's name and the constant's full name.
					return secretManager.GetValue(project, constantValue.SecretManagerKey) == null;
				})
				.ToList();

			if (constantValuesWithoutSecrets.Any())
			{
				// Each full name goes through Quote and the results are joined by CommaSeparated,
				// so two unspecified constants produce one error naming both.
				string constants = constantValuesWithoutSecrets.Select(c => c.ConstantId?.FullName.Quote()).CommaSeparated();
				problems.AddError(ProblemDescriptions.CE7159__PRIVATE_CONSTANT_VALUES_NOT_SPECIFIED(constants)).At(this);
			}
		}

		/// <summary>
		/// The project may be null, in which case the new configuration gets a null container;
		/// otherwise it is owned by the project's configuration settings and named "Default".
		/// </summary>
		public static IConfiguration GetDefaultConfiguration([CanBeNull] IProject project)
			=> new Configuration(project?.Settings.ConfigurationSettings, "Default");

		/// <summary>
		/// Creates every wrapper with this object as owner; only the name comes from the caller,
		/// all other settings start from the DEFAULT_ constants, both lists start empty and tracing
		/// starts as null.
		/// </summary>
		public Configuration(IConfigurationSettings container, string name) : base(container)
		{
			this._name = new UndoAware<string>(this, name);
			this._applicationRootUrl = new UndoAware<string>(this, DEFAULT_APPLICATION_ROOT_URL);
			this._runtimePortNumber = new UndoAware<int>(this, DEFAULT_RUNTIME_PORT_NUMBER);
			this._adminPortNumber = new UndoAware<int>(this, DEFAULT_ADMIN_PORT_NUMBER);
			this._runtimePortOnlyLocal = new UndoAware<bool>(this, DEFAULT_RUNTIME_PORT_ONLY_LOCAL);
			this._adminPortOnlyLocal = new UndoAware<bool>(this, DEFAULT_ADMIN_PORT_ONLY_LOCAL);
			this._maxJavaHeapSize = new UndoAware<int>(this, DEFAULT_MAX_JAVA_HEAP_SIZE);
			this._extraJvmParameters = new UndoAware<string>(this, DEFAULT_EXTRA_JVM_PARAMETERS);
			this._databaseType = new UndoAware<DatabaseType>(this, DEFAULT_DATABASE_TYPE);
			this._databaseUrl = new UndoAware<string>(this, DEFAULT_DATABASE_URL);
			this._databaseName = new UndoAware<string>(this, DEFAULT_DATABASE_NAME);
			this._databaseUseIntegratedSecurity = new UndoAware<bool>(this, DEFAULT_DATABASE_USE_INTEGRATED_SECURITY);
			this._databaseUserName = new UndoAware<string>(this, DEFAULT_DATABASE_USER_NAME);
			this._databasePassword = new UndoAware<string>(this, DEFAULT_DATABASE_PASSWORD);
			this.customSettings = new UndoAwareList<CustomSetting>(this);
			this.constantValues = new UndoAwareList<ConstantValue>(this);
			this._tracing = new UndoAware<TracingConfiguration>(this, null);
		}

		/// <summary>
		/// Starts with an empty name; UsedImplicitly marks it as reached without a direct call in
		/// source.
		/// </summary>
		[UsedImplicitly]
		private Configuration(IConfigurationSettings container) : this(container, String.Empty)
		{ }

		/// <summary>
		/// Shares the help page name "configuration" with ConstantValue and CustomSetting.
		/// </summary>
		public override string GetHelpPageName()
		{
			return "configuration";
		}
	}
}
