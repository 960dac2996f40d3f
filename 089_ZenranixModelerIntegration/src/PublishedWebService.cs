/*
 * Defines the published web service document, built on PublishedServiceBase and exposed to the
 * modeler under the "WebServices" / "PublishedService" model class. Reading VersionedService
 * creates a versioned service on first access if none exists, so callers always get at least one.
 * The "ws" and "ws-doc" handler names, the operation type name and the help page name are fixed
 * strings.
 */
#nullable disable
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
  [UINameAttribute("Published web service")]
  [ModelClass("WebServices", "PublishedService", SdkName = "WebServices$PublishedWebService")]
  public sealed class PublishedWebService : 
    PublishedServiceBase,
    IRequestHandlerDocument,
    INamedDocument,
    IDocument,
    IDocumentBase,
    IHasContext,
    IUndoManagerProvider,
    IStorageUnit,
    IStorageObject,
    IDocumentObject,
    IHelpPageNameProvider,
    Zenranix.ModelSDK.Structures.IElement,
    INamedDocumentObject,
    INamedObject,
    IDocumentedObject,
    IIdentifiable,
    ICopyable,
    IDeletable
  {
    public PublishedWebService(IFolder container, string name) : base(container, name)
    {
    }

    /// <summary>
    /// Passes an empty name to the public constructor.
    /// </summary>
    [UsedImplicitly]
    private PublishedWebService(IFolder container) : this(container, "")
    {
    }

    public VersionedService VersionedService
    {
      get
      {
        // With an empty collection this adds one validating entry, so First() cannot throw; when
        // several exist, only the first is returned.
        if (!VersionedServices.Any())
        {
          VersionedService item = new VersionedService(this, true){ Validate = true };
          VersionedServices.Add(item);
        }
        return VersionedServices.First();
      }
    }

    public override string OperationTypeName => "Operation";

    /// <summary>
    /// Fixed handler names: "ws" for requests, "ws-doc" for documentation.
    /// </summary>
    public string HandlerName => "ws";

    public string DocHandlerName => "ws-doc";

    public override string GetHelpPageName()
    {
      return "published-web-services";
    }
  }
}
