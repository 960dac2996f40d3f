/*
 * Lays out domain model entities as an indented tree placed below the entities that already exist.
 * SetPositions finds the leftmost x and lowest bottom edge of entities outside the generated set.
 * It then walks each root depth-first, placing an entity and recursing into the Parent of every
 * association whose Child is that entity. One visited set, shared across all roots, keeps each
 * entity placed once and decides how each association's connection points are routed, while y
 * advances through the whole walk by reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.ImportMappings.MappingElements
{
    class PositionSetter
    {
        /// <summary>
        /// Horizontal offset added for each tree level.
        /// </summary>
        private const int CHILD_IDENT = 75;
        private const int Y_BETWEEN_ENTITIES = 75;
        private const int ASSOCIATION_X_INDENT = 20;

        private readonly DomainModel model;

        private readonly HashSet<Entity> generatedEntities;

        private readonly IList<Entity> roots;

        public PositionSetter(DomainModel model, HashSet<Entity> generatedEntities, IList<Entity> roots)
        {
            this.model = model;
            this.generatedEntities = generatedEntities;
            this.roots = roots;
        }

        public void SetPositions()
        {
            int x, y;

            // Entities outside the generated set are the existing ones; new entities are stacked
            // below them.
            var overLappingEntities = model.Entities.Where(e => !generatedEntities.Contains(e));

            if (!overLappingEntities.Any())
            {
                // With no existing entities, the layout starts at (20, 20).
                x = y = ASSOCIATION_X_INDENT;
            }
            else
            {
                x = int.MaxValue;
                y = int.MinValue;
                foreach (var entity in overLappingEntities)
                {
                    x = Math.Min(x, entity.Location.X);
                    // For example, an existing entity at (40, 100) with height 60 gives x = 40 and
                    // y = 160, then y = 235 after the gap.
                    y = Math.Max(y, entity.Location.Y + entity.CalculateHeight());
                }
                y += Y_BETWEEN_ENTITIES;
            }

            SetPositions(x, y);
        }

        private void SetPositions(int x, int y)
        {
            var visitedEntities = new HashSet<Entity>();
            foreach (var root in roots)
            {
                // Because y is passed by ref, each root's subtree starts below everything placed
                // before it.
                SetPosition(root, visitedEntities, x, ref y);
            }
        }

        private void SetPosition(Entity entity, HashSet<Entity> visitedEntities, int x, ref int y)
        {
            // Add returns false for an entity that is already placed, which also ends recursion
            // around cycles.
            if (!visitedEntities.Add(entity))
            {
                return;
            }
            entity.Location = new Point(x, y);

            y += entity.CalculateHeight();
            y += Y_BETWEEN_ENTITIES;

            // x is a local copy, so the indent applies only to this entity's descendants, and its
            // siblings keep their own column.
            x += CHILD_IDENT;

            var parentConnection = new Point(ASSOCIATION_X_INDENT, 100);
            var childConnection = new Point(ASSOCIATION_X_INDENT, 0);

            var topConnectionTarget = new Point(80, 100);
            var topConnectionSource = new Point(80, 0);

            foreach (var assoc in model.Associations.Where(assoc => assoc.Child == entity))
            {
                var childEntity = assoc.Parent;

                // if the parent was already done, point the association to the top of the child
                if (visitedEntities.Contains(childEntity))
                {
                    assoc.ParentConnection = topConnectionTarget;
                    assoc.ChildConnection = topConnectionSource;
                }
                else
                {
                    // Otherwise the association uses the connection points at x = 20, the indented
                    // ones.
                    assoc.ParentConnection = childConnection;
                    assoc.ChildConnection = parentConnection;
                }

                // If the parent was already visited, this call returns at once and only the
                // connection points changed.
                SetPosition(childEntity, visitedEntities, x, ref y);
            }
        }
    }
}
