/*
 * Acts as the central registry for version control. It finds a project's versioning info through a
 * chain of providers, indexes every operation by operation type and system, and lists the
 * available systems. Callers get the versioning info first and then ask for an operation for its
 * system, while the overloads that take a path do both steps in one call. The Get methods throw
 * when nothing matches, whereas the Try and IsOperationSupported methods return None or false. The
 * constructor also registers a Trace-to-Fatal logger config for this namespace that writes to
 * git.log.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class VersionControlManager : IVersionControlManager
    {
        private readonly IEnumerable<IProjectVersioningInfoProvider> projectVersioningInfoProviders;
        private readonly IEnumerable<Api.IVersionControlSystem> versionControlSystems;
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Each key pairs a Type with a system, and lookups use typeof(TOperation). An operation is
        /// found only when its Signature names exactly the requested type together with the same
        /// system.
        /// </summary>
        private readonly IDictionary<(Type OperationType, Api.IVersionControlSystem Vcs), IVersionControlOperation> operations;

        public VersionControlManager(IEnumerable<IProjectVersioningInfoProvider> projectVersioningInfoProviders
                                   , IEnumerable<Api.IVersionControlSystem> versionControlSystems
                                   , IEnumerable<IVersionControlOperation> operations
                                   , IFileSystem fileSystem
                                   , Modeler.Utility.Logging.ILoggerConfigManager loggerConfigManager)
        {
            this.projectVersioningInfoProviders = projectVersioningInfoProviders;
            this.versionControlSystems = versionControlSystems;
            this.fileSystem = fileSystem;

            // ToDictionary throws ArgumentException when two operations share a Signature, so
            // construction fails on duplicates.
            this.operations = operations.ToDictionary(o => o.Signature);

            loggerConfigManager.AddLoggerConfig(LogLevel.Trace, LogLevel.Fatal, "git", GetType().Namespace + ".*", "git.log.txt");
        }

        public Modeler.VersionControl.Api.ProjectVersioningInfo GetProjectVersioningInfo(string projectFilePath)
        {
            // Providers are asked in order, and the first successful answer is returned without
            // consulting later ones.
            foreach (var provider in this.projectVersioningInfoProviders)
            {
                var result = provider.TryGetInfo(projectFilePath);
                if (result.Successful)
                {
                    return result.Value;
                }
            }

            // When no provider answers, the info has no system. isObsoleteSvnApp is true only when
            // a .svn folder sits beside the project file, so dir/app checks dir/.svn, and a root
            // path with a null parent gives false.
            var projectDirectoryPath = Path.GetDirectoryName(projectFilePath);

            var svnPresent = projectDirectoryPath != null && this.fileSystem.DirectoryExists(Path.Combine(projectDirectoryPath, ".svn"));
            return new Modeler.VersionControl.Api.ProjectVersioningInfo(versionControlSystem: null, needsUpgrade: false, isObsoleteSvnApp: svnPresent);
        }

        public TOperation GetOperation<TOperation>(Modeler.VersionControl.Api.IVersionControlSystem vcs) where TOperation : IVersionControlOperation
        {
            var result = this.TryGetOperation<TOperation>(vcs);

            if (!result.HasValue)
            {
                throw new NotSupportedException($"{typeof(TOperation).Name} is not supported for {vcs}.");
            }

            return result.Value;
        }

        public TOperation GetOperation<TOperation>(string projectDirectory) where TOperation : IVersionControlOperation
        {
            // The argument goes straight to GetProjectVersioningInfo, which treats it as a project
            // file path and looks for .svn in its parent folder.
            var versioningInfo = this.GetProjectVersioningInfo(projectDirectory);

            if (versioningInfo.VersionControlSystem is null)
            {
                // An unversioned project throws InvalidOperationException here, before any lookup
                // is tried with a null system.
                throw new InvalidOperationException("The directory " + projectDirectory + " is not versioned.");
            }

            return this.GetOperation<TOperation>(versioningInfo.VersionControlSystem);
        }



        public Option<TOperation> TryGetOperation<TOperation>(Modeler.VersionControl.Api.IVersionControlSystem vcs)
            where TOperation : IVersionControlOperation
        {
            if (this.operations.TryGetValue((typeof(TOperation), vcs), out var operation))
            {
                return Option.Some((TOperation)operation);
            }

            return Option.None;
        }

        public Option<TOperation> TryGetOperation<TOperation>(string projectDirectory)
            where TOperation : IVersionControlOperation
        {
            var versioningInfo = this.GetProjectVersioningInfo(projectDirectory);

            if (versioningInfo.VersionControlSystem is null)
            {
                return Option.None;
            }

            return this.TryGetOperation<TOperation>(versioningInfo.VersionControlSystem);
        }

        public bool IsOperationSupported<TOperation>(Modeler.VersionControl.Api.IVersionControlSystem vcs)
            where TOperation : IVersionControlOperation
        {
            return this.TryGetOperation<TOperation>(vcs).HasValue;
        }

        public bool IsOperationSupported<TOperation>(string projectDirectory) where TOperation : IVersionControlOperation
        {
            return this.TryGetOperation<TOperation>(projectDirectory).HasValue;
        }

        public Option<Modeler.VersionControl.Api.IVersionControlSystem> GetVersionControlSystem(RepositoryType repositoryType)
        {
            // The first system in the injected order that is both enabled and supports the
            // repository type wins.
            var versionControl = this.versionControlSystems.FirstOrDefault(s => s.IsEnabled && s.Supports(repositoryType));

            if (versionControl is not null)
            {
                return Option.Some(versionControl);
            }

            return Option.None;
        }

        public IReadOnlyList<Api.IVersionControlSystem> GetSupportedPrivateVersionControlSystems(out Api.IVersionControlSystem defaultPrivateVersionControlSystem)
        {
            var privateVersionControlSystems = this.versionControlSystems.Where(s => s.IsPrivateEnabled).ToList();

            // If exactly one system is private-enabled, it becomes the default even when it is not
            // marked IsDefault. Otherwise the first one marked IsDefault is chosen, or null when
            // none is marked. For example, A and B both private-enabled with only B marked gives
            // B.
            defaultPrivateVersionControlSystem = privateVersionControlSystems.Count == 1
                                                     ? privateVersionControlSystems[0]
                                                     : privateVersionControlSystems.FirstOrDefault(ss => ss.IsDefault);

            return privateVersionControlSystems;
        }

        public bool IsPrivateVersionControlEnabled()
        {
            return this.versionControlSystems.Any(system => system.IsPrivateEnabled);
        }

        public void UpdateTemporaryRemoteConfiguration(Api.IVersionControlSystem versionControlSystem, string projectDirectoryPath)
        {
            // A blank or whitespace path, or a null system, makes this call do nothing.
            if (string.IsNullOrWhiteSpace(projectDirectoryPath))
            {
                return;
            }
            if (versionControlSystem is not null)
            {
                versionControlSystem.UpdateTemporaryRemoteConfiguration(projectDirectoryPath);
            }
        }

        public void FetchAndUpdateTemporaryRemoteCredentialsForSprintrProject(Api.IVersionControlSystem versionControlSystem, string sprintrProjectId)
        {
            // A null system is skipped, and otherwise the project id is passed on unchanged.
            if (versionControlSystem is not null)
            {
                versionControlSystem.FetchAndUpdateTemporaryRemoteCredentials(sprintrProjectId);
            }
        }
    }
}
