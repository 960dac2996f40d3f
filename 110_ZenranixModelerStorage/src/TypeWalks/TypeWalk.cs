/*
 * Decides which storage types must be descended into to find objects that pass a relevance test,
 * then walks object graphs along only those properties. Init must run before any TypeWalk is
 * built: it stores the type cache and records, for each type, edges to its storage base types and
 * from each object property's element type to the type holding it. The constructor runs
 * DataFlowAnalysis over those edges to mark every type from which a relevant type can be reached.
 * A memoized lookup turns each runtime type into its relevance flag and the properties worth
 * following, and CollectObjects uses it to yield matches depth first.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Caches;
using System.Linq;
using Wintellect.PowerCollections;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.TypeWalks
{
    public class TypeWalk {
        static ITypeCache typeCache;

        /// <summary>
        /// Static and shared by all walks. Each edge points from a type to the types through which
        /// it can be reached: its storage base types and the types that have an object property of
        /// it.
        /// </summary>
        static readonly MultiDictionary<Type, Type> typeToContainerTypes = new MultiDictionary<Type, Type>(false);

        class AnalysisDefinition : IDataFlowAnalysisDefinition<Type, Pointer<bool>> {
            readonly Func<Type, bool> isRelevant;

            public AnalysisDefinition(Func<Type, bool> isRelevant) {
                this.isRelevant = isRelevant;
            }

            public IEnumerable<Type> GetEntryPoints() {
                return typeCache.GetAllTypes().Select(ct => ct.Type);
            }

            public IEnumerable<Type> GetSuccessors(Type node) {
                return typeToContainerTypes[node];
            }

            Pointer<bool> IDataFlowAnalysisDefinition<Type, Pointer<bool>>.GetInitialState(Type node) {
                // Starts true only for relevant types; the captured local holds the pointer's
                // value.
                bool mustVisitType = isRelevant(node);
                return PointerUtil.New(() => mustVisitType, v => mustVisitType = v);
            }

            public bool UpdateState(Type node, Pointer<bool> nodeState, IEnumerable<Pointer<bool>> predecessorStates) {
                bool stateAtStart = nodeState.Get();
                // A state can only change from false to true, so every node changes at most once
                // and the analysis ends.
                if (predecessorStates.Any(p => p.Get())) {
                    nodeState.Set(true);
                }
                return !(stateAtStart == nodeState.Get());
            }
        }

        public static void Init(ITypeCache _typeCache) {
            typeCache = _typeCache;
            // Cleared so that calling Init again rebuilds the edges from the new cache.
            typeToContainerTypes.Clear();
            foreach (ICachedType cachedType in _typeCache.GetAllTypes()) {
                Type type = cachedType.Type;

                // For example, if B derives from storage type A and C has an object property of
                // element type A, the edges B→A and A→C are added. A relevant B then marks both A
                // and C for descent.
                foreach (Type baseT in TypeCache.GetAllBaseTypes(type).Where(TypeCache.IsStorageType)) {
                    typeToContainerTypes.Add(type, baseT);
                }

                foreach (ICachedProperty cProp in cachedType.GetProperties(StoragePropertyType.Objects, StorageMoment.Load, true)) {
                    typeToContainerTypes.Add(cProp.ElementType, type);
                }
            }
        }

        readonly Func<Type, TypeInfo> getTypeInfo;

        public TypeWalk(Func<Type, bool> isRelevant) {
            var allRelevantTypes = DataFlowAnalysis.Work(new AnalysisDefinition(isRelevant));
            var descendTypes = allRelevantTypes.Where(kv => kv.Value.Get()).Select(kv => kv.Key).ToSet();
            getTypeInfo = FuncUtil.Memoize<Type, TypeInfo>(requestedType => {
                ICachedType cachedType = typeCache.FindCachedType(requestedType);
                if(cachedType == null) {
                    // Thrown for a runtime type that the cache doesn't know.
                    throw new InvalidOperationException("Cannot find type info for type '" + requestedType.FullName + "'.");
                }
                TypeInfo typeInfo = new TypeInfo(isRelevant(cachedType.Type));
                // Keeps only object properties whose element type can lead to a relevant type, so
                // unrelated branches are never entered.
                IEnumerable<ICachedProperty> properties = cachedType.GetProperties(StoragePropertyType.Objects, StorageMoment.Load, true)
                    .Where(cachedProperty => descendTypes.Contains(cachedProperty.ElementType));
                typeInfo.DescendProperties.AddRange(properties);
                return typeInfo;
            });
        }

        public IEnumerable<IStorageObject> CollectObjects(IStorageObject root, Func<IStorageObject, bool> shouldVisitChildren = null, bool skipExcludedObjects = false) {
            // An excluded object is dropped together with its whole subtree.
            if (skipExcludedObjects) {
                var e = root as IExcludable;
                if (e != null && e.Excluded) {
                    yield break;
                }
            }

            var objectType = root.GetType();
            var typeInfo = getTypeInfo(objectType);
            // Objects that are not relevant are not yielded, but their children are still
            // searched. shouldVisitChildren is only consulted for relevant objects, and returning
            // false stops descent below that object.
            if (typeInfo.IsRelevant) {
                yield return root;
                if (shouldVisitChildren != null && !shouldVisitChildren(root)) {
                    yield break;
                }
            }

            // ToList evaluates all descendants before the first is yielded, so callbacks for the
            // whole subtree run at that point. Changes made while the caller consumes results
            // don't alter this walk.
            foreach (var o in GetImmediateChildren(typeInfo, root).SelectMany(c => CollectObjects(c, shouldVisitChildren, skipExcludedObjects)).ToList()) {
                yield return o;
            }
        }

        public IEnumerable<IStorageObject> GetImmediateChildren(IStorageObject root) {
            Type objectType = root.GetType();
            TypeInfo typeInfo = getTypeInfo(objectType);
            return GetImmediateChildren(typeInfo, root);
        }

        static IEnumerable<IStorageObject> GetImmediateChildren(TypeInfo typeInfo, IStorageObject root) {
            // Children come only from the filtered properties, in the order of DescendProperties.
            return typeInfo.DescendProperties.SelectMany(property => property.GetChildren(root));
        }

        class TypeInfo {
            readonly bool isRelevant;
            readonly IList<ICachedProperty> descendProperties = new List<ICachedProperty>();

            public TypeInfo(bool isRelevant) {
                this.isRelevant = isRelevant;
            }

            public IList<ICachedProperty> DescendProperties { get { return descendProperties; } }

            public bool IsRelevant { get { return isRelevant; } }
        }
    }
}
