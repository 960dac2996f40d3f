/*
 * Represents one module of a project: its name, sort index and app store fields, plus a domain
 * model and a module security object that the constructor creates and that are re-parented to the
 * module whenever they are replaced. Renaming goes through a project-level Renamer, which checks
 * the new name against every module in the project and then saves the module and moves its folder
 * on disk. Problem checking either hands over entirely to the protected module metadata, or checks
 * the module's own name and looks for clashing document names. Document name lookups are scoped by
 * document type namespace, so only documents whose types share a namespace compete for a name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects
{
  [ModelClass("Projects", "ModuleImpl", SdkName = "Projects$Module", OldQualifiedNames = new[] { "Projects$Module" })]
  public sealed class Module : FolderBase, IModule, IFromAppStore
  {
    public const double DEFAULT_SORT_INDEX = 0;
    public const string DEFAULT_NAME = "";
    public const bool DEFAULT_FROM_APP_STORE = false;
    public const string DEFAULT_APP_STORE_GUID = "";
    public const string DEFAULT_APP_STORE_VERSION_GUID = "";
    public const string DEFAULT_APP_STORE_VERSION = "";
    public const int DEFAULT_APP_STORE_PACKAGE_ID = 0;

    private double sortIndex;
    private string name;
    private DomainModel domainModel;
    private ModuleSecurity moduleSecurity;
    private bool fromAppStore;
    private string appStoreGuid;
    private string appStoreVersionGuid;
    private string appStoreVersion;
    private int appStorePackageId;

    // Lower-case names that Check warns about; a module called "Com" or "JAVA" also matches,
    // because the name is lowered before the lookup.
    private static readonly HashSet<string> commonPackagePrefixes = new[] { "com", "org", "net", "edu", "java", "javax"}.ToSet();

    public static NameConfig NameConfig { get; } = NameConfig.StrictMaxLength255;
    // Plain flags with no logic of their own; SystemModule.LoadSystemModule clears IsEditable and
    // sets IsSystemModule on the module it loads.
    public bool IsEditable { get; set; }
    public bool IsSystemModule { get; set; }
    // When this has a value, Check hands all problem checking to the metadata and skips the
    // module's own checks.
    public Option<IProtectedModuleMetadata> ProtectedModuleMetadata { get; set; }

    public Module(IProject container, string name, bool editable = true)
      : base(container)
    {
      IsEditable = editable;
      this.name = name;
      domainModel = new DomainModel(this);
      moduleSecurity = new ModuleSecurity(this);
      sortIndex = DEFAULT_SORT_INDEX;
      fromAppStore = DEFAULT_FROM_APP_STORE;
      appStoreGuid = DEFAULT_APP_STORE_GUID;
      appStoreVersionGuid = DEFAULT_APP_STORE_VERSION_GUID;
      appStoreVersion = DEFAULT_APP_STORE_VERSION;
      appStorePackageId = DEFAULT_APP_STORE_PACKAGE_ID;
    }

    // Used when a storage container is supplied. The as-cast turns a container that is not a
    // project into null instead of throwing, and the name starts as DEFAULT_NAME.
    [UsedImplicitly]
    private Module(IStorageUnit container)
      : this(container as IProject, DEFAULT_NAME)
    {
    }

    // Parameterless form for implicit construction; the module starts with no container and the
    // default name.
    [UsedImplicitly]
    private Module()
      : this(null, DEFAULT_NAME)
    {
    }

    IDomainModel IModule.DomainModel => DomainModel;

    private IList<NamedDocument> GetAllDocuments()
    {
      return GetDocuments().Cast<NamedDocument>().ToList();
    }

    // Built anew from the current Name on every read, so an identifier taken before a rename keeps
    // the old name.
    public ModuleIdentifier Identifier => new ModuleIdentifier(Name);

    Identifier IIdentifiable.Identifier => Identifier;

    // The getter casts StorageContainer explicitly, so a container that is not an IProject throws
    // InvalidCastException, while a null container gives null.
    public IProject Container
    {
      get => (IProject) StorageContainer;
      set => StorageContainer = value;
    }

    public System.Drawing.Image CustomIcon { get; set; }
    public Eto.Drawing.Image CustomEtoIcon { get; set; }
    public override string ToString() => Name;

    // Returns whatever Renamer.Rename reports. The renamer gets the current name, the proposed
    // name and the names of the system, app store and user modules to check against. DoRename
    // applies the change, and the folder action updates the file system for the move from the old
    // name to the new one.
    public bool Rename(ActionMode mode, string newName, bool confirm = true)
    {
      var fileSystemUpdater = DIContainer.ServiceLocator.Resolve<IFileSystemUpdater>();
      var renamer = new Renamer(GetProject());
      var moduleNames = Container.GetModules(ModuleCategory.SystemAndAppStoreAndUser).Select(m => ((IFolder) m).Name);
      return renamer.Rename(mode, this, NameConfig, name, newName, moduleNames, () => DoRename(newName), action: null, folderAction: () => fileSystemUpdater.UpdateForMove(this, mode, null, name, null, newName), confirm: confirm);
    }

    // Sets the field first and then saves the module through the storage UI, so the saved unit
    // already carries the new name.
    private void DoRename(string newName)
    {
      name = newName;
      DIContainer.ServiceLocator.Resolve<IStorageUI>().SaveUnit(this, GetProject());
    }

    // Only swaps the field. Unlike Rename, it does no name validation, no clash check, no save and
    // no file system update.
    public void UnsafeRename(string newName) => name = newName;


    // Protected modules are checked only by their metadata, so base checks, name rules, duplicate
    // documents and the package prefix warning are all skipped for them.
    public override void Check(IProblems problems)
    {
      if (ProtectedModuleMetadata.HasValue)
      {
        ProtectedModuleMetadata.Value.Check(this, problems);
        return;
      }

      base.Check(problems);

      ProblemsUtil.CheckName(problems, NameConfig, new ProjectLocation(this), Name);

      CheckForDuplicateNames(problems);
      // The comparison is done in lower case, so a module named "Org" gets the warning with "org"
      // as the reported prefix.
      if (commonPackagePrefixes.Contains(name.ToLowerInvariant()))
        problems.AddWarning(ProblemDescriptions.CW0098__NAME_COMMON_JAVA_PACKAGE_PREFIX(name.ToLowerInvariant())).AtModule(this);
    }

    // Documents are grouped by the namespace of their document type, and names within each group
    // are compared ignoring case. For example, two documents named "Order" and "ORDER" whose types
    // share a namespace give one error listing both locations, while the same two names under
    // different namespaces give none.
    private void CheckForDuplicateNames(IProblems problems)
    {
      var documentsByType = GetDocuments().ToMultiDictionary(d => d.DocumentType.Namespace);
      foreach (var pair in documentsByType)
      {
        foreach (var duplicates in pair.Value.DuplicatesAsDictionary(d => d.Name, StringComparer.InvariantCultureIgnoreCase))
        {
          var locations = duplicates.Value.Select(d => new ProjectLocation(d));
          problems.AddError(ProblemDescriptions.CE0122__DUPLICATE_DOCUMENT_NAME(Name, duplicates.Key)).AtLocations(locations);
        }
      }
    }

    public override IModule GetModule() => this;

    public override IProject GetProject() => Container;

    public IEnumerable<string> GetNamesInScope(INamedDocumentType documentType)
    {
      // Collects the names of this module's documents whose type namespace equals that of the
      // given type; these count as the names already taken for uniqueness and validation.
      return GetNamesInScope(d => d.DocumentType.Namespace == documentType.Namespace);
    }

    // Delegates to the project's usage collection, passing the names taken in the same namespace
    // and a factory that builds an identifier in this module for each candidate name.
    public string GetUniqueDocumentName(INamedDocumentType documentType, string proposedName)
    {
      return GetProject()
        .CollectUsages()
        .GetUniqueName(proposedName, GetNamesInScope(documentType), n => documentType.CreateIdentifier(this, n));
    }

    public string GetUniqueFolderName(IFolder container, string proposedName)
    {
      return GetProject()
        .CollectUsages()
        .GetUniqueName(proposedName, container.GetFolderNames(), null);
    }

    public Result ValidateNewDocumentName(string newDocumentName, INamedDocumentType documentType) => NameUtil.ValidateNewName(newDocumentName, NameConfig, GetNamesInScope(documentType));

    // Checks a document's current name against the other documents in its namespace; the document
    // itself is excluded, so its own name does not count as a clash.
    public Result ValidateExistingDocumentName(INamedDocument document) => NameUtil.ValidateNewName(document.Name, NameConfig, GetOtherNamesInScope(document));

    private IEnumerable<string> GetNamesInScope(Func<INamedDocument, bool> predicate)
    {
      return FolderUtil
        .GetDocuments(this, predicate)
        .Select(d => d.Name);
    }

    private IEnumerable<string> GetOtherNamesInScope(INamedDocument document)
    {
      return GetNamesInScope(doc => doc.DocumentType.Namespace == document.DocumentType.Namespace && doc != document);
    }

    [ModelProperty("NewSortIndex", RetentionType.FileOrFolder, SdkName = "sortIndex", IsPublic = true)]
    public double SortIndex
    {
      get => sortIndex;
      set => sortIndex = value;
    }

    [ModelProperty("Name", RetentionType.Project, SdkName = "name", IsPublic = true)]
    public override string Name
    {
      get => name;
      set => name = value;
    }

    // Rejects null and points the new domain model's Container back at this module so that the two
    // stay linked. ModuleSecurity below follows the same rule, but its setter is private.
    [ModelProperty("DomainModel", RetentionType.Project, SdkName = "domainModel", IsPublic = true)]
    public DomainModel DomainModel
    {
      get => domainModel;
      set
      {
        if (value == null)
          throw new ArgumentNullException(nameof(value));
        domainModel = value;
        value.Container = this;
      }
    }

    [ModelProperty("ModuleSecurity", RetentionType.FileOrFolder, SdkName = "moduleSecurity", IsPublic = true)]
    public ModuleSecurity ModuleSecurity
    {
      get => moduleSecurity;
      private set
      {
        if (value == null)
          throw new ArgumentNullException(nameof(value));
        moduleSecurity = value;
        value.Container = this;
      }
    }

    // Never retained. Each read builds a new list from GetDocuments, and the cast throws if any
    // document is not a NamedDocument.
    [ModelProperty("AllDocuments", RetentionType.Never, SdkName = "allDocuments", IsPublic = true)]
    private IList<NamedDocument> AllDocuments => GetAllDocuments();

    [ModelProperty("FromAppStore", RetentionType.FileOrFolder, SdkName = "fromAppStore", IsPublic = true)]
    public bool FromAppStore
    {
      get => fromAppStore;
      set => fromAppStore = value;
    }

    [ModelProperty("AppStoreGuid", RetentionType.FileOrFolder, SdkName = "appStoreGuid", IsPublic = true)]
    public string AppStoreGuid
    {
      get => appStoreGuid;
      set => appStoreGuid = value;
    }

    [ModelProperty("AppStoreVersionGuid", RetentionType.FileOrFolder, SdkName = "appStoreVersionGuid", IsPublic = true)]
    public string AppStoreVersionGuid
    {
      get => appStoreVersionGuid;
      set => appStoreVersionGuid = value;
    }

    [ModelProperty("AppStoreVersion", RetentionType.FileOrFolder, SdkName = "appStoreVersion", IsPublic = true)]
    public string AppStoreVersion
    {
      get => appStoreVersion;
      set => appStoreVersion = value;
    }

    [ModelProperty("AppStorePackageId", RetentionType.FileOrFolder, SdkName = "appStorePackageId", IsPublic = true)]
    public int AppStorePackageId
    {
      get => appStorePackageId;
      set => appStorePackageId = value;
    }
  }
}
