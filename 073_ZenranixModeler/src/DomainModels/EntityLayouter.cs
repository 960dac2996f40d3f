/*
 * Places newly generated entities on the domain model diagram below everything already there.
 * Layout finds the starting corner from the existing entities. It then walks depth first from each
 * root, following every association in which the current entity is the child to that association's
 * parent. Each generated entity gets its own row, and x shifts right at each level. The service
 * instance holds no model; IEntityLayouter.Layout builds a fresh instance per call with the model,
 * the entities to place and the roots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [Service]
    public class EntityLayouter : IEntityLayouter
    {
        internal const int ENTITY_WIDTH = 150;

        private const int CHILD_IDENT = 75; // Maximum x-distance between entities in adjacent layers
        private const int Y_BETWEEN_ENTITIES = 75; // y-distance between entities in adjacent layers
        private const int ASSOCIATION_X_INDENT = 20; // x-distance between entity and point of attached associations
        private const int MinimalAttributes = 4;
        private const int TitleBarHeight = 10;

        private readonly IDomainModel domainModel;
        private readonly HashSet<IEntity> generatedEntities;
        private readonly IList<IEntity> roots;

        public EntityLayouter()
        {
        }

        internal EntityLayouter(IDomainModel domainModel, HashSet<IEntity> generatedEntities, IList<IEntity> roots)
        {
            this.domainModel = domainModel;
            this.generatedEntities = generatedEntities;
            this.roots = roots;
        }


        /// <summary>
        /// Lays out the domain model in such a way that all designated roots are on a separate 'layer' in the auto-layout. 
        /// Positions entities below all existing entities 
        /// </summary>
        public void Layout()
        {
            int minX, minY;

            // Existing entities are those whose identifier matches no generated entity.
            var layoutedExistingEntities = domainModel.Entities.Where(e => generatedEntities.All(g => g.Identifier != e.Identifier)).ToList();
            if (!layoutedExistingEntities.Any())
            {
                minX = ASSOCIATION_X_INDENT;
                minY = ASSOCIATION_X_INDENT;
            }
            else
            {
                minX = int.MaxValue;
                // minY collects the lowest bottom edge. For example, an entity at y 100 with 6
                // attributes and a font height of 13 ends at 100 + 88 = 188, so generated entities
                // start at 263.
                minY = int.MinValue;

                foreach (IEntity existingEntity in layoutedExistingEntities)
                {
                    minX = Math.Min(minX, existingEntity.Location.X);
                    minY = Math.Max(minY, existingEntity.Location.Y + CalculateEstimatedHeight(existingEntity));
                }

                minY += Y_BETWEEN_ENTITIES;

            }


            SetPositions(minX, minY);
        }


        private void SetPositions(int x, int y)
        {
            var visitedEntities = new HashSet<IEntity>();
            foreach (IEntity root in roots)
            {
                SetPosition(root, visitedEntities, x, ref y);
            }
        }

        private void SetPosition(IEntity entity, HashSet<IEntity> visitedEntities, int x, ref int y)
        {
            // The visited set stops cycles and places each entity at most once, even when it is
            // reachable from several roots.
            if (!visitedEntities.Add(entity)) return; // already visited?

            // Entities outside the generated set are still traversed but keep their location.
            if (generatedEntities.Contains(entity))
            {
                entity.Location = new Location(x, y);
                y = y + CalculateEstimatedHeight(entity);
                y = y + Y_BETWEEN_ENTITIES;
            }

            // x is a value parameter, so the indent only applies to this entity's parents. y is
            // passed by reference, so every placed entity pushes all later ones down.
            x = x + CHILD_IDENT;

            var parentTop = new Location(ASSOCIATION_X_INDENT, 100);
            var parentBottom = new Location(ASSOCIATION_X_INDENT, 0);
            var childTop = new Location(80, 100);
            var childBottom = new Location(80, 0);
            foreach (var assoc in domainModel.Associations.Where(assoc => assoc.ChildEntity == entity).Cast<Association>())
            {
                Entity parent = assoc.Parent;
                // A parent that was already visited gets the alternative connection points; this
                // includes the entity itself in a self-association.
                if (visitedEntities.Contains(parent)) // loop
                {
                    assoc.ParentConnection = childTop;
                    assoc.ChildConnection = childBottom;
                }
                else
                {
                    assoc.ParentConnection = parentBottom;
                    assoc.ChildConnection = parentTop;
                }

                SetPosition(parent, visitedEntities, x, ref y);
            }
        }

        void IEntityLayouter.Layout(IDomainModel domainModel, IEnumerable<IEntity> entitiesToLayout, IEnumerable<IEntity> roots) =>
            new EntityLayouter(domainModel, new HashSet<IEntity>(entitiesToLayout), roots.ToList()).Layout();

        int IEntityLayouter.CalculateEstimatedHeight(IEntity entity) => CalculateEstimatedHeight(entity);

        int IEntityLayouter.EntityWidth => ENTITY_WIDTH;

        internal static int CalculateEstimatedHeight(IEntity entity, int attributeCount = -1)
        {
            // -1 means count all attributes, including inherited ones.
            if (attributeCount == -1)
            {
                attributeCount = entity.GetAttributes(includeInherited: true).Count;
            }

            // Example: 2 attributes with a font height of 12 give 4 × 12 + 10 = 58.
            attributeCount = Math.Max(MinimalAttributes, attributeCount); // entities require at least 4 attributes

            int height = (int)StyleSheet.SmallUnscaledFont.GetHeight();

            var estimatedHeight = attributeCount * height + TitleBarHeight;
            return estimatedHeight;
        }
    }
}
