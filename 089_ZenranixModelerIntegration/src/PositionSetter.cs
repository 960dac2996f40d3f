/*
 * Places newly generated entities on the domain model diagram below any existing entities and sets
 * their association connection points. SetPositions finds the leftmost x and the lowest bottom
 * edge of the entities outside the generated set. It then walks from each root to the parents of
 * associations whose child is the current entity. Generated entities are stacked at a shared,
 * increasing y and indented one step per level. A visited set stops cycles and repeat placement;
 * entities outside the generated set keep their location but are still walked through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class PositionSetter
    {
        private const int ENTITY_WIDTH = 150;
        private const int CHILD_IDENT = 75;
        private const int Y_BETWEEN_ENTITIES = 75;
        private const int ASSOCIATION_X_INDENT = 20;

        private readonly IDomainModel domainModel;
        private readonly HashSet<IEntity> generatedEntities;
        private readonly IList<IEntity> roots;

        public PositionSetter(IDomainModel domainModel, HashSet<IEntity> generatedEntities, IList<IEntity> roots)
        {
            this.domainModel = domainModel;
            this.generatedEntities = generatedEntities;
            this.roots = roots;
        }

        public void SetPositions()
        {
            // An entity counts as existing when no generated entity has the same identifier.
            var existingEntities = domainModel.Entities.Where(e => generatedEntities.All(g => g.Identifier != e.Identifier)).ToList();
            int minX;
            int startY;
            if (!existingEntities.Any())
            {
                // With an empty diagram, placement starts at (20, 20).
                minX = ASSOCIATION_X_INDENT;
                startY = ASSOCIATION_X_INDENT;
            }
            else
            {
                minX = int.MaxValue;
                var bottomY = int.MinValue;
                foreach (var existingEntity in existingEntities)
                {
                    minX = Math.Min(minX, existingEntity.Location.X);
                    bottomY = Math.Max(bottomY, existingEntity.Location.Y + existingEntity.CalculateHeight());
                }

                // Example: existing entities at y 100 with height 80 and at y 300 with height 50
                // give a bottomY of 380. Placement then starts at y 455, at the smallest existing
                // x.
                startY = bottomY + Y_BETWEEN_ENTITIES;
            }

            SetPositions(minX, startY);
        }

        private void SetPositions(int x, int y)
        {
            var visitedEntities = new HashSet<IEntity>();
            foreach (var entity in roots)
            {
                // y is passed by ref, so it keeps growing across roots while x restarts for each
                // root.
                SetPosition(entity, visitedEntities, x, ref y);
            }
        }

        private void SetPosition(IEntity entity, HashSet<IEntity> visitedEntities, int x, ref int y)
        {
            // HashSet.Add returns false for an entity already seen, which ends the walk there.
            if (!visitedEntities.Add(entity)) { return; }

            if (this.generatedEntities.Contains(entity))
            {
                entity.Location = new Location(x, y);
                // Only placed entities advance y, by their height plus the 75-unit gap.
                y += entity.CalculateHeight();
                y += Y_BETWEEN_ENTITIES;
            }

            // Parents are drawn 75 units further right for each level of depth.
            x += CHILD_IDENT;

            var defaultParentConnection = new Location(ASSOCIATION_X_INDENT, 0);
            var defaultChildConnection = new Location(ASSOCIATION_X_INDENT, 100);
            var reverseParentConnection = new Location(80, 100);
            var reverseChildConnection = new Location(80, 0);

            foreach (var assoc in this.domainModel.Associations.Where(assoc => assoc.ChildEntity == entity).Cast<Association>())
            {
                var parent = assoc.Parent;
                // A parent already visited (it sits above in the walk) gets the reverse connection
                // points (80,100)/(80,0); otherwise the defaults (20,0)/(20,100) are used. The
                // recursive call on a visited parent returns at once.
                if (visitedEntities.Contains(parent))
                {
                    assoc.ParentConnection = reverseParentConnection;
                    assoc.ChildConnection = reverseChildConnection;
                }
                else
                {
                    assoc.ParentConnection = defaultParentConnection;
                    assoc.ChildConnection = defaultChildConnection;
                }
                SetPosition(parent, visitedEntities, x, ref y);
            }
        }
    }
}
