/*
 * Opens a tree selector for choosing the entity type of a Java action parameter. The tree lists
 * the project's entities. When the action declares type parameters, a group of them comes first.
 * The chosen node becomes a ConcreteEntityType or a ParameterizedEntityType.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.JavaActions
{
	static class SelectorUtil
	{
		public static Option<EntityType> SelectEntityType(IJavaAction javaAction, EntityType currentEntityType)
		{
			var javaActionNodes = Trees.Entities(javaAction, false, false);
			if (javaAction.TypeParameters.Any())
			{
				var typeParameterNodes = GetTypeParameterNodes(javaAction);
				javaActionNodes = typeParameterNodes.Union(javaActionNodes).ToList();
			}

			// The current type is turned into the object the tree nodes hold, either a resolved
			// entity or a TypeParameter, so the selector can preselect it.
			object currentValue = null;
			if (currentEntityType != null)
			{
				var concreteEntityType = currentEntityType as ConcreteEntityType;
				if (concreteEntityType != null)
					currentValue = concreteEntityType.EntityId.Resolve(javaAction);
				else
					currentValue = ((ParameterizedEntityType)currentEntityType).TypeParameter;
			}

			var selection = GeneralSelector.Select(
				"Select Type",
				javaActionNodes,
				false,
				currentValue,
				accept: o => o is Entity || o is TypeParameter
			);
			// A cancelled selection returns an empty option instead of a type.
			if (!selection.HasValue)
				return default(Option<EntityType>);

			var entity = selection.Value as IEntity;
			if (entity != null)
				return new ConcreteEntityType(null, entity.Identifier);

			// The accept filter lets through only entities and type parameters, so anything that
			// is not an entity here is a TypeParameter.
			var typeParameter = (TypeParameter)selection.Value;
			return new ParameterizedEntityType(null, typeParameter);
		}

		private static List<Node> GetTypeParameterNodes(IJavaAction javaAction)
		{
			var nodes = new List<Node>();
			Node topNode = new Node(javaAction, "Type parameters", ImageRegistry.Get(javaAction)) { InitiallyExpanded = true };
			foreach (var param in javaAction.TypeParameters)
				topNode.Add(new Node(param, param.Name, Theming.Icons.TypeParameter));
			nodes.Add(topNode);
			return nodes;
		}
	}
}
