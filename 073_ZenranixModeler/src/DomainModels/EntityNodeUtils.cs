/*
 * Builds tree nodes for entities and associations. Children are added at once only along the
 * currently selected path and are loaded lazily everywhere else. A path counts as "on the way"
 * when its string form is a prefix of the selected path's string form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.DomainModels
{
    internal static class EntityNodeUtils
    {
        public static Node CreateAssociationNode(IAssociation association)
        {
            return new Node(association, association.Name, EtoIcons.Association, false, false, false, null, null, "", false);
        }

        /// <summary>
        /// Children load eagerly when the selection lies under pathSoFar, or when loadWhenPathEmpty
        /// is set and nothing is selected. Otherwise the node is made lazy. The given hasChildren
        /// function is used when an entity is present, falling back to HasChildren(entity); without
        /// an entity, no hasChildren function is passed at all.
        /// </summary>
        public static void AddChildNodesLazy(this Node node, [CanBeNull] IEntity entity, Paths.EntityPath pathSoFar, [CanBeNull] Paths.IPath selectedPath, Func<IList<INode>> getChildren, Func<bool>? hasChildren = null, bool loadWhenPathEmpty = false)
        {
            if ((loadWhenPathEmpty && selectedPath == null) ||
                IsPrefix(pathSoFar, selectedPath))
            {
                node.AddRange(getChildren());
                return;
            }

            if (entity != null)
            {
                node.MakeLazy(getChildren, hasChildren ?? (() => HasChildren(entity)));
                return;
            }

            node.MakeLazy(getChildren);
        }

        /// <summary>
        /// Returns a "Specializations" node only when nextEntity has specializations. It expands at
        /// once if the selection lies under any specialization step; otherwise it is lazy and
        /// always reports having children.
        /// </summary>
        public static Option<INode> AddSpecializationChildNodesLazy(IEntity entity, IEntity nextEntity, IAssociation association, Paths.EntityPath pathSoFar, Paths.IPath selectedPath, Func<IList<INode>> getChildren)
        {
            if (nextEntity.HasSpecializations())
            {
                var specializationNode = new Node(entity, "Specializations", EtoIcons.EntitiesDerived, false, false, false, null, null, "", false);
                if (MatchPrefixSpecialization(nextEntity, association, pathSoFar, selectedPath))
                {
                    specializationNode.AddRange(getChildren());
                }
                else
                {
                    specializationNode.MakeLazy(getChildren, () => true);
                }

                return specializationNode;
            }

            return Option.None;
        }

        /// <summary>
        /// Counts inherited attributes from the generalization, but not the generalization's
        /// associations.
        /// </summary>
        private static bool HasChildren(IEntity entity)
        {
            return entity.Attributes.Any() ||
                   entity.GetDirectlyParentedAssociations().Any() ||
                   (entity.HasGeneralization && entity.Generalization.Attributes.Any());
        }

        /// <summary>
        /// A path with no steps is a prefix of any non-null selection; a null selection or a null
        /// path never matches.
        /// </summary>
        private static bool IsPrefix(Paths.EntityPath pathSoFar, Paths.IPath selectedPath)
        {
            return
                selectedPath != null &&
                pathSoFar != null &&
                (
                    (!pathSoFar.HasSteps) ||
                    (selectedPath.ToString().StartsWith(pathSoFar.ToString())));
        }

        /// <summary>
        /// nextEntity itself is tried along with its specializations, each as an association step
        /// appended to pathSoFar.
        /// </summary>
        private static bool MatchPrefixSpecialization(IEntity nextEntity, IAssociation association, Paths.EntityPath pathSoFar, Paths.IPath selectedPath)
        {
            return nextEntity.SpecializationsIncludingSelf().Any(s =>
            {
                var step = new Paths.EntityPathStep(association.Identifier, s.Identifier);
                return IsPrefix(pathSoFar.AddStep(step), selectedPath);
            });
        }
    }
}
