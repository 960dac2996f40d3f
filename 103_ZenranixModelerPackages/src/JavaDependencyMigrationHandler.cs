/*
 * Applies a migration file shipped in a project's userlib folder, line by line, to the module's
 * Java dependencies and userlib files. Each line that is not blank or a '#' comment has the form
 * 'command argument'. 'dependency group:artifact:version' adds a JAR dependency to the module
 * settings unless the same triplet is already listed. 'delete path' removes a file under userlib,
 * but moves .jar files into vendorlib instead. A syntax error, unknown command, malformed triplet
 * or out-of-root path throws after earlier lines have taken effect and leaves the migration file
 * in place, since it is deleted only after every line succeeds.
 */
namespace Zenranix.Modeler.Packages
{
    using System;
    using System.IO;
    using System.Linq;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// handles module migrations by executing instructions supplied in the module package
    /// </summary>
    [Service]
    internal class JavaDependencyMigrationHandler : IJavaDependencyMigrationHandler
    {
        private readonly IFileSystem fileSystem;

        public JavaDependencyMigrationHandler(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public void HandleMigration(string projectRoot, string migrationFilename, ModuleSettings moduleSettings)
        {
            var migrationFile = Path.Combine(Path.Combine(projectRoot, "userlib"), migrationFilename);
            // No migration file means there is nothing to do, so the method returns and deletes
            // nothing.
            if (!fileSystem.FileExists(migrationFile))
            {
                return;
            }

            var lines = fileSystem.ReadAllLines(migrationFile);
            foreach (var line in lines)
            {
                // Skip blank lines and lines starting with '#'
                if (line.StartsWith("#") || line.Trim().Length == 0)
                {
                    continue;
                }

                // Splitting on the first space only keeps spaces in the argument, e.g. 'delete my
                // lib.txt' gives 'delete' and 'my lib.txt'; a line with no space gives one part
                // and throws.
                var splittedLine = line.Split(new[] { ' ' }, 2);
                if (splittedLine.Length != 2)
                {
                    throw new Exception("Syntax error in module migration file " + migrationFile);
                }

                var command = splittedLine[0];
                var fileToHandle = splittedLine[1];

                // Commands are matched case-sensitively, so 'Delete' is an unknown command.
                switch (command)
                {
                    case "dependency":
                        HandleDependency(fileToHandle, moduleSettings, migrationFile);
                        break;
                    case "delete":
                        HandleDelete(fileToHandle, projectRoot, migrationFile);
                        break;
                    default:
                        throw new Exception("Unknown command in module migration file " + migrationFile);
                }
            }

            fileSystem.DeleteFile(migrationFile);
        }

        private static void HandleDependency(string dependencyStr, ModuleSettings moduleSettings,
            string migrationFilePath)
        {
            var dependency = JarDependencyFromTriplet(dependencyStr, moduleSettings, migrationFilePath);
            // Duplicates are matched on all three strings with ordinal equality; an existing entry
            // is left unchanged, whatever its IsIncluded value.
            var nonDuplicateDependency = !moduleSettings.JarDependencies.Any(d =>
                d.GroupId == dependency.GroupId &&
                d.ArtifactId == dependency.ArtifactId &&
                d.Version == dependency.Version);
            if (nonDuplicateDependency)
            {
                moduleSettings.JarDependencies.Add(dependency);
            }
        }

        private void HandleDelete(string fileToDelete, string projectRoot, string migrationFilePath)
        {
            var userlibRoot = Path.Combine(projectRoot, "userlib");
            var path = Path.Combine(userlibRoot, fileToDelete);
            // The containment check runs before the existence test, so a path outside userlib
            // throws even when no such file exists.
            CheckPathSafety(path, userlibRoot, migrationFilePath);

            if (!fileSystem.FileExists(path))
            {
                return;
            }

            // Only names ending in .jar (case-sensitive) are moved; any other existing file is
            // deleted outright.
            if (!fileToDelete.EndsWith(".jar"))
            {
                fileSystem.DeleteFile(path);
                return;
            }

            var vendorlibRoot = Path.Combine(projectRoot, "vendorlib");
            // The JAR keeps its relative path, e.g. 'a/b.jar' goes from userlib/a/b.jar to
            // vendorlib/a/b.jar, replacing any file already there.
            var destinationPath = Path.Combine(vendorlibRoot, fileToDelete);

            fileSystem.CreateDirectory(vendorlibRoot);
            CheckPathSafety(destinationPath, vendorlibRoot, migrationFilePath);
            fileSystem.MoveFile(path, destinationPath, overwrite: true);
        }

        private static void CheckPathSafety(string path, string root, string migrationFilePath)
        {
            if (!PathUtil.IsInRootPath(path, root))
            {
                throw new Exception($"Unsafe path used in module migration file {migrationFilePath}. " +
                                    $"The file to delete should be located inside the {root} directory.");
            }
        }

        private static JarDependency JarDependencyFromTriplet(string tripletStr, ModuleSettings moduleSettings,
            string migrationFilePath)
        {
            // Example: 'g:a:1.0' gives group 'g', artifact 'a' and version '1.0'; 'g:a' or
            // 'g:a:1:2' throws.
            var splitStr = tripletStr.Split(':');
            if (splitStr.Length != 3)
            {
                throw new Exception($"Malformed dependency {tripletStr} in module migration file {migrationFilePath}. " +
                                    $"A dependency should have the format <organization>:<artifact>:<version>.");
            }

            return new JarDependency(moduleSettings)
            {
                IsIncluded = true,
                GroupId = splitStr[0],
                ArtifactId = splitStr[1],
                Version = splitStr[2],
            };
        }
    }
}
