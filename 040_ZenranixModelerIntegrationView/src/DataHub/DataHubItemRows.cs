/*
 * Defines the Data Hub tree rows for remote associations, attributes and entities, plus the
 * operation that turns a dropped Data Hub source into an entity in a domain model. Each node
 * passes its EntitySourceInfo, icon, label and enabled flag to DataHubTreeNode and adds its own
 * context-menu items. Attribute and entity nodes offer one Go to entry per consuming attribute or
 * entity, and entity nodes can also open their catalog URL with an analytics event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DataHub.Catalog.Analytics;
using Zenranix.Modeler.DataHub.Catalog.Analytics.Events;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.DomainModels;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

// ReSharper disable InconsistentNaming

namespace Zenranix.Modeler.Integration.View.DataHub
{
  internal class DataHubDomainModelOperation : IDomainModelOperation
  {
    private readonly DataHubEntitiesSource source;
    private readonly IDialogs dialogs;

    public DataHubDomainModelOperation(DataHubEntitiesSource source, IDialogs dialogs)
    {
      this.source = source;
      this.dialogs = dialogs;
    }

    /// <summary>
    /// The source is chosen by whether a source document identifier is set. With one, the entity is
    /// built from the project synchronously; otherwise this call blocks on the asynchronous service
    /// call through Result. A failed result only shows an error dialog with its message.
    /// </summary>
    public void Apply(IDomainModel domainModel, Location dropLocation, IProgressInfo info)
    {
      var result = source.SourceDocumentIdentifier != null
        ? source.FromProject(domainModel, dropLocation, info)
        : source.FromServiceAsync(domainModel, dropLocation, info).Result;

      if (result.Failed)
      {
        dialogs.Error("Could not create the entity: " + result.ErrorMessage);
      }
    }
  }

  public class DataHubAssociationNode : DataHubTreeNode
  {
    public bool ApplyExcludedStyle { get; }
    public bool IsGroupAssociation { get; }

    /// <summary>
    /// A group association gets the group icon and a single association the plain one; association
    /// rows are never draggable.
    /// </summary>
    public DataHubAssociationNode(EntitySourceInfo entitySourceInfo, string label, bool isEnabled,
      IReadOnlyCollection<DataHubAssociationData> associationsData, bool applyExcludedStyle, bool isGroupAssociation = false)
      : base(entitySourceInfo, isGroupAssociation ?EtoIcons.RemoteAssociationGroup: EtoIcons.RemoteAssociation, label, isEnabled,
             isDraggable: false)
    {
      ApplyExcludedStyle = applyExcludedStyle;
      IsGroupAssociation = isGroupAssociation;
    }
  }

  public class DataHubAttributeNode : DataHubTreeNode
  {
    public DataHubAttributeData AttributeData { get; }
    public bool ApplyExcludedStyle { get; }
    private IEnumerable<IAttr> ConsumingAttributes { get; }

    public DataHubAttributeNode(EntitySourceInfo entitySourceInfo, string label, bool isEnabled,
      IEnumerable<IAttr> consumingAttributes, DataHubAttributeData attributeData, bool applyExcludedStyle)
      : base(entitySourceInfo, EtoIcons.Attribute, label, isEnabled, isDraggable: false)
    {
      ConsumingAttributes = consumingAttributes;
      AttributeData = attributeData;
      ApplyExcludedStyle = applyExcludedStyle;
    }

    /// <summary>
    /// Adds one item per consuming attribute, labelled with its full name; with no consumers
    /// nothing is added.
    /// </summary>
    public override void CollectContextMenuItems(IList<MenuItemModel> items)
    {
      foreach (var attribute in ConsumingAttributes)
      {
        items.Add(new ActionMenuItemModel($"Go to attribute ({attribute.FullName})",
          () => GoToAttribute(attribute)));
      }
    }

    private static void GoToAttribute(IAttr attribute)
    {
      new DocumentLocation(attribute).GoTo();
    }
  }

  public class DataHubEntityNode : DataHubTreeNode
  {
    private EntitySourceInfo EntitySourceInfo => Object;
    public DataHubEntityData EntityData { get; }
    
    private readonly IList<IEntity> consumingEntities;

    /// <summary>
    /// False both when no list was given (null) and when the list is empty.
    /// </summary>
    public bool IsEntityConsumed => consumingEntities != null && consumingEntities.Any();

    /// <summary>
    /// Comma-separated list of module names where entity is used.
    /// </summary>
    /// <returns>Null when there is no list of consuming entities</returns>
    [CanBeNull]
    public string Modules => consumingEntities?.Select(c => c.GetModule()).OrderBy(m => m.Name).Select(m => m.Name).CommaSeparated();

    [CanBeNull]
    private readonly Uri entityCatalogUrl;
    private readonly IUrlOpener urlOpener;
    private readonly bool internetConnectivityEnabled;

    /// <summary>
    /// The row is draggable only when the caller allows it and the row is enabled; a disabled row
    /// stays fixed even with isDraggable left at its default of true.
    /// </summary>
    public DataHubEntityNode(EntitySourceInfo entitySourceInfo, string label, DataHubEntityData entityData, bool isEnabled,
      IList<IEntity> consumingEntities, Uri entityCatalogUrl, IUrlOpener urlOpener, bool internetConnectivityEnabled, bool isDraggable = true)
      : base(entitySourceInfo, EtoIcons.EntityRemote, label, isEnabled, isDraggable: isDraggable && isEnabled)
    {
      EntityData = entityData;
      this.consumingEntities = consumingEntities;
      this.entityCatalogUrl = entityCatalogUrl;
      this.urlOpener = urlOpener;
      this.internetConnectivityEnabled = internetConnectivityEnabled;
    }

    /// <summary>
    /// The catalog item appears only with internet connectivity and is greyed out when no catalog
    /// URL is known. Consumer items follow a separator, one per consuming entity.
    /// </summary>
    public override void CollectContextMenuItems(IList<MenuItemModel> items)
    {
      if (internetConnectivityEnabled)
      {
        items.Add(new ActionMenuItemModel("View in Data Hub Catalog…", OpenCatalog, enabled: entityCatalogUrl != null));
      }

      if (IsEntityConsumed)
      {
        items.Add(new SeparatorMenuItemModel());
        foreach (var consumer in consumingEntities)
        {
          items.Add(new ActionMenuItemModel($"Go to entity ({consumer.FullName})",
            () => GoToEntity(consumer)));
        }
      }
    }

    /// <summary>
    /// A new comparer is created on each access, and it compares nodes through IsEqualTo.
    /// </summary>
    public static IEqualityComparer<DataHubEntityNode> EqualityComparer =>
      new GenericEqualityComparer<DataHubEntityNode>((x, y) => x.IsEqualTo(y));

    private void OpenCatalog()
    {
      // Does nothing without a URL; otherwise the analytics event carries the service name,
      // version and application id from the node's source info.
      if (entityCatalogUrl != null)
      {
        var analyticsEvent = new DataHubExternalLinkClickedEvent(DataHubExternalLinkSubject.Entity, entityCatalogUrl, 
          EntitySourceInfo.ServiceName, EntitySourceInfo.ServiceVersion, EntitySourceInfo.ApplicationId);
        urlOpener.OpenUrlWithModelerQuery(entityCatalogUrl, analyticsEvent);
      }
    }

    private static void GoToEntity(IEntity entity)
    {
      new DocumentLocation(entity).GoTo();
    }

    /// <summary>
    /// Nodes are equal when their source infos match, both or neither are consumed, and their
    /// catalog URLs are equal under ==. Entity data, label and the consumers themselves are not
    /// compared.
    /// </summary>
    private bool IsEqualTo(DataHubEntityNode other)
    {
      return Object.IsEqualTo(other.Object) &&
             IsEntityConsumed == other.IsEntityConsumed &&
             entityCatalogUrl == other.entityCatalogUrl;
    }
  }
}
