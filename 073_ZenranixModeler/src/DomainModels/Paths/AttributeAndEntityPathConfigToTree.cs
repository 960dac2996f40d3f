/*
 * Builds a lazily expanded tree of nodes for picking an entity path or an attribute path from a
 * root entity. GetEntityNode creates the node for the entity at the end of a path. It hands
 * EntityNodeUtils one delegate that lists the node's attribute and association children, and
 * another that only checks whether any exist. Each association child later expands into the node
 * of the entity on its other side, reached by one more step, plus an optional group of
 * specialization nodes. The configuration decides at every level which paths, associations and
 * attribute types appear.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DomainModels.Paths;

internal class AttributeAndEntityPathConfigToTree
{
	private readonly IIconManager iconManager;

	private readonly IEntityPathConfig config;

	/// <summary>
	/// Upper bound for dragging: an entity node is draggable only when this is true and its own
	/// path passes IsValidPath.
	/// </summary>
	private readonly bool draggable;

	public AttributeAndEntityPathConfigToTree(IEntityPathConfig config, bool draggable)
	{
		this.config = config;
		this.draggable = draggable;
		iconManager = ServiceLocator.ObsoleteResolve<IIconManager>();
	}

	public Node GetEntityNode(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath)
	{
		bool draggable = this.draggable && config.IsValidPath(rootEntity, rootEntity, pathSoFar).Successful;
		IEntity entity = pathSoFar.EndPointId.Resolve<IEntity>(rootEntity);
		Node entityNode = new Node(pathSoFar, entity.Name, iconManager.GetIcon(entity), draggable);
		// Children are not built here; the delegates run later, so associations are walked only
		// for nodes that get expanded.
		EntityNodeUtils.AddChildNodesLazy(entityNode, entity, pathSoFar, selectedPath, () => GetEntitySubNodes(rootEntity, pathSoFar, selectedPath).ToList(), () => HasEntitySubNodes(rootEntity, pathSoFar));
		return entityNode;
	}

	private bool HasEntitySubNodes(IEntity rootEntity, EntityPath pathSoFar)
	{
		IEntity entity = pathSoFar.EndPointId.Resolve<IEntity>(rootEntity);
		// Both sources are iterator methods, so Any stops at the first item that passes the config
		// checks instead of listing them all.
		return GetAttributes(rootEntity, pathSoFar, entity).Any() || GetDirectAssociations(rootEntity, pathSoFar, entity).Any();
	}

	private IEnumerable<INode> GetEntitySubNodes(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath)
	{
		IEntity entity = pathSoFar.EndPointId.Resolve<IEntity>(rootEntity);
		return GetAttributeChildren(rootEntity, pathSoFar, entity).Concat(GetDirectlyAssociatedChildNodes(rootEntity, pathSoFar, selectedPath, entity));
	}

	private IEnumerable<IAssociation> GetDirectAssociations(IEntity rootEntity, EntityPath path, IEntity entity)
	{
		List<IAssociation> associations = entity.GetAssociations();
		foreach (IAssociation association in associations)
		{
			// Skips associations whose other side is null relative to this entity, and those the
			// config rejects for the current path.
			if (association.OtherSide(entity) != null && config.IsValidAssociation(rootEntity, path, association).Successful)
			{
				yield return association;
			}
		}
	}

	private IEnumerable<Node> GetDirectlyAssociatedChildNodes(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath, IEntity entity)
	{
		foreach (IAssociation association in GetDirectAssociations(rootEntity, pathSoFar, entity))
		{
			Node node = EntityNodeUtils.CreateAssociationNode(association);
			EntityNodeUtils.AddChildNodesLazy(node, null, pathSoFar, selectedPath, () => GetEntityNodeLazy(rootEntity, pathSoFar, selectedPath, association, association.OtherSide(entity), entity).ToList(), null, true);
			yield return node;
		}
	}

	private IEnumerable<INode> GetEntityNodeLazy(IEntity rootEntity, EntityPath pathSoFar, EntityPath selectedPath, IAssociation association, IEntity nextEntity, IEntity origEntity)
	{
		// Pairs the association with the target entity, so a path root→A grows to root→A→B by one
		// association/entity step.
		EntityPathStep step = new EntityPathStep(association.Identifier, nextEntity.Identifier);
		Node entityNode = GetEntityNode(rootEntity, pathSoFar.AddStep(step), selectedPath);
		yield return entityNode;
		// EntityNodeUtils may decline to create the specialization group; only an option that has
		// a value is yielded.
		Option<INode> option = EntityNodeUtils.AddSpecializationChildNodesLazy(origEntity, nextEntity, association, pathSoFar, selectedPath, () => GetSpecializationSubNodes(rootEntity, pathSoFar, association, nextEntity, selectedPath).ToList());
		if (option.HasValue)
		{
			yield return option.Value;
		}
	}

	private IEnumerable<IAttr> GetAttributes(IEntity rootEntity, EntityPath pathSoFar, IEntity entity)
	{
		// Attributes are offered only when the config also implements IAttributePathConfig and
		// accepts an attribute path ending here.
		if (!(config is IAttributePathConfig attributePathConfig))
		{
			yield break;
		}
		if (attributePathConfig.IsValidAttributePath(rootEntity, rootEntity, pathSoFar).Failed)
		{
			yield break;
		}
		foreach (IAttr attribute in entity.GetAttributes(true, true, true))
		{
			// Filters on the runtime type of the attribute's type object, so only types listed in
			// AllowedTypes appear.
			if (attributePathConfig.AllowedTypes.Contains(attribute.Type.GetType()))
			{
				yield return attribute;
			}
		}
	}

	private IEnumerable<Node> GetAttributeChildren(IEntity rootEntity, EntityPath pathSoFar, IEntity entity)
	{
		foreach (IAttr attribute in GetAttributes(rootEntity, pathSoFar, entity))
		{
			Eto.Drawing.Image icon = iconManager.GetIcon(attribute);
			Node node = new Node(new AttributePath(pathSoFar, attribute), attribute.NameAndType, icon, true, true);
			yield return node;
		}
	}

	private IEnumerable<INode> GetSpecializationSubNodes(IEntity rootEntity, EntityPath pathSoFar, IAssociation association, IEntity nextEntity, EntityPath selectedPath)
	{
		return ResolveCache.Instance.WithCache<IList<INode>>(null, () =>
		{
			IList<INode> list = new List<INode>();
			List<IEntity> entityWithCtxt = nextEntity.SortedSpecializationsIncludingSelf();
			if (entityWithCtxt.Count > 1)
			{
				// The first entry of the sorted list is skipped; with three entries, nodes are
				// built for indexes 1 and 2, each reached through the same association but ending
				// at that entry.
				for (int i = 1; i < entityWithCtxt.Count; i++)
				{
					IEntity resolved = entityWithCtxt[i];
					EntityPath specializationPath = pathSoFar.AddStep(new EntityPathStep(association.Identifier, resolved.Identifier));
					Node node = GetEntityNode(rootEntity, specializationPath, selectedPath);
					list.Add(node);
				}
			}
			return list;
		});
	}
}
