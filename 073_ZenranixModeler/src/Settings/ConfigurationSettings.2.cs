/*
 * Models runtime configurations inside the project settings. IConfigurationSettings holds a
 * mutable list of configurations, a sorted read-only view of them and a settable active
 * configuration. Each IConfiguration carries its name, root URL, ports with local-only flags, JVM
 * heap and parameters, database connection fields, custom settings and constant values. Its Check
 * method reports findings into an IProblems collection passed in by the caller.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Thumbnails;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Settings
{
	/// <summary>
	/// The values are implicit, 0 to 5 in declaration order, so default(DatabaseType) is Hsqldb,
	/// the built-in database.
	/// </summary>
	public enum DatabaseType
	{
		[Description("Built-in database")]
		Hsqldb,
		[Description("IBM DB2")]
		Db2,
		[Description("Microsoft SQL Server")]
		SqlServer,
		[Description("MySQL / MariaDB")]
		MySql,
		[Description("Oracle Database")]
		Oracle,
		[Description("PostgreSQL")]
		PostgreSql
	}

	public interface IConfigurationSettings : IProjectSettingsPart
	{
		/// <summary>
		/// ConfigurationsSorted is a read-only sequence alongside the mutable Configurations list;
		/// the active configuration is settable.
		/// </summary>
		IEnumerable<IConfiguration> ConfigurationsSorted { get; }
		IConfiguration ActiveConfiguration { get; set; }
		IList<IConfiguration> Configurations { get; }
	}

	[ModelInterface("Settings", "Configuration")]
	public interface IConfiguration : IDocumentObject<IConfigurationSettings>, INamedDocumentObject
	{
		/// <summary>
		/// Check reports into the IProblems it is given instead of returning a result.
		/// </summary>
		void Check(IProblems problems);

		#region Properties
		new string Name { get; set; }

		string ApplicationRootUrl { get; set; }

		int RuntimePortNumber { get; set; }

		int AdminPortNumber { get; set; }

		bool RuntimePortOnlyLocal { get; set; }

		bool AdminPortOnlyLocal { get; set; }

		/// <summary>
		/// The heap size is a plain int; no unit is stated here.
		/// </summary>
		int MaxJavaHeapSize { get; set; }

		string ExtraJvmParameters { get; set; }

		DatabaseType DatabaseType { get; set; }

		string DatabaseUrl { get; set; }
		
		string DatabaseName { get; set; }

		bool DatabaseUseIntegratedSecurity { get; set; }
		
		string DatabaseUserName { get; set; }
		
		string DatabasePassword { get; set; }

		/// <summary>
		/// Both lists are get-only properties, so entries are changed through the list itself, not
		/// by assigning a new list.
		/// </summary>
		IList<CustomSetting> CustomSettings { get; }
		IList<ConstantValue> ConstantValues { get; }
		#endregion
	}
}
