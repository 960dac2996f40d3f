/*
 * Provides fixed identifiers for entities, attributes, associations, module roles and images of
 * the module named "System", and builds a runtime copy of a project's system module.
 * GetRuntimeSystemModule clones the project's system module and then passes that clone to every
 * IRuntimeSystemModuleExtender the service locator resolves. The extenders act on the clone rather
 * than on the module the project returns. Most identifiers are static readonly fields built from
 * ModuleId or from an entity identifier declared earlier in the class.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects.Modules;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects
{
	public static class SystemModule
	{
		/// <summary>
		/// Every identifier below hangs off this name through ModuleId, so changing it moves all of
		/// them to another module.
		/// </summary>
		public const string SYSTEM_MODULE_NAME = "System";

		/// <summary>
		/// Each call makes a new clone and runs all extenders again, so callers get a separate copy
		/// per call.
		/// </summary>
		internal static IModule GetRuntimeSystemModule(IProject project)
		{
			IModule runtimeSystemModule = Replicator.MakeClone<IModule>(project.GetSystemModule(), project);
			// Extension runs after cloning, so extenders only ever see the copy.
			ExtendDomainModelForRuntime(project, runtimeSystemModule);
			return runtimeSystemModule;
		}

		/// <summary>
		/// Extenders run in the order the container returns them and all work on the same module,
		/// so later ones see earlier changes. With none registered, the clone stays as cloned.
		/// </summary>
		private static void ExtendDomainModelForRuntime(IProject project, IModule systemModule)
		{
			IEnumerable<IRuntimeSystemModuleExtender> allExtenders = DIContainer.ServiceLocator.ObsoleteResolveAll<IRuntimeSystemModuleExtender>();
			foreach (IRuntimeSystemModuleExtender extender in allExtenders)
			{
				extender.Extend(project, systemModule);
			}
		}

		/// <summary>
		/// Static readonly fields are initialized in textual order, so ModuleId must stay above
		/// every field that uses it. Moving a parent identifier below its children would leave them
		/// built from null.
		/// </summary>
		public static readonly ModuleIdentifier ModuleId = new ModuleIdentifier(SYSTEM_MODULE_NAME);
		public static readonly EnumerationIdentifier DeviceTypeId = new EnumerationIdentifier(ModuleId, "DeviceType");
		public static readonly EntityIdentifier FileDocumentId = new EntityIdentifier(ModuleId, "FileDocument");
		/// <summary>
		/// Attribute identifiers take their entity identifier as parent, e.g. FileID under
		/// FileDocumentId declared just above.
		/// </summary>
		public static readonly AttributeIdentifier FileDocumentFileIDId = new AttributeIdentifier(FileDocumentId, "FileID");
		public static readonly EntityIdentifier ImageId = new EntityIdentifier(ModuleId, "Image");
		public static readonly AttributeIdentifier FileDocumentNameId = new AttributeIdentifier(FileDocumentId, "Name");
		public static readonly AttributeIdentifier FileDocumentContentsId = new AttributeIdentifier(FileDocumentId, "Contents");
		public static readonly AttributeIdentifier FileDocumentHasContentsId = new AttributeIdentifier(FileDocumentId, "HasContents");
		public static readonly AttributeIdentifier ImagePublicThumbnailPathId = new AttributeIdentifier(ImageId, "PublicThumbnailPath");
		public static readonly AttributeIdentifier FileDocumentDeleteAfterDownloadId = new AttributeIdentifier(FileDocumentId, "DeleteAfterDownload");
		public static readonly AttributeIdentifier FileDocumentSizeId = new AttributeIdentifier(FileDocumentId, "Size");
		public static readonly AttributeIdentifier ImageEnableCachingId = new AttributeIdentifier(ImageId, "EnableCaching");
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
		public static readonly EntityIdentifier ODataResponse = new EntityIdentifier(ModuleId, "ODataResponse");
		public static readonly EntityIdentifier ConsumedODataConfiguration = new EntityIdentifier(ModuleId, "ConsumedODataConfiguration");
		public static readonly EntityIdentifier UserRoleId = new EntityIdentifier(ModuleId, "UserRole");
		/// <summary>
		/// Built from UserId, declared earlier in the class, so these lines depend on that field
		/// staying above them.
		/// </summary>
		public static readonly AttributeIdentifier UserNameId = new AttributeIdentifier(SystemModule.UserId, "Name");
		public static readonly AttributeIdentifier UserFailedLoginsId = new AttributeIdentifier(SystemModule.UserId, "FailedLogins");
		/// <summary>
		/// UserRoleId is declared directly above, which keeps this initializer valid.
		/// </summary>
		public static readonly AttributeIdentifier UserRoleModelGuidId = new AttributeIdentifier(UserRoleId, "ModelGUID");
		/// <summary>
		/// Shares the name "User" with the entity UserId but is a module role identifier, so the
		/// two do not clash.
		/// </summary>
		public static readonly ModuleRoleIdentifier UserModuleRoleId = new ModuleRoleIdentifier(ModuleId, "User");
		public static readonly ModuleRoleIdentifier AdministratorModuleRoleId = new ModuleRoleIdentifier(ModuleId, "Administrator");
		public static readonly EntityIdentifier LanguageId = new EntityIdentifier(ModuleId, "Language");
		public static readonly EntityIdentifier UserLimitationId = new EntityIdentifier(ModuleId, "UserLimitation");
		/// <summary>
		/// The names here match OWNER_ASSOCIATION_NAME and CHANGED_BY_ASSOCIATION_NAME below;
		/// editing one set without the other makes them differ.
		/// </summary>
		public static readonly AssociationIdentifier OwnerId = new AssociationIdentifier(ModuleId, "owner");
		public static readonly AssociationIdentifier ChangedById = new AssociationIdentifier(ModuleId, "changedBy");
		public static readonly AssociationIdentifier UserRolesId = new AssociationIdentifier(ModuleId, "UserRoles");
		public static readonly AssociationIdentifier UserLanguageId = new AssociationIdentifier(ModuleId, "User_Language");
		public static readonly AssociationIdentifier UserTimeZoneId = new AssociationIdentifier(ModuleId, "User_TimeZone");
		/// <summary>
		/// Image identifiers take this collection as parent rather than ModuleId directly.
		/// </summary>
		public static readonly ImageCollectionIdentifier SystemImages = new ImageCollectionIdentifier(ModuleId, "Images");
		public static readonly ImageIdentifier BoxPlusImage = new ImageIdentifier(SystemImages, "Box_plus");
		public static readonly ImageIdentifier HammerImage = new ImageIdentifier(SystemImages, "Hammer");
		public static readonly EntityIdentifier PagingId = new EntityIdentifier(ModuleId, "Paging");
		/// <summary>
		/// PageNumber hangs off PagingId, the entity declared just above.
		/// </summary>
		public static readonly AttributeIdentifier PageNumberId = new AttributeIdentifier(PagingId, "PageNumber");


		/// <summary>
		/// These strings duplicate the names passed to OwnerId and ChangedById.
		/// </summary>
		public const string OWNER_ASSOCIATION_NAME = "owner";
		public const string CHANGED_BY_ASSOCIATION_NAME = "changedBy";
		/// <summary>
		/// Holds bare entity names without a module prefix; the four match the names used for
		/// UserId, FileDocumentId, ImageId and PagingId.
		/// </summary>
		public static readonly string[] SpecializationWhiteList = new string[]
		{
			"User",
			"FileDocument",
			"Image",
			"Paging"
		};
	}
}
