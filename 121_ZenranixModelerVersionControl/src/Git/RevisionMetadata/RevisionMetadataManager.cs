/*
 * Builds, parses and serializes revision metadata for a project. Every GetMetadataForProject
 * overload ends in the four-argument one, which combines the project's solution version, the
 * modeler version with build number, the stored file format version and the changes from a status
 * cache; the main branch is always recorded as an empty branch name. FromJson reads only the text
 * up to the first blank line and uses a custom converter to produce the interface type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using static Zenranix.Modeler.VersionControl.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Status;
using Newtonsoft.Json;

namespace Zenranix.Modeler.VersionControl.Git.RevisionMetadata
{
    [Service]
    internal class RevisionMetadataManager : IRevisionMetadataManager
    {
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IMprRepository mprRepository;

        /// <summary>
        /// Handed to every deserialization so JSON can be materialized as IRevisionMetadata, which
        /// as an interface cannot be instantiated by the serializer on its own.
        /// </summary>
        private readonly JsonConverter[] jsonConverters;

        public RevisionMetadataManager(IModelerVersionProvider modelerVersionProvider, IMprRepository mprRepository)
        {
            this.modelerVersionProvider = modelerVersionProvider;
            this.mprRepository = mprRepository;
            jsonConverters = new JsonConverter[] { new RevisionMetadataJsonConverter() };
        }
        
        /// <summary>
        /// Both services are resolved from the service locator on every access rather than
        /// injected.
        /// </summary>
        private static ILocalCheckoutFactory LocalCheckoutFactory => ServiceLocator.ObsoleteResolve<ILocalCheckoutFactory>();
        private static IStatusCacheManager StatusCacheManager => ServiceLocator.ObsoleteResolve<IStatusCacheManager>();

        public IRevisionMetadata FromJson(string json)
        {
            // Null, empty or whitespace input returns the shared empty default without parsing.
            if (!string.IsNullOrWhiteSpace(json))
            {
                return JsonConvert.DeserializeObject<IRevisionMetadata>(GetTextBeforeEmptyLine(json), jsonConverters);
            }

            return RevisionMetadataDefaults.Empty;
        }

        public string ToJson(IRevisionMetadata metadata)
        {
            return JsonConvert.SerializeObject(metadata);
        }

        public IRevisionMetadata GetMetadataForProject(IProject project, IProgressInfo progress = null)
        {
            if (project == null)
            {
                return RevisionMetadataDefaults.Empty;
            }

            var operation = LocalCheckoutFactory.TryCreate(project.FilePath);
            // Failure to open a working copy is an exception, unlike a null project, which yields
            // the empty default.
            if (!operation.HasValue)
            {
                throw new InvalidOperationException("Cannot create working copy");
            }
            var (_, branch) = operation.Value;

            var branchName = branch.IsMainBranch ? string.Empty : branch.Name;
            return GetMetadataForProject(project, branchName, progress);
        }

        public IRevisionMetadata GetMetadataForProject(IProject project, string branchName, IProgressInfo progress = null)
        {
            // When the status cache has no value, null is passed on and the metadata gets no model
            // changes.
            return GetMetadataForProject(project, branchName, StatusCacheManager.Cache.HasValue ? StatusCacheManager.Cache.Value : null, progress);
        }

        public IRevisionMetadata GetMetadataForProject(IProject project, IGitBranch branch, IProgressInfo progress = null)
        {
            // Both a null branch and the main branch give an empty name; ?? binds tighter than ?:,
            // so a null branch reads as main.
            var branchName = branch?.IsMainBranch ?? true ? string.Empty : branch.Name;
            return GetMetadataForProject(project, branchName, progress);
        }

        public IRevisionMetadata GetMetadataForProject(IProject project, string branchName, RevStatusCache revStatusCache, IProgressInfo progress = null)
        {
            if (project == null)
            {
                return RevisionMetadataDefaults.Empty;
            }

            var solutionVersion = project.Settings?.DistributionSettings?.BasedOnVersion;
            var modelerVersion = modelerVersionProvider.GetVersionWithBuildNumber();
            var mprFormatVersion = GetMprFormatVersion(project);

            var metadata = new RevisionMetadata(modelerVersion, branchName, solutionVersion, mprFormatVersion);

            // AddRange enumerates the lazy projection immediately, so the refresh and mapping run
            // while this object is being built.
            metadata.ModelChanges.AddRange(GetChanges(revStatusCache, progress));
            return metadata;
        }

        private static IEnumerable<ModelChange> GetChanges(RevStatusCache statusCache, IProgressInfo progress)
        {
            if (statusCache == null)
            {
                return Array.Empty<ModelChange>();
            }
            // The cache is refreshed with the progress reporter before its items are read.
            statusCache.DoRefresh(progress);

            return statusCache.Items.Select(i => new ModelChange
            {
                Status = i.Status.ToString(),
                UnitID = i.UnitID,
                UnitType = Database.TypeCache.FindCachedType(i.UnitType).Attribute.QualifiedName,
                UnitName = i.UnitName,
                Module = i.ModuleName,
            });
        }

        private string GetMprFormatVersion(IProject project)
        {
            var mprMetadata = mprRepository.LoadMetaData(project?.FilePath);

            // No stored metadata for the project file gives an empty format version instead of an
            // error.
            if (mprMetadata == null)
            {
                return string.Empty;
            }

            return mprMetadata.FormatVersion.ToString();
        }

        private static string GetTextBeforeEmptyLine(string text)
        {
            // Single-line text is returned untouched. Otherwise carriage returns are trimmed and
            // lines are joined with no separator until the first blank one: lines {"a": then 1}
            // then an empty line then notes give {"a":1}.
            var lines = text.Split('\n');
            if (lines.Length == 1)
            {
                return text;
            }
            var value = new StringBuilder();

            var readLines = lines.Select(s => s.Trim('\r'));
            foreach (var readLine in readLines)
            {
                if (string.IsNullOrWhiteSpace(readLine))
                {
                    break;
                }
                value.Append(readLine);
            }
            return value.ToString();
        }
    }
}
