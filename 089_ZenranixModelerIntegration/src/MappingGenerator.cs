/*
 * Template for mapping generators. Init stores the message definition id, builds a tree of mapping
 * elements that mirrors the definition's elements through the subclasses' factory methods, copies
 * entity and association selections from an exposed entity when there is one, and adds the root to
 * the mapping. Subclasses call Init from Generate and may adjust the root afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
	public abstract class MappingGenerator<T> where T : IMappingDocument
	{
		public abstract T Generate(IFolder folder, String suggestedName, MessageDefinition messageDefinition);

		protected abstract ValueMappingElement CreateValueMappingElement(IMappingElementContainer container, IElement element);

		protected abstract ObjectMappingElement CreateObjectMappingElement(IMappingElementContainer container, IElement element);

		protected virtual void Init(T mapping, MessageDefinition messageDefinition)
		{
			mapping.MessageDefinitionId = messageDefinition.Identifier;

			var objectMappingElement = CreateMappingElement(mapping, messageDefinition.RootElement);
			if (messageDefinition is EntityMessageDefinition entityMessageDefinition)
			{
				SetExposedEntity(objectMappingElement, entityMessageDefinition.ExposedEntity);
			}

			mapping.AddChild(objectMappingElement);
		}

		private IObjectMappingElement CreateMappingElement(IMappingElementContainer rootContainer, IElement rootElement)
		{
			// Paths already visited are skipped, and so is any element whose path has more than 10
			// steps (an 11-step path returns null). This keeps recursive definitions from
			// expanding forever.
			var pathsVisited = new HashSet<IElementPath>();

			IMappingElement Create(IMappingElementContainer container, IElement element)
			{
				if (element.Path.Steps.Count > 10 || pathsVisited.Contains(element.Path))
				{
					return null;
				}
				pathsVisited.Add(element.Path);

				if (element.IsValueType)
				{
					return CreateValueMappingElement(container, element);
				}

				var mappingElement = CreateObjectMappingElement(container, element);
				// Children are still visited when the subclass returned null for this element.
				// Their paths are marked as visited, but their results are discarded.
				foreach (var child in element.CachedChildren)
				{
					var childMappingElement = Create(mappingElement, child);
					if (mappingElement != null && childMappingElement != null)
					{
						mappingElement.AddChild(childMappingElement);
					}
				}

				return mappingElement;
			}

			// The root is null when the subclass declines the root element.
			return (IObjectMappingElement)Create(rootContainer, rootElement);
		}

		/// <summary>
		/// Recurses down matching object children to exposed associations by exposed name, ignoring
		/// case, copying each association id. It stops wherever the exposed item has no entity.
		/// </summary>
		private static void SetExposedEntity(IObjectMappingElement objectMappingElement, ExposedEntityBase exposedEntityBase)
		{
			if (exposedEntityBase.Entity == null)
			{
				return;
			}

			objectMappingElement.EntityId = exposedEntityBase.EntityId;
			objectMappingElement.AutoFillAttributes(exposedEntityBase);

			foreach (var objectChild in objectMappingElement.ObjectChildren)
			{
				var exposedAssociation = exposedEntityBase.CachedChildren.OfType<ExposedAssociation>().FirstOrDefault(c => String.Equals(c.ExposedName, objectChild.ExposedName, StringComparison.OrdinalIgnoreCase));
				if (exposedAssociation != null)
				{
					objectChild.AssociationId = exposedAssociation.AssociationId;
					SetExposedEntity(objectChild, exposedAssociation);
				}
			}
		}
	}
}
