/*
 * Writes the project's deployment metadata as JSON properties into an object the caller has
 * already opened: runtime and Java versions, project identity, admin user and role, roles,
 * constants, scheduled events, languages and, when a data snapshot exists, a source database
 * configuration. Roles and manageable roles are referenced by Guid strings. Constants and
 * scheduled events come from source and protected modules in module order and are sorted by name
 * within each module. The writer neither starts nor ends the enclosing object, so the caller
 * decides where these properties appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ScheduledEvents;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;

using Newtonsoft.Json;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.Deployment;

[Service(typeof(IMetadataWriter))]
class CoreMetadataWriter : IMetadataWriter
{
	private readonly IModelerVersionProvider modelerVersionProvider;
	private readonly IFileSystem fileSystem;

	public CoreMetadataWriter(IModelerVersionProvider modelerVersionProvider, IFileSystem fileSystem)
	{
		this.modelerVersionProvider = modelerVersionProvider;
		this.fileSystem = fileSystem;
	}

	public void WriteMetadataProperties(IProject project, JsonWriter writer)
	{
		writer.WritePropertyName("RuntimeVersion");
		writer.WriteValue(this.modelerVersionProvider.GetVersionWithBuildNumber());
		writer.WritePropertyName("ProjectID");
		writer.WriteValue(project.ID.ToString());
		writer.WritePropertyName("ProjectName");
		writer.WriteValue(project.SprintrProjectName);
		writer.WritePropertyName("ModelVersion");
		writer.WriteValue(project.ModelVersion);
		writer.WritePropertyName("Description");
		writer.WriteValue(project.ModelDescription);
		writer.WritePropertyName("AdminUser");
		writer.WriteValue(project.Security.AdminUserName);
		writer.WritePropertyName("AdminRole");
		// The admin role is stored by name; it is parsed and resolved so that its Guid is written,
		// which matches the keys used under Roles.
		var adminRoleIdentifier = UserRoleIdentifier.FromString(project.Security.AdminUserRoleName);
		writer.WriteValue(project.Resolve(adminRoleIdentifier).Guid.ToString());
		writer.WritePropertyName("JavaVersion");
		writer.WriteValue(project.Settings.RuntimeSettings.JavaVersion.Number());
		writer.WritePropertyName("Roles");
		WriteRoles(writer, project);
		writer.WritePropertyName("Constants");
		WriteConstants(writer, project);
		writer.WritePropertyName("ScheduledEvents");
		WriteScheduledEvents(writer, project);
		// Languages and Configuration write their own property names, unlike Roles, Constants and
		// ScheduledEvents above.
		WriteAppLanguages(writer, project);
		this.WriteDataSnapshotProperties(writer, project);
	}

	private static void WriteAppLanguages(JsonWriter writer, IProject project)
	{
		var languageCodes = project.Settings.LanguageSettings.GetLanguageCodes();
		// The helper is paired with the WriteEndArray below; a project with no language codes gets
		// an empty array.
		JsonWriterUtil.WriteStartArrayProperty(writer, "Languages");
		foreach (var code in languageCodes)
		{
			writer.WriteValue(code);
		}

		writer.WriteEndArray();
	}

	private static void WriteRoles(JsonWriter writer, IProject project)
	{
		writer.WriteStartObject();
		// Each role becomes a property keyed by its Guid string, whose value holds the role
		// identifier as Name.
		foreach (var role in project.Security.UserRoles)
		{
			writer.WritePropertyName(role.Guid.ToString());
			WriteRole(writer, project, role);
		}

		writer.WriteEndObject();
	}

	private static void WriteRole(JsonWriter writer, IProject project, IUserRole role)
	{
		writer.WriteStartObject();
		writer.WritePropertyName("Name");
		writer.WriteValue(role.Identifier.ToString());
		var runtimeManageableRoles =
			role.RuntimeManageableRoles.Select(identifier => project.Resolve(identifier)).ToList();
		// ManageableRoles is left out entirely when a role manages no other roles, rather than
		// being written as an empty array.
		if (runtimeManageableRoles.Any())
		{
			WriteManageableRoles(writer, runtimeManageableRoles);
		}

		writer.WriteEndObject();
	}

	private static void WriteManageableRoles(JsonWriter writer, IEnumerable<IUserRole> manageableRoles)
	{
		writer.WritePropertyName("ManageableRoles");
		writer.WriteStartArray();
		foreach (var manageableRole in manageableRoles)
		{
			writer.WriteValue(manageableRole.Guid.ToString());
		}

		writer.WriteEndArray();
	}

	private static void WriteConstants(JsonWriter writer, IProject project)
	{
		writer.WriteStartArray();
		// Sorting happens per module, not across all modules. For example, module M1 with
		// constants Z and B followed by module M2 with constant A gives the order B, Z, A.
		var constants = project
			.GetOrderedModules(ModuleTypeFilter.Source | ModuleTypeFilter.Protected)
			.SelectMany(module => module.GetDocuments<IConstant>().OrderBy(c => c.Name));
		foreach (var constant in constants)
		{
			WriteConstant(writer, constant);
		}

		writer.WriteEndArray();
	}

	private static void WriteConstant(JsonWriter writer, IConstant constant)
	{
		writer.WriteStartObject();
		writer.WritePropertyName("Name");
		writer.WriteValue(constant.Identifier.ToString());
		writer.WritePropertyName("Type");
		writer.WriteValue(constant.DataType.Kind.ToString());
		writer.WritePropertyName("Description");
		writer.WriteValue(constant.Documentation);
		writer.WritePropertyName("DefaultValue");
		writer.WriteValue(constant.DefaultValue);
		writer.WriteEndObject();
	}

	private static void WriteScheduledEvents(JsonWriter writer, IProject project)
	{
		writer.WriteStartArray();
		var events = project
			.GetOrderedModules(ModuleTypeFilter.Source | ModuleTypeFilter.Protected)
			.SelectMany(module => module.GetDocuments<IScheduledEvent>().OrderBy(s => s.Name));
		foreach (var scheduledEvent in events)
		{
			WriteScheduledEvent(writer, scheduledEvent);
		}

		writer.WriteEndArray();
	}

	private static void WriteScheduledEvent(JsonWriter writer, IScheduledEvent scheduledEvent)
	{
		writer.WriteStartObject();
		writer.WritePropertyName("Name");
		writer.WriteValue(scheduledEvent.Identifier.ToString());
		writer.WritePropertyName("Description");
		writer.WriteValue(scheduledEvent.Documentation);
		writer.WriteEndObject();
	}

	private void WriteDataSnapshotProperties(JsonWriter writer, IProject project)
	{
		// Nothing is written when the snapshot directory is missing or has no subdirectories, so
		// Configuration does not always appear in the output.
		var dataSnapshotDir = project.HsqldbDir;
		if (!this.fileSystem.DirectoryExists(dataSnapshotDir))
		{
			return;
		}

		var dataSnapshotLocations = this.fileSystem.GetDirectories(dataSnapshotDir);
		if (!dataSnapshotLocations.Any())
		{
			return;
		}

		// Only the first subdirectory returned is used, and its folder name becomes
		// SourceDatabaseName.
		var dataSnapshotLocation = dataSnapshotLocations.First();
		var info = new DirectoryInfo(dataSnapshotLocation);

		writer.WritePropertyName("Configuration");
		writer.WriteStartObject();
		writer.WritePropertyName("SourceDatabaseType");
		writer.WriteValue("HSQLDB");
		writer.WritePropertyName("SourceDatabaseName");
		writer.WriteValue(info.Name);
		writer.WritePropertyName("SourceBuiltInDatabasePath");
		var locationRelativeToDeploymentDir = PathUtil.ToRelativePath(project.DatabaseDir, project.DeploymentDir);
		// Backslashes are turned into forward slashes, so a relative path a\b is written as
		// model/sampledata/a/b.
		var relativeDataSnapshotLocation = locationRelativeToDeploymentDir.Replace("\\", "/");
		writer.WriteValue($"model/sampledata/{relativeDataSnapshotLocation}");
		writer.WriteEndObject();
	}
}
