/*
 * Writes deployment metadata about a project as properties of a JSON object that is already open
 * on a Newtonsoft JsonWriter. WriteMetadataProperties first emits fixed scalar properties. It then
 * hands off to static helpers that each write one nested object or array: roles, constants and
 * scheduled events. Last, it calls WriteDataSnapshotProperties, the only step that uses the
 * injected file system. The caller must open the enclosing object before the call and close it
 * afterwards, because only property names and values are written here. The output order follows
 * the call order.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.ScheduledEvents;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment
{
    /// <summary>
    /// Holds no per-project state: every value written is read from the project passed to each
    /// call, plus the two injected services.
    /// </summary>
    [Service]
    class CoreMetadataWriter : IMetadataWriter
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IFileSystem fileSystem;

        /// <summary>
        /// Null dependencies are rejected at construction, so a missing service fails here rather
        /// than partway through writing JSON.
        /// </summary>
        public CoreMetadataWriter([NotNull] IModelerVersionProvider modelerVersionProvider, [NotNull] IFileSystem fileSystem)
        {
            if (modelerVersionProvider == null)
                throw new ArgumentNullException("modelerVersionProvider");
            if (fileSystem == null)
                throw new ArgumentNullException("fileSystem");

            this.modelerVersionProvider = modelerVersionProvider;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// ModelVersion and Description are written exactly as they are set on the project. For
        /// versioned packages, Deployer.ExportAndLoadProject assigns them from the form before this
        /// writer runs.
        /// </summary>
        public void WriteMetadataProperties(IProject project, JsonWriter writer)
        {
            writer.WritePropertyName("RuntimeVersion");
            writer.WriteValue(modelerVersionProvider.GetVersionText());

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

            writer.WritePropertyName("Roles");
            WriteRoles(writer, project);

            writer.WritePropertyName("AdminRole");
            // The admin role name is parsed into an identifier and resolved to its role object, so
            // that AdminRole holds a Guid string matching one of the keys written under Roles.
            var adminRoleIdentifier = UserRoleIdentifier.FromString(project.Security.AdminUserRoleName);
            writer.WriteValue(project.Resolve<IUserRole>(adminRoleIdentifier).Guid.ToString());

            writer.WritePropertyName("Constants");
            WriteConstants(writer, project);

            writer.WritePropertyName("ScheduledEvents");
            WriteScheduledEvents(writer, project);

            WriteDataSnapshotProperties(writer, project);
        }

        /// <summary>
        /// Roles becomes an object keyed by each role's Guid string, with WriteRole supplying each
        /// value. A project with no user roles yields an empty object.
        /// </summary>
        private static void WriteRoles(JsonWriter writer, IProject project)
        {
            writer.WriteStartObject();
            foreach (IUserRole role in project.Security.UserRoles)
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
            // Each manageable role reference is resolved to its role object to reach its Guid.
            // ToList runs the resolution once, so Any and the later loop do not repeat it.
            var manageableRoles = role.RuntimeManageableRoles.Select(project.Resolve<IUserRole>).ToList();
            // ManageableRoles is left out entirely when the list is empty, so a reader must treat
            // a missing key as meaning no manageable roles.
            if (manageableRoles.Any())
            {
                WriteManageableRoles(writer, manageableRoles);
            }
            writer.WriteEndObject();
        }

        private static void WriteManageableRoles(JsonWriter writer, System.Collections.Generic.IEnumerable<IUserRole> manageableRoles)
        {
            writer.WritePropertyName("ManageableRoles");
            writer.WriteStartArray();
            foreach (var manageableRole in manageableRoles)
            {
                writer.WriteValue(manageableRole.Guid.ToString());
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// Constants from AppStoreAndUser modules are written as an array. Sorting by Name happens
        /// only within each module, and module order is kept. For example, module A with constants
        /// z and b, followed by module B with a, gives b, z, a.
        /// </summary>
        private static void WriteConstants(JsonWriter writer, IProject project)
        {
            writer.WriteStartArray();
            foreach (IConstant constant in project.GetModules(ModuleCategory.AppStoreAndUser).SelectMany(module => FolderUtil.GetDocuments<IConstant>(module).OrderBy(c => c.Name)))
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
            // Type holds the name of the data type's Kind value, produced by ToString.
            writer.WriteValue(constant.DataType.Kind.ToString());
            writer.WritePropertyName("Description");
            writer.WriteValue(constant.Documentation);
            writer.WritePropertyName("DefaultValue");
            writer.WriteValue(constant.DefaultValue);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Scheduled events are collected like constants: module order is kept, and events are
        /// sorted by Name within each module.
        /// </summary>
        private static void WriteScheduledEvents(JsonWriter writer, IProject project)
        {
            writer.WriteStartArray();
            foreach (IScheduledEvent scheduledEvent in project.GetModules(ModuleCategory.AppStoreAndUser).SelectMany(module => FolderUtil.GetDocuments<IScheduledEvent>(module).OrderBy(s => s.Name)))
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

        /// <summary>
        /// Adds a Configuration object only when HsqldbDir exists and holds at least one
        /// subdirectory. Otherwise nothing is written, not even the property name.
        /// </summary>
        private void WriteDataSnapshotProperties(JsonWriter writer, IProject project)
        {
            string databaseDir = project.HsqldbDir;

            if (!fileSystem.DirectoryExists(databaseDir)) return;

            var databaseDirectories = fileSystem.GetDirectories(databaseDir);

            if (!databaseDirectories.Any()) return;

            // Only the first entry GetDirectories returns is used, and only its last path segment
            // becomes the database name. Any further subdirectories are ignored.
            string databaseName = new System.IO.DirectoryInfo(databaseDirectories.First()).Name;

            writer.WritePropertyName("Configuration");
            writer.WriteStartObject();

            writer.WritePropertyName("SourceDatabaseType");
            writer.WriteValue("HSQLDB");
            writer.WritePropertyName("SourceDatabaseName");
            writer.WriteValue(databaseName);
            writer.WritePropertyName("SourceBuiltInDatabasePath");
            // The relative path PathUtil computes from DatabaseDir and DeploymentDir gets forward
            // slashes and a fixed prefix. For example, a result of data\db becomes
            // model/sampledata/data/db.
            writer.WriteValue(
                String.Format("model/sampledata/{0}", PathUtil.ToRelativePath(project.DatabaseDir, project.DeploymentDir).Replace("\\", "/"))
            );

            writer.WriteEndObject();
        }
    }
}
