using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// This cache is designed to speed up the operation of identifier resolution. Resolving an identifier is very
    /// often done during a project analysis, which resolves hundred thousands of identifiers. This is slow,
    /// as it checks many modules for each identifier (depending on their types of course).
    /// 
    /// This cache can be activated on a per thread basis. When it is, it will remember all identifier resolving result,
    /// and re-use these results when they are needed again.
    /// 
    /// Note: by default, this file implements NO caching. Caching is only done when the caches are enabled
    /// by using WithCache(). This translates into all caches being null by default.
    /// </summary>
    public class ResolveCache
    {
        /// <summary>
        /// All caches are null outside WithCache, and null means caching is off.
        /// </summary>
        private IDictionary<IIdentifier, IIdentifiable> cache;
        private MultiDictionary<IEntity, IAssociation> associationCache;
        private MultiDictionary<IEntity, IEntity> specializationCache;

        private HashSet<IIdentifiable> trackedResolves;

        /// <summary>
        /// ThreadStatic gives each thread its own instance. Caches enabled on one thread are never
        /// seen on another.
        /// </summary>
        [ThreadStatic]
        private static ResolveCache instance;

        private ResolveCache() { }

        public static ResolveCache Instance
        {
            get { return instance ?? (instance = new ResolveCache()); }
        }

        /// <summary>
        /// Reads the field directly, so checking does not create an instance.
        /// </summary>
        public static bool IsCacheEnabled => instance?.cache != null;

        public void WithCache([CanBeNull] IProject project, Action action) => WithCache(project, () => {
            action();
            // The value is discarded. It only lets this overload reuse the generic one.
            return 42;
        });

        /// <summary>
        /// All resolve actions performed during the action should use this cache. This way, if there
        /// are multiple resolves of the same identifier, only the first needs to actually perform a resolve.
        /// 
        /// Warning: only do cached resolves after the resolved model has reached stable state.
        /// </summary>
        public T WithCache<T>([CanBeNull] IProject project, Func<T> action)
        {
            // Only the outermost call owns the caches. Nested calls reuse them and leave the
            // cleanup to the outer call.
            bool createCache = cache == null;

            try
            {
                if (cache == null)
                {
                    cache = new Dictionary<IIdentifier, IIdentifiable>();
                }

                // Domain caches are filled at most once per outermost scope. A nested call with a
                // different project reuses whatever the first fill produced.
                if (project != null && associationCache == null)
                {
                    FillDomainModelCaches(project);
                }

                return action();
            }
            finally
            {
                // The finally block clears the caches even when the action throws, so results
                // never carry over into later uncached work on this thread.
                if (createCache)
                {
                    cache = null;
                    associationCache = null;
                    specializationCache = null;
                }
            }
        }

        public List<IEntity> GetSpecializationsIncludingSelf(IEntity entity, Func<List<IEntity>> backup)
        {
            // When the cache is filled, ToList never yields null, so backup is not called, even
            // for an entity missing from the cache.
            return specializationCache?[entity].ToList() ?? backup();
        }

        public IEnumerable<IAssociation> GetAllAssociations(IEntity entity, Func<IEnumerable<IAssociation>> backup)
        {
            return associationCache != null ? associationCache[entity] : backup();
        }

        /// <summary>
        /// Use this method to track a set of resolve actions. The items are returned in the result,
        /// and added to any running trackings (which allows trackings to nest). The element can
        /// also be tracked by subsequent `TrackResolves()` calls (if the element was actually resolved).
        ///
        /// Tracking only works in combination with WithCache(), otherwise nothing is tracked.
        /// </summary>
        public ISet<IIdentifiable> TrackResolves([InstantHandle] Action code)
        {
            var tracker = new HashSet<IIdentifiable>();
            var oldTracker = trackedResolves;

            // The fresh tracker is swapped in and restored in finally, so a throw never leaves an
            // inner tracker active.
            trackedResolves = tracker;

            try
            {
                code();
            }
            finally
            {
                trackedResolves = oldTracker;
            }

            // This is reached only if code did not throw, so an outer tracking receives the inner
            // results only after a successful run.
            if (oldTracker != null)
            {
                oldTracker.AddRange(tracker);
            }

            return tracker;
        }

        public IResult<T> Resolve<T>([NotNull] IIdentifier<T> targetId, IHasContext context) where T : class, IIdentifiable
        {
            var result = DoResolve(targetId, context);

            if (result.Successful && trackedResolves != null)
            {
                // Don't forget the full path

                foreach (var identifier in targetId.GetAllIdentifiers())
                {
                    // Every identifier on the path is resolved again and added, not just the
                    // target.
                    trackedResolves.Add(ResolveUntyped(identifier, context).Value);
                }
            }

            return result;
        }

        private IResult<T> DoResolve<T>(IIdentifier<T> targetId, IHasContext context) where T : class, IIdentifiable
        {
            if (cache == null)
            {
                return targetId.ResolveUncached(context);
            }

            // The key is the identifier alone, so a later resolve under a different context gets
            // the first cached result.
            if (cache.TryGetValue(targetId, out var resolved))
            {
                return Result.Success((T)resolved);
            }

            var result = targetId.ResolveUncached(context);

            // Failures are not cached, so they are retried on every call.
            if (result.Successful)
            {
                cache.Add(targetId, result.Value);
            }

            return result;
        }

        public Result<IIdentifiable> ResolveUntyped([NotNull] IIdentifier targetId, IHasContext context)
        {
            if (cache == null)
            {
                return targetId.ResolveUntypedUncached(context);
            }

            if (cache.TryGetValue(targetId, out var resolved))
            {
                return Result.Success(resolved);
            }

            var result = targetId.ResolveUntypedUncached(context);

            if (result.Successful)
            {
                cache.Add(targetId, result.Value);
            }

            return result;
        }

        private void FillDomainModelCaches(IProject project)
        {
            using (PerformanceLogger.Measure(PerformanceMeasureTags.RESOLVE_CACHE_ACTIVATION))
            {
                // false disallows duplicate values per key. An association whose parent and child
                // are the same entity is stored once under it.
                associationCache = new MultiDictionary<IEntity, IAssociation>(false);
                specializationCache = new MultiDictionary<IEntity, IEntity>(false);
                // Going through the domain models of AppStore modules is fine here because
                // we use them solely for validation of the open project; the returned IDs can never
                // escape into real code, i.e. never get updated
                var domainModels = project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both).Select(m => m.DomainModel);

                foreach (var domainModel in domainModels)
                {
                    foreach (var entity in domainModel.Entities)
                    {
                        // Each entity is added under itself and under every generalization. For B
                        // extending A, specializationCache[A] holds A and B, and
                        // specializationCache[B] holds only B.
                        foreach (var generalized in entity.GeneralizationsIncludingSelf())
                        {
                            specializationCache[generalized].Add(entity);
                        }
                    }

                    foreach (var association in domainModel.Associations)
                    {
                        associationCache[association.Parent].Add(association);
                        associationCache[association.ChildEntity].Add(association);
                    }

                    foreach (var association in domainModel.CrossAssociations)
                    {
                        associationCache[association.Parent].Add(association);
                        var childEntity = association.ChildEntity;
                        // A cross association without a child entity is indexed under its parent
                        // only.
                        if (childEntity != null)
                        {
                            associationCache[childEntity].Add(association);
                        }
                    }
                }
            }
        }
    }
}
