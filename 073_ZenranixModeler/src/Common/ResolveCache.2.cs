/*
 * Keeps a per-thread cache of identifier resolutions, plus optional precomputed lookups of entity
 * specializations and associations. While disabled, every resolve goes straight to ResolveUncached
 * and the domain-model lookups run their backup functions. Enable starts an empty resolve cache
 * and, given a project, fills the domain-model maps; Disable drops them all. TrackResolves records
 * which objects were resolved while a piece of code ran, and nested calls also pass their results
 * to the outer call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Common {
    public class ResolveCache {
        IDictionary<IIdentifier, IIdentifiable> cache;
        MultiDictionary<IEntity, IAssociation> associationCache;
        MultiDictionary<IEntity, IEntity> specializationCache;
        IList<IIdentifiable> trackedResolves;
        /// <summary>
        /// The field is thread-static, so each thread lazily gets its own instance. Enabling the
        /// cache on one thread has no effect on others.
        /// </summary>
        [ThreadStatic] static ResolveCache instance;

        private ResolveCache() { }
        public static ResolveCache Instance => instance ?? (instance = new ResolveCache());

        /// <summary>
        /// Reads the field without creating an instance.
        /// </summary>
        public static bool IsCacheEnabled => instance?.cache != null;

        /// <summary>
        /// Any earlier resolve cache is replaced by an empty one. Without a project, the
        /// domain-model maps are left as they were.
        /// </summary>
        public void Enable(IProject project = null) {
            cache = new Dictionary<IIdentifier, IIdentifiable>();
            if (project != null) {
                FillDomainModelCaches(project);
            }
        }

        public void Disable() {
            cache = null;
            associationCache = null;
            specializationCache = null;
        }

        public List<IEntity> GetSpecializationsIncludingSelf(IEntity entity, Func<List<IEntity>> backup)
            => specializationCache?[entity].ToList() ?? backup();

        public IEnumerable<IAssociation> GetAllAssociations(IEntity entity, Func<IEnumerable<IAssociation>> backup) =>
            associationCache != null ? associationCache[entity] : backup();

        public IReadOnlyCollection<IIdentifiable> TrackResolves(
            [InstantHandle] Action code
        ) {
            var currentTrackedResolves = new List<IIdentifiable>();
            var wasTrackedResolves = trackedResolves;
            trackedResolves = currentTrackedResolves;
            try {
                code();
            } finally {
                trackedResolves = wasTrackedResolves;
            }
            if (wasTrackedResolves != null) {
                wasTrackedResolves.AddRange(currentTrackedResolves);
            }
            return currentTrackedResolves;
        }

        public IResult<T> Resolve<T>(
            [NotNull] IIdentifier<T> targetId,
            IHasContext context
        ) where T : class, IIdentifiable {
            var result = DoResolve(targetId, context);
            if (result.Successful) {
                // Only successful resolves are recorded, including those served from the cache.
                trackedResolves?.Add(result.Value);
            }
            return result;
        }

        private IResult<T> DoResolve<T>(
            IIdentifier<T> targetId,
            IHasContext context
        ) where T : class, IIdentifiable {
            if (cache == null) {
                return targetId.ResolveUncached(context);
            }
            if (cache.TryGetValue(targetId, out var cachedResult)) {
                return Result.Success((T)cachedResult);
            }

            // Failed resolutions are not cached, so they are tried again on every call.
            var result = targetId.ResolveUncached(context);
            if (result.Successful) {
                cache.Add(targetId, result.Value);
            }

            return result;
        }

        /// <summary>
        /// Shares the cache with Resolve but does not record into TrackResolves.
        /// </summary>
        public Result<IIdentifiable> ResolveUntyped(
            [NotNull] IIdentifier targetId,
            IHasContext context
        ) {
            if (cache == null) {
                return targetId.ResolveUntypedUncached(context);
            }
            if (cache.TryGetValue(targetId, out var cachedResult)) {
                return Result.Success(cachedResult);
            }

            var result = targetId.ResolveUntypedUncached(context);
            if (result.Successful) {
                cache.Add(targetId, result.Value);
            }

            return result;
        }

        private void FillDomainModelCaches(IProject project) {
            using (Profiling.Start("Fill domain model caches")) {
                // PowerCollections multi-dictionaries are created with duplicate values
                // disallowed, so an entry added twice under one key is stored once.
                associationCache = new MultiDictionary<IEntity, IAssociation>(false);
                specializationCache = new MultiDictionary<IEntity, IEntity>(false);
                // Covers the domain models of system, app store and user modules.
                foreach (var domainModel in project.GetModules(ModuleCategory.SystemAndAppStoreAndUser).Select(m => m.DomainModel)) {
                    foreach (var entity in domainModel.Entities) {
                        // Each entity is stored under itself and under every generalization.
                        // Example: if B specializes A, A maps to {A, B} and B maps to {B}.
                        foreach (var ent in entity.GeneralizationsIncludingSelf()) {
                            specializationCache[ent].Add(entity);
                        }
                    }

                    foreach (var association in domainModel.Associations) {
                        // Each association is indexed under both ends, so GetAllAssociations finds
                        // it from either entity.
                        associationCache[association.Parent].Add(association);
                        associationCache[association.ChildEntity].Add(association);
                    }
                    foreach (var crossAssociation in domainModel.CrossAssociations) {
                        associationCache[crossAssociation.Parent].Add(crossAssociation);
                        var childEntity = crossAssociation.ChildEntity;
                        // A cross association without a child entity is indexed only under its
                        // parent.
                        if (childEntity != null) {
                            associationCache[childEntity].Add(crossAssociation);
                        }
                    }
                }
            }
        }
    }
}
