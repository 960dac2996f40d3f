/*
 * Builds the child nodes of a data entity node. It first removes stored members whose attribute or
 * association no longer exists on the entity, and records a message for each removal. It then
 * lists checked nodes for stored attributes, unchecked nodes for the entity's other attributes,
 * checked nodes for stored associations, and finally unchecked nodes for the remaining
 * associations. For parameter entities, only writable attributes and associations are offered as
 * new unchecked nodes.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration;

public class DataMemberNodeFactory
{
  /// <summary>
  /// Messages build up over every CreateChildren call on the same factory and are never cleared
  /// here.
  /// </summary>
  public List<string> Messages { get; } = [];

  public List<DataMemberNode> CreateChildren(DataEntityNode dataMemberNode)
  {
    var dataEntity = dataMemberNode.DataEntity;
    var entity = dataEntity.Entity;
    // An entity-less data entity gets no children, and its stored members are left untouched.
    if (entity == null)
    {
      return new List<DataMemberNode>();
    }

    // The attribute selection (done manually or from CAMF file) is validated.
    // Invalid attributes are ignored (removed).
    var attributes = entity.GetAttributes(true, true, false);

    var associations = GetAssociations(dataMemberNode, true);
    // This must run before the selected nodes are built, otherwise members that no longer exist
    // would show up as checked nodes.
    SyncRemovedMembers(dataEntity, attributes, associations);

    var selectedAttributeNodes = GetSelectedAttributeNodes(dataMemberNode, dataEntity);

    var unselectedAttributeNodes = GetUnselectedAttributeNodes(dataMemberNode, attributes, selectedAttributeNodes, dataEntity);

    var selectedAssociationNodes = GetSelectedAssociationNodes(dataMemberNode, dataEntity);

    //// UnselectedAssociationNodes only contain the valid associations not already present in the DataEntity
    var list = selectedAttributeNodes.Concat(unselectedAttributeNodes).Concat<DataMemberNode>(selectedAssociationNodes).ToList();
    // New association nodes are added one at a time, so each one's exposed name and top-level name
    // are made unique against every node already in the list, including the ones added earlier in
    // this loop.
    GetUnselectedAssociations(associations, selectedAssociationNodes, dataEntity, entity)
      .ForEach(association => list.Add(CreateAssociationNode(dataMemberNode, association, dataEntity, list)));
    return list;
  }

  private List<IAssociation> GetAssociations(DataEntityNode dataEntityNode, bool includeInherited)
  {
    var entity = dataEntityNode.DataEntity.Entity;
    var direction = AssociationDirection.Both;
    var allowedAssociationType = AllowedAssociationType.All;

    // Gives an empty list rather than null when the data entity has no entity.
    return entity?.GetAssociations(includeInherited, direction, allowedAssociationType) ?? new List<IAssociation>();
  }

  private void SyncRemovedMembers(IDataEntityBase dataEntity, IList<IAttr> attributes, IList<IAssociation> associations)
  {
    // ToList materializes the matches before RemoveMany, so the removal does not change the
    // sequence while it is being enumerated.
    var dataAttributesToRemove = dataEntity.ChildMembers.OfType<IDataAttribute>().Where(dataAttribute => !attributes.Contains(dataAttribute.Attribute)).ToList();
    dataEntity.ChildMembers.RemoveMany(dataAttributesToRemove);
    dataAttributesToRemove.ForEach(da => Messages.Add($"Attribute '{da.AttributeId.Name}' has been removed from entity '{dataEntity.Entity?.Identifier}'."));

    var dataAssociationsToRemove = dataEntity.ChildMembers.OfType<IDataAssociation>().Where(dataAssociation => !associations.Contains(dataAssociation.Association)).ToList();
    dataEntity.ChildMembers.RemoveMany(dataAssociationsToRemove);
    dataAssociationsToRemove.ForEach(da => Messages.Add($"Association '{da.AssociationId.Name}' has been removed from entity '{dataEntity.Entity?.Identifier}'."));
  }

  private List<DataAttributeNode> GetSelectedAttributeNodes(DataEntityNode dataMemberNode, IDataEntityBase dataEntity) =>
    dataEntity.ChildMembers.OfType<IDataAttribute>().Select(dataAttribute => new DataAttributeNode(dataAttribute, dataMemberNode, this) {IsChecked = true}).ToList();

  /// <summary>
  /// An attribute is skipped if a stored node has the same identifier, and for parameter entities
  /// it must also be writable. Each remaining attribute gets a new, unchecked DataAttribute.
  /// </summary>
  private IEnumerable<DataAttributeNode> GetUnselectedAttributeNodes(DataEntityNode dataMemberNode, List<IAttr> attributes,
    List<DataAttributeNode> resultAttributeNodes, IDataEntityBase dataEntity) =>
    attributes
      .Where(attribute => resultAttributeNodes.All(da => da.DataMemberId != attribute.Identifier) &&
                          (!dataEntity.IsParameter || attribute.Capabilities.CanWrite.Successful))
      .Select(attribute => new DataAttributeNode(new DataAttribute(dataEntity, attribute.Identifier), dataMemberNode, this)
      {
        IsChecked = false
      });

  /// <summary>
  /// Stored associations start checked and expanded, and copy the association's OptimizedXml flag.
  /// </summary>
  private List<DataAssociationNode> GetSelectedAssociationNodes(DataEntityNode dataMemberNode, IDataEntityBase dataEntity) =>
    dataEntity.ChildMembers.OfType<DataAssociation>().Select(dataAssociation =>
      new DataAssociationNode(dataAssociation, dataMemberNode, this)
      {
        IsChecked = true,
        InitiallyExpanded = true,
        OptimizedXml = dataAssociation.OptimizedXml // Defensive copy
      }).ToList();

  /// <summary>
  /// Keeps associations that have no stored node with the same identifier. For parameters, they
  /// must also be writable from this entity's side.
  /// </summary>
  private IEnumerable<IAssociation> GetUnselectedAssociations(IList<IAssociation> associations, List<DataAssociationNode> selectedAssociationNodes,
    IDataEntityBase dataEntity, IEntity entity) => associations.Where(association => selectedAssociationNodes.All(da => da.DataMemberId != association.Identifier) &&
                                                                                    (!dataEntity.IsParameter ||
                                                                                     association.Capabilities.CanWriteFromTheSideOf(entity).Successful) &&
                                                                                    dataEntity.Entity != null);

  /// <summary>
  /// Builds a new association that points at the entity on the other side. Its exposed name is
  /// chosen against the exposed names already in result, and its top-level name is then made unique
  /// against the same list.
  /// </summary>
  private DataAssociationNode CreateAssociationNode(DataEntityNode dataMemberNode, IAssociation association, IDataEntityBase dataEntity,
    List<DataMemberNode> result)
  {
    var otherEntity = association.OtherSideIdentifier(dataEntity.Entity);
    var da = new DataAssociation(dataEntity, association.Identifier, otherEntity as EntityIdentifier);
    da.ExposedName = da.CreateExposedName(result.Select(r => r.ExposedName));
    var node = new DataAssociationNode(da, dataMemberNode, this) {IsChecked = false, OptimizedXml = da.OptimizedXml};
    node.MakeTopLevelNameUnique(result);
    return node;
  }
}
