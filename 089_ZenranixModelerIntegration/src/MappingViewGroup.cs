/*
 * A single node in the mapping view tree, holding the entity and schema views plus the rectangles
 * that MappingViewCalculator assigns during alignment. Height and Width are derived from those
 * rectangles, so they are meaningful only after alignment. The parameter group is a root group
 * that takes its entity from the document; an object group wraps one object mapping element and
 * takes the entity from it.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Rectangle = System.Drawing.Rectangle;

namespace Zenranix.Modeler.Integration
{
    public abstract class MappingViewGroup
    {
        protected MappingViewGroup(MappingViewGroup parent)
        {
            Parent = parent;
            Children = new List<MappingViewGroup>();
        }

        public MappingViewGroup Parent { get; }
        public IList<MappingViewGroup> Children { get; }

        public ObjectView EntityView { get; set; }
        public Rectangle EntityRect { get; set; }
        public int EntityHeight => EntityRect.Height;

        public ObjectView SchemaObjectView { get; set; }
        public Rectangle SchemaObjectRect { get; set; }
        public int SchemaObjectHeight => SchemaObjectRect.Height;

        /// <summary>
        /// The taller of the two boxes decides how far the next group is pushed down.
        /// </summary>
        public int Height => Math.Max(EntityHeight, SchemaObjectHeight);
        /// <summary>
        /// The right edge of the schema box, so it already includes the left margin, indentation
        /// and schema offset.
        /// </summary>
        public int Width => SchemaObjectRect.Right;

        public int Indentation { get; set; }
        public bool Visible { get; set; }
        public bool Collapsable { get; set; }
        public bool Collapsed { get; set; }
        public Rectangle CollapseIconRect { get; set;  }

        public abstract IEntity Entity { get; }
        public abstract bool HasParameter { get; }
        public abstract bool IsImportParameter { get; }
    }

    public class ParameterMappingViewGroup : MappingViewGroup
    {
        private readonly IMappingDocument mappingDocument;

        public ParameterMappingViewGroup(IMappingDocument mappingDocument)
            : base(null)
        {
            this.mappingDocument = mappingDocument;
        }

        public override IEntity Entity => mappingDocument.ParameterEntity;
        /// <summary>
        /// False unless the document is an ImportMapping.
        /// </summary>
        public override bool HasParameter => (mappingDocument as ImportMapping)?.HasParameter ?? false;
        public override bool IsImportParameter => true;
    }

    public class ObjectMappingViewGroup : MappingViewGroup
    {
        public ObjectMappingViewGroup(MappingViewGroup parent, IObjectMappingElement objectMappingElement) : base(parent)
        {
            ObjectMappingElement = objectMappingElement;
        }

        public IObjectMappingElement ObjectMappingElement { get; }

        /// <summary>
        /// Null when the element is null or has no entity; the group is then drawn as a drop box.
        /// </summary>
        public override IEntity Entity => ObjectMappingElement?.Entity;
        public override bool HasParameter => false;
        public override bool IsImportParameter => false;
    }
}
