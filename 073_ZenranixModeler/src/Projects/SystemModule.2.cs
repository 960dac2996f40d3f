/*
 * Supplies fixed identifiers for well-known elements of the module named "System", and loads that
 * module from a project file embedded as a resource. Loading writes the resource to a temporary
 * file, opens and converts it as a project, takes out its single System module and marks it
 * non-editable and as the system module; the temporary file is removed in every case.
 * GetRuntimeSystemModule passes the project's system module through Replicator.MakeClone and hands
 * the result to every registered runtime extender.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Modules;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.IO;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Progress;
using IProgressInfo = Zenranix.Modeler.Utility.Progress.IProgressInfo;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects
{
  public static class SystemModule
  {
    private const string SYSTEM_MODULE_NAME = "System";

    /// <summary>
    /// Every identifier below is built under this module identifier, so each one resolves inside
    /// the module named by SYSTEM_MODULE_NAME.
    /// </summary>
    public static readonly ModuleIdentifier ModuleId = new ModuleIdentifier(SYSTEM_MODULE_NAME);

    public static readonly EnumerationIdentifier DeviceTypeId = new EnumerationIdentifier(ModuleId, "DeviceType");

    public static readonly EntityIdentifier FileDocumentId = new EntityIdentifier(ModuleId, "FileDocument");
    public static readonly AttributeIdentifier FileDocumentFileIDId = new AttributeIdentifier(FileDocumentId, "FileID");

    public static readonly EntityIdentifier ImageId = new EntityIdentifier(ModuleId, "Image");

    public static readonly AttributeIdentifier FileDocumentNameId = new AttributeIdentifier(FileDocumentId, "Name");
    public static readonly AttributeIdentifier FileDocumentContentsId = new AttributeIdentifier(FileDocumentId, "Contents");
    public static readonly AttributeIdentifier FileDocumentHasContentsId = new AttributeIdentifier(FileDocumentId, "HasContents");
    public static readonly AttributeIdentifier ImagePublicThumbnailPathId = new AttributeIdentifier(ImageId, "PublicThumbnailPath");
    public static readonly AttributeIdentifier FileDocumentDeleteAfterDownloadId = new AttributeIdentifier(FileDocumentId, "DeleteAfterDownload");
    public static readonly AttributeIdentifier FileDocumentSizeId = new AttributeIdentifier(FileDocumentId, "Size");
    public static readonly EntityIdentifier SessionId = new EntityIdentifier(ModuleId, "Session");
    public static readonly EntityIdentifier UserId = new EntityIdentifier(ModuleId, "User");
    public static readonly EntityIdentifier ErrorId = new EntityIdentifier(ModuleId, "Error");
    public static readonly EntityIdentifier StateId = new EntityIdentifier(ModuleId, "State");
    public static readonly EntityIdentifier AutoCommitEntryId = new EntityIdentifier(ModuleId, "AutoCommitEntry");
    public static readonly EntityIdentifier BackgroundJobId = new EntityIdentifier(ModuleId, "BackgroundJob");
    public static readonly EntityIdentifier XASInstanceId = new EntityIdentifier(ModuleId, "XASInstance");
    public static readonly EntityIdentifier SoapFaultId = new EntityIdentifier(ModuleId, "SoapFault");

    public static readonly EntityIdentifier HttpMessageId = new EntityIdentifier(ModuleId, "HttpMessage");
    public static readonly EntityIdentifier HttpRequestId = new EntityIdentifier(ModuleId, "HttpRequest");
    public static readonly EntityIdentifier HttpResponseId = new EntityIdentifier(ModuleId, "HttpResponse");
    public static readonly EntityIdentifier HttpHeaderId = new EntityIdentifier(ModuleId, "HttpHeader");

    public static readonly EntityIdentifier UserRoleId = new EntityIdentifier(ModuleId, "UserRole");
    /// <summary>
    /// Attribute identifiers hang off their entity identifier; for example, UserNameId names the
    /// attribute Name of the entity User in the System module.
    /// </summary>
    public static readonly AttributeIdentifier UserNameId = new AttributeIdentifier(UserId, "Name");
    public static readonly AttributeIdentifier UserFailedLoginsId = new AttributeIdentifier(UserId, "FailedLogins");
    public static readonly AttributeIdentifier UserRoleModelGuidId = new AttributeIdentifier(UserRoleId, "ModelGUID");
    public static readonly ModuleRoleIdentifier UserModuleRoleId = new ModuleRoleIdentifier(ModuleId, "User");
    public static readonly ModuleRoleIdentifier AdministratorModuleRoleId = new ModuleRoleIdentifier(ModuleId, "Administrator");
    public static readonly EntityIdentifier LanguageId = new EntityIdentifier(ModuleId, "Language");
    public static readonly EntityIdentifier UserLimitationId = new EntityIdentifier(ModuleId, "UserLimitation");

    /// <summary>
    /// Association identifiers are scoped to the module itself rather than to an entity.
    /// </summary>
    public static readonly AssociationIdentifier OwnerId = new AssociationIdentifier(ModuleId, "owner");
    public static readonly AssociationIdentifier ChangedById = new AssociationIdentifier(ModuleId, "changedBy");
    public static readonly AssociationIdentifier UserRolesId = new AssociationIdentifier(ModuleId, "UserRoles");
    public static readonly AssociationIdentifier UserLanguageId = new AssociationIdentifier(ModuleId, "User_Language");
    public static readonly AssociationIdentifier UserTimeZoneId = new AssociationIdentifier(ModuleId, "User_TimeZone");

    /// <summary>
    /// Image identifiers are nested one level deeper: the module, then the image collection Images,
    /// then the image.
    /// </summary>
    public static readonly ImageCollectionIdentifier SystemImages = new ImageCollectionIdentifier(ModuleId, "Images");
    public static readonly ImageIdentifier BoxPlusImage = new ImageIdentifier(SystemImages, "Box_plus");
    public static readonly ImageIdentifier HammerImage = new ImageIdentifier(SystemImages, "Hammer");

    public static readonly EntityIdentifier PagingId = new EntityIdentifier(ModuleId, "Paging");
    public static readonly AttributeIdentifier PageNumberId = new AttributeIdentifier(PagingId, "PageNumber");

    /// <summary>
    /// Entity names kept as plain strings rather than as identifiers.
    /// </summary>
    public static readonly string[] SpecializationWhiteList = new[] { "User", "FileDocument", "Image", "Paging", "WorkflowContext" };

    /// <summary>
    /// The same names used by OwnerId and ChangedById, available here as compile-time constants.
    /// </summary>
    public const string OWNER_ASSOCIATION_NAME = "owner";
    public const string CHANGED_BY_ASSOCIATION_NAME = "changedBy";

    /// <summary>
    /// The temporary file exists only for the duration of the load: the finally block deletes it
    /// whether opening, conversion and extraction succeed or throw. IsEditable and IsSystemModule
    /// are set on the module that ExtractSystemModule returns.
    /// </summary>
    internal static IModule LoadSystemModule()
    {
      string projectFilePath = PathUtil.GetTempFileName();
      try
      {
        File.WriteAllBytes(projectFilePath, MainResources.SystemProject);
        IModule result = ExtractSystemModule(OpenProject(projectFilePath), projectFilePath);
        result.IsEditable = false;
        result.IsSystemModule = true;
        return result;
      }
      finally
      {
        File.Delete(projectFilePath);
      }
    }

    /// <summary>
    /// Each of three failures surfaces as an InvalidOperationException naming the file: the file is
    /// missing, the storage layer raises a StorageException while loading (kept as the inner
    /// exception), or ConvertProject returns false. Conversion runs in ConversionMode.ModelOnly.
    /// </summary>
    private static IProject OpenProject(string projectFilePath)
    {
      IProject systemProject = null;
      if (!File.Exists(projectFilePath))
      {
        throw new InvalidOperationException("File " + projectFilePath + " could not be found.");
      }
      try
      {
        // The loaded project is captured by the callback, because Database.Do takes a lambda and
        // the result is only available inside it.
        Database.Do(projectFilePath, false, db => systemProject = db.Load<Project>(null));
      }
      catch (StorageException ex)
      {
        throw new InvalidOperationException("File " + projectFilePath + " could not be read successfully.", ex);
      }
      if (!systemProject.ConvertProject(projectFilePath, ConversionMode.ModelOnly))
      {
        throw new InvalidOperationException("File " + projectFilePath + " could not be converted");
      }
      return systemProject;
    }

    private static IModule ExtractSystemModule(IProject project, string projectFilePath)
    {
      // Only user-category modules are searched, matched by exact name; zero matches and more than
      // one both throw the same message.
      var systemModules = project.GetModules(ModuleCategory.User).Where(m => m.Name == SYSTEM_MODULE_NAME).ToList();
      if (systemModules.Count != 1)
      {
        throw new InvalidOperationException("File " + projectFilePath + " does not contain a System module.");
      }
      // Returns what StorageUtil.MakeClone gives for the single match, passing null as its second
      // argument.
      return StorageUtil.MakeClone(systemModules[0], null);
    }

    /// <summary>
    /// The extenders run after Replicator.MakeClone, on the module it returns, and that module is
    /// what callers receive.
    /// </summary>
    internal static IModule GetRuntimeSystemModule(IProject project)
    {
      IModule result = Replicator.MakeClone(project.MySystemModule, project);
      ExtendDomainModelForRuntime(project, result);
      return result;
    }

    private static void ExtendDomainModelForRuntime(IProject project, IModule systemModule)
    {
      // Every implementation registered in the service locator receives the project and the module
      // in turn. An exception from one of them stops the loop, so later extenders do not run.
      foreach (IRuntimeSystemModuleExtender extender in DIContainer.ServiceLocator.ResolveAll<IRuntimeSystemModuleExtender>())
      {
        extender.Extend(project, systemModule);
      }
    }
  }
}
