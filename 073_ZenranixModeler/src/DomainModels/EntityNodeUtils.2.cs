using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.DomainModels
{
    internal static class EntityNodeUtils
    {
        /// <summary>
        /// Per-thread nesting depth of DoWithResolveCache, so nested calls enable the cache only
        /// once.
        /// </summary>
        [ThreadStatic]
        private static int isCacheEnabledCount = 0;

        public static Node CreateAssociationNode(IAssociation association)
        {
            return new Node(association, association.Name, Icons.Association, false, false, null, false, EtoIcons.Association);
        }

        /// <summary>
        /// Method to show child nodes lazy.
        /// Child nodes might not be lazy when no entity is given or when the path is prefix of selectedPath.
        /// </summary>
        /// <param name="node">Node where we will add childnodes.</param>
        /// <param name="entity">Entity to rebuild lazy childnodes</param>
        /// <param name="pathSoFar">Path so far to match for prefix.</param>
        /// <param name="selectedPath">Path to match for paths, returns true if prefix of selected path.</param>
        /// <param name="getChildren">Getter method to get child nodes.</param>
        /// <param name="loadWhenPathEmpty">If the SelectedPath is null, use this function to determine wether to load the tree eagerly or not.</param>
        public static void AddChildNodesLazy(this Node node, IEntity entity, EntityPath pathSoFar, IPath selectedPath, Func<System.Collections.Generic.IList<INode>> getChildren, bool loadWhenPathEmpty = false)
        {
            // Children load now when the selected path runs through this node, or when there is no
            // selection and eager loading is asked for. Otherwise they load on expand.
            if (loadWhenPathEmpty && selectedPath == null || IsPrefix(pathSoFar, selectedPath))
            {
                node.AddRange(getChildren.Invoke());
                return;
            }

            if (entity != null)
            {
                // With an entity known, the expander shows only when there really are children.
                node.MakeLazy(getChildren, () => HasChildren(entity));
            }
            else
            {
                node.MakeLazy(getChildren);
            }
        }

        public static Option<INode> AddSpecializationChildNodesLazy(IEntity entity, IEntity nextEntity, IAssociation association, EntityPath pathSoFar, IPath selectedPath, Func<System.Collections.Generic.IList<INode>> getChildren)
        {
            if (nextEntity.HasSpecializations())
            {
                var node = new Node(entity, "Specializations", Icons.EntitiesDerived, false, false, null, false, EtoIcons.EntitiesDerived);
                if (MatchPrefixSpecialization(nextEntity, association, pathSoFar, selectedPath))
                {
                    node.AddRange(getChildren.Invoke());
                }
                else
                {
                    // Shown as expandable without checking, because this node exists only when
                    // specializations do.
                    node.MakeLazy(getChildren, () => true);
                }

                return node;
            }

            return Option.None;
        }

        private static bool HasChildren(IEntity entity)
        {
            return entity.Attributes.Any() || entity.GetDirectlyParentedAssociations().Any() || (entity.HasGeneralization && entity.Generalization.Attributes.Any());
        }

        private static bool IsPrefix(EntityPath pathSoFar, IPath selectedPath)
        {
            // A path with no steps is a prefix of any selection. This is a plain string prefix
            // test, so a path whose name only starts the same also matches.
            return selectedPath != null && pathSoFar != null && (!pathSoFar.HasSteps || selectedPath.ToString().StartsWith(pathSoFar.ToString()));
        }

        private static bool MatchPrefixSpecialization(IEntity nextEntity, IAssociation association, EntityPath pathSoFar, IPath selectedPath)
        {
            // Matches when the selection goes through the association to the entity itself or to
            // any of its specializations.
            return nextEntity.SpecializationsIncludingSelf().Any(s => 
            {
                var childAssociationStep = new EntityPathStep(association.Identifier, s.Identifier);
                return IsPrefix(pathSoFar.AddStep(childAssociationStep), selectedPath);
            });
        }

        /// <summary>
        /// The resolve cache is on only for the outermost call on each thread and is turned off
        /// again even when action throws. A lazy sequence that is enumerated after return runs
        /// without the cache.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<INode> DoWithResolveCache(Func<System.Collections.Generic.IEnumerable<INode>> action)
        {
            try
            {
                if (isCacheEnabledCount++ == 0)
                {
                    ResolveCache.Instance.Enable(null);
                }

                return action();
            }
            finally
            {
                isCacheEnabledCount--;
                if (isCacheEnabledCount == 0)
                {
                    ResolveCache.Instance.Disable();
                }
            }
        }
    }
}
