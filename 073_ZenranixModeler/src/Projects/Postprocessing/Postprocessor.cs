/*
 * Runs Postprocess on every IPostprocess storage object under a root, while protected modules are
 * unlocked and a resolve cache is active. Instance project methods go through a parallel
 * changed-documents processor, passing either the IDs of the given documents or an unknown-changes
 * marker. The static project method skips that processor and walks the project and each protected
 * module directly. Element-tree methods reject projects, which must use the project entry points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Postprocessing
{
    [Service]
    public class Postprocessor : IPostprocessor
    {
        /// <summary>
        /// Kept for the instance's lifetime so that OnProjectClosed can call CleanUp on it.
        /// </summary>
        readonly ChangedDocumentsProcessor<bool> processor;

        readonly ProtectedModules.IProtectedModulesUnlocker protectedModulesUnlocker;

        public Postprocessor(ProtectedModules.IProtectedModulesUnlocker protectedModulesUnlocker)
        {
            this.protectedModulesUnlocker = protectedModulesUnlocker;
            // Documents are processed in parallel.
            this.processor = new ChangedDocumentsProcessor<bool>(parallel: true);
        }

        /// <summary>
        /// Postprocesses the given documents of the project
        /// </summary>
        public void PostprocessProjectOptimized(IProject project, IEnumerable<IDocument> documents)
        {
            // Only the given documents' IDs are listed; the second argument is left empty.
            var changes = ProjectChanges.From(documents.Select(d => d.ID), new Guid[] { });
            PostprocessWithChanges(project, changes);
        }

        /// <summary>
        /// Postprocesses the entire project
        /// </summary>
        public void PostprocessProject(IProject project)
        {
            // Unknown is handed over instead of an ID list when no document set is given.
            PostprocessWithChanges(project, ProjectChanges.Unknown);
        }

        public void OnProjectClosed()
        {
            this.processor.CleanUp();
        }

        void PostprocessWithChanges(IProject project, ProjectChanges changes)
        {
            protectedModulesUnlocker.Do(unlockImplementation: true, delegate
            {
                // PostprocessDocument is the per-document callback, and the whole run sits inside
                // both the unlock scope and the WithCache scope.
                ResolveCache.Instance.WithCache(null, () => this.processor.ProcessChangedDocuments(project, changes, PostprocessDocument));
            });
        }

        public static void PostprocessProjectStatic(IProject project)
        {
            new ProtectedModules.ProtectedModulesUnlocker().Do(unlockImplementation: true, delegate
            {
                ResolveCache.Instance.WithCache(null, delegate
                {
                    // The project tree is walked first, then every protected module under both
                    // app-store filter values is walked on its own.
                    ApplyPostprocessRecursively(project);
                    foreach (var module in project.GetModules(ModuleTypeFilter.Protected, AppStoreModuleFilter.Both))
                        ApplyPostprocessRecursively(module);
                });
            });
        }

        /// <summary> 
        /// Cleans storagelements which are not an IProject, like IModule or IDocument 
        /// </summary>
        public void PostprocessElementTree(IStorageObject root)
        {
            if (root is IProject)
                throw new InvalidOperationException("Use PostprocessProject instead");
            ApplyPostprocessRecursively(root);
        }

        public static void PostprocessElementTreeStatic(IStorageObject root)
        {
            if (root is IProject)
                throw new InvalidOperationException("Use PostprocessProjectStatic instead");
            ApplyPostprocessRecursively(root);
        }


        /// <summary>
        /// Returns the identifiers of the objects resolved while postprocessing, as collected by
        /// TrackResolves, paired with true.
        /// </summary>
        private static (IEnumerable<IIdentifier>, bool) PostprocessDocument(IDocument document)
        {
            void ApplyPostprocess()
            {
                ApplyPostprocessRecursively(document);
            }

            return (ResolveCache.Instance.TrackResolves(ApplyPostprocess)
                .Select(identifiable => identifiable.Identifier), true);
        }

        private static void ApplyPostprocessRecursively(IStorageObject root)
        {
            root.ForEachStorageObjectDo<IPostprocess>(obj =>
            {
                obj.Postprocess();
                return true;
            });
        }
    }
}
