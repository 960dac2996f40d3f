/*
 * Builds a tree of nodes for choosing an entity path or attribute path, starting from a root
 * entity and expanding only on demand. GetEntityNode makes the node for the entity at the end of
 * the path so far and hands EntityNodeUtils a delegate that later yields that entity's attribute
 * nodes followed by its association nodes. Each association node defers to another delegate, which
 * appends one step and calls GetEntityNode again, so the tree grows one level per expansion. The
 * config filters every level: it decides which associations appear, which entity nodes can be
 * dragged and, when it is also an attribute path config, which attributes are listed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.DomainModels.Paths
{
	internal class AttributeAndEntityPathConfigToTree
	{
		/// <summary>
		/// Resolved from the service locator in the constructor and shared by all nodes this
		/// builder makes, for both the legacy image and the second icon.
		/// </summary>
		private readonly Common.IIconManager iconManager;
		private readonly IEntityPathConfig config;
		private readonly bool draggable;

		public AttributeAndEntityPathConfigToTree(IEntityPathConfig config, bool draggable)
		{
			this.config = config;
			this.draggable = draggable;
			iconManager = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<Common.IIconManager>();
		}

		public Node GetEntityNode(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath)
		{
			// An entity node can be dragged only when the builder allows dragging and the config
			// accepts the path so far; rootEntity is passed as both the context and the enclosing
			// entity.
			bool entityDraggable = draggable && config.IsValidPath(rootEntity, rootEntity, pathSoFar).Successful;
			IEntity entity = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEntity>(pathSoFar.EndPointId, rootEntity);
			string entityName = entity.Name;
			var entityIcon = iconManager.GetLegacyIcon(entity, IconSize.Normal);
			var iconog = iconManager.GetIcon(entity);
			Node retval = new Node(pathSoFar, entityName, entityIcon, entityDraggable, false, icon2: iconog);
			// No children are built here; the lambda captures this path and runs GetEntitySubNodes
			// only when the helper calls it.
			EntityNodeUtils.AddChildNodesLazy(retval, entity, pathSoFar, selectedPath, () => GetEntitySubNodes(rootEntity, pathSoFar, selectedPath).ToList(), false);
			return retval;
		}

		private IEnumerable<INode> GetEntitySubNodes(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath)
		{
			var entity = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEntity>(pathSoFar.EndPointId, rootEntity);
			// The Concat order puts attribute nodes before association nodes.
			return GetAttributeChildren(rootEntity, pathSoFar, entity).Concat(GetAssociationChildren(rootEntity, pathSoFar, selectedPath, entity));
		}

		private IEnumerable<Node> GetAssociationChildren(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath, IEntity entity)
		{
			List<IAssociation> associations = entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, true);
			foreach (IAssociation association in associations)
			{
				IEntity nextEntity = association.OtherSide(entity);
				// Associations whose other side cannot be found give no node.
				if (nextEntity is null)
					continue;
				// The config judges the association against the path so far, before the step
				// through it is added.
				if (!config.IsValidAssociation(rootEntity, pathSoFar, association).Successful) {
					continue;
				}
				Node node = EntityNodeUtils.CreateAssociationNode(association);
				// The target entity node is built only when this association node's children are
				// requested; the lambda captures this iteration's association and nextEntity.
				EntityNodeUtils.AddChildNodesLazy(node, null, pathSoFar, selectedPath, () => GetEntityNodeLazy(rootEntity, pathSoFar, selectedPath, association, nextEntity, entity).ToList(), true);
				yield return node;
			}
		}

		private IEnumerable<INode> GetEntityNodeLazy(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath,
			IAssociation association, IEntity nextEntity, IEntity origEntity)
		{
			EntityPathStep nextStep = new EntityPathStep(association.Identifier, nextEntity.Identifier);

			// The recursion happens here: the extended path becomes the next entity node's path so
			// far.
			Node node = GetEntityNode(rootEntity, pathSoFar.AddStep(nextStep), selectedPath);
			yield return node;

			// After the target entity node, an extra node for the specializations of nextEntity
			// may follow, built lazily from GetSpecializationSubNodes.
			Option<INode> result = EntityNodeUtils.AddSpecializationChildNodesLazy(origEntity, nextEntity, association, pathSoFar, selectedPath,
				() => GetSpecializationSubNodes(rootEntity, pathSoFar, association, nextEntity, selectedPath).ToList());
			if (result.HasValue)
			{
				yield return result.Value;
			}
		}

		private IEnumerable<Node> GetAttributeChildren(IEntity rootEntity, EntityPath pathSoFar, IEntity entity)
		{
			// A config that is not an attribute path config yields no attribute nodes at all.
			IAttributePathConfig attributePathConfig = config as IAttributePathConfig;
			if (attributePathConfig != null)
			{
				// If attributes may not be taken from this path, the whole entity contributes no
				// attribute nodes.
				if (attributePathConfig.IsValidAttributePath(rootEntity, rootEntity, pathSoFar).Failed) {
					yield break;
				}
				foreach (IAttr attribute in entity.GetAttributes(true, true, true))
				{
					// Membership is tested on the runtime type of the attribute's type object.
					if (attributePathConfig.AllowedTypes.Contains(attribute.Type.GetType()))
					{
						Image icon = iconManager.GetLegacyIcon(attribute, IconSize.Normal);
						var icon2og = iconManager.GetIcon(attribute);
						// Attribute nodes pass true in the draggable position whatever the
						// builder's draggable field says.
						Node node = new Node(new AttributePath(pathSoFar, attribute), attribute.NameAndType,
							icon, true, true, icon2: icon2og);
						yield return node;
					}
				}
			}
		}

		private IEnumerable<INode> GetSpecializationSubNodes(IEntity rootEntity, EntityPath pathSoFar,
			IAssociation association, IEntity nextEntity, EntityPath selectedPath)
		{
			return EntityNodeUtils.DoWithResolveCache(() =>
			{
				var result = new List<INode>();
				List<IEntity> toplevelSpecialization = nextEntity.SortedSpecializationsIncludingSelf();
				if (toplevelSpecialization.Count > 1)
				{
					// The loop starts at index 1, so the first entry of the sorted list is
					// skipped; with entries [A, B, C] it builds nodes for B and C, each on
					// pathSoFar plus a step through the association, and a list of one entry
					// yields nothing.
					for (int specializationIndex = 1; specializationIndex < toplevelSpecialization.Count; specializationIndex++)
					{
						IEntity subNextEntity = toplevelSpecialization[specializationIndex];
						EntityPath subNextPath = pathSoFar.AddStep(new EntityPathStep(association.Identifier, subNextEntity.Identifier));

						Node node = GetEntityNode(rootEntity, subNextPath, selectedPath);
						result.Add(node);
					}
				}
				return result;
			});
		}
	}
}
