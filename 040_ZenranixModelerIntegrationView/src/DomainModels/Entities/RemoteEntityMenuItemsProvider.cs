/*
 * Supplies integration menu items for an entity that comes from a remote entity source document.
 * An entity gets no items when its source is not a RemoteEntitySource or its document id does not
 * resolve to a RemoteEntitySourceDocument. Otherwise the first item opens that source document,
 * followed by a Data Hub catalog item unless market restrictions disable Data Hub.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Zenranix.Common;
using NotNullAttribute = Zenranix.Common.NotNullAttribute;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.DomainModels.Entities;
using Zenranix.Modeler.DataHub.Catalog.Analytics;
using Zenranix.Modeler.DataHub.Catalog.Analytics.Events;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.Integration.View.DomainModels.Entities
{
  [Service]
  [SuppressMessage("ReSharper", "InconsistentNaming")]
  public class RemoteEntityMenuItemsProvider : IRemoteEntityMenuItemsProvider
  {
    private readonly IUrlOpener urlOpener;
    private readonly IMarketRestrictions marketRestrictions;

    public RemoteEntityMenuItemsProvider(IUrlOpener urlOpener, IMarketRestrictions marketRestrictions)
    {
      this.urlOpener = urlOpener;
      this.marketRestrictions = marketRestrictions;
    }

    public IEnumerable<MenuItemModel> GetIntegrationMenuItems(IEntity element)
    {
      // Being an iterator, nothing here runs until the sequence is enumerated. The document is
      // resolved once for this check and again for the Go to item.
      if (GetRemoteEntitySourceDocument(element) == null)
      {
        yield break;
      }

      yield return GetGoToDocument(GetRemoteEntitySourceDocument(element));

      if (!marketRestrictions.DataHubDisabled)
      {
        yield return GetViewInDataHubCatalogMenuItem(element);
      }
    }

    private MenuItemModel GetGoToDocument([NotNull] Common.INamedDocument document)
    {
      // The label uses the full name of the document's identifier, whatever the variable is
      // called.
      var documentType = document.Identifier.FullName;
      return new ActionMenuItemModel($"Go to {documentType}", () => DocumentUtil.Edit(document, new FocusInfo()));
    }

    private ActionMenuItemModel GetViewInDataHubCatalogMenuItem(IEntity element)
    {
      return new (
        "View in Data Hub Catalog",
        () =>
        {
          // The event stays null when the source document no longer resolves at click time, since
          // resolution happens inside the action.
          DataHubExternalLinkClickedEvent analyticsEvent = null;

          var remoteEntitySourceDocument = GetRemoteEntitySourceDocument(element);
          if (remoteEntitySourceDocument != null)
          {
            analyticsEvent = new(DataHubExternalLinkSubject.Entity,
              null,
              remoteEntitySourceDocument.ServiceName,
              remoteEntitySourceDocument.Version,
              remoteEntitySourceDocument.ApplicationId);
          }

          urlOpener.OpenUrlWithModelerQuery(default(string), analyticsEvent);
        },
        enabled: false);
    }

    private RemoteEntitySourceDocument GetRemoteEntitySourceDocument(IEntity element)
    {
      // The pattern match yields null for any other kind of source, and the as cast yields null
      // when the id resolves to a different document type.
      if (element.Source is RemoteEntitySource remoteEntitySource)
      {
        return remoteEntitySource.DocumentId.ResolveAsDocument(element) as RemoteEntitySourceDocument;
      }

      return null;
    }
  }
}
