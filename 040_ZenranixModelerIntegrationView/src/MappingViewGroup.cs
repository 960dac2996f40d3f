/*
 * Immutable value that ties an object mapping element to an entity and to a rectangle for that
 * entity's drop zone. All three are set once in the constructor and only read through properties.
 */
using System.Drawing;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.View
{
	public class MappingViewGroup
	{
		private readonly IObjectMappingElement objectMappingElement;
		private readonly IEntity entity;
		private readonly Rectangle entityDropZone;

		public MappingViewGroup(IObjectMappingElement objectMappingElement, IEntity entity, Rectangle entityDropZone)
		{
			this.objectMappingElement = objectMappingElement;
			this.entity = entity;
			this.entityDropZone = entityDropZone;
		}

		public IObjectMappingElement ObjectMappingElement
		{
			get { return objectMappingElement; }
		}

		public IEntity Entity
		{
			get { return entity; }
		}

		public Rectangle EntityDropZone
		{
			get { return entityDropZone; }
		}
	}
}
