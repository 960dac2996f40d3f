using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// Published service base.
  /// </summary>
  [ModelClass("WebServices", "PublishedServiceBaseImpl", SdkName = "WebServices$PublishedServiceBase")]
  public abstract class PublishedServiceBase : NamedDocument, IPublishedServiceBase
  {
    /// <summary>
    /// All supported protocols.
    /// </summary>
    public static readonly ReadOnlyCollection<string> SupportedProtocols = new List<string> { "soap1" }.AsReadOnly();
    private readonly UndoAwareList<VersionedService> versionedServices;

    /// <summary>
    /// Initializes a new instance of <see cref="PublishedServiceBase"/>.
    /// </summary>
    /// <param name="container">The container of this project document.</param>
    /// <param name="name">The name of this service.</param>
    protected PublishedServiceBase(IFolder container, string name)
      : base(container, name)
    {
      // Changes to the version list are recorded for undo.
      versionedServices = new UndoAwareList<VersionedService>(this);
    }

    /// <summary>
    /// Gets the versioned services.
    /// </summary>
    [ModelProperty("VersionedWebServices", RetentionType.Transient, SdkName = "versionedServices")]
    public IList<VersionedService> VersionedServices => versionedServices;

    /// <summary>
    /// Gets the latest version number of this service, or 0 if no version is present (for backwards compatibility).
    /// </summary>
    public int LatestVersionNumber => VersionedServices.Any() ? VersionedServices.Max(a => a.VersionNumber) : 0;

    /// <summary>
    /// Gets the latest version of this service, or null if th service has no versions.
    /// </summary>
    public VersionedService LatestVersion => VersionedServices.Any() ? VersionedServices.First(v => v.VersionNumber == LatestVersionNumber) : null;

    public void AddVersionedService(VersionedService versionedService)
    {
      versionedServices.Add(versionedService);
    }

    public void RemoveVersionedService(VersionedService versionedService)
    {
      versionedServices.Remove(versionedService);
    }

    /// <summary>
    /// Opens the versioned service form (with editOperation, the operation editor on top of it) in
    /// a transaction on this service; true when it was confirmed.
    /// </summary>
    public bool EditVersionedService(VersionedService versionedService, PublishedOperation editOperation = null, bool editable = true)
    {
      var form = new View.VersionedServiceForm(versionedService, editOperation, editable, this is PublishedAppService,
        DIContainer.ServiceLocator.Resolve<IFileSystem>(), DIContainer.ServiceLocator.Resolve<IBackgroundCheckerUI>(),
        DIContainer.ServiceLocator.Resolve<IDialogs>());
      return form.ShowDialogInTransaction(this, "edit service");
    }

    /// <inheritdoc />
    public virtual string OperationTypeName => "";

    /// <inheritdoc />
    public override bool UsedImplicitly => true;

    /// <inheritdoc />
    public override void Check(IProblems problems)
    {
      // Each version number that appears more than once gives one error, placed on every version
      // that shares it.
      base.Check(problems);
      // not using CheckRequiredField as the assertUsed needs to be on the Document itself.
      foreach (var g in VersionedServices.DuplicatesAsDictionary(m => m.VersionNumber))
      {
        // For example, versions 1, 2, 2 give one error for '2' on both version-2 entries.
        problems.AddError(ProblemDescriptions.CE0359__DUPLICATE_PUBLISHED_SERVICE_VERSION(g.Key.ToString()))
          .AtMany(g.Value);
      }
    }
  }
}
