namespace Zenranix.Modeler.Integration.WebServices
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DockControls;
	using Zenranix.Modeler.Images;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Images;
	using Zenranix.Modeler.Utility.UIFramework.Controls;

	[ModelClass("WebServices", "ProvidedService", OldQualifiedNames = new[] { "WebServices$ProvidedWebService" })]
	public class PublishedAppService : PublishedServiceBase, ICustomPropertiesProvider, IDynamicImageProvider
	{
		public PublishedAppService(IFolder container, string name) : base(container, name)
		{			
		}

		public PublishedAppService(IFolder container) : this(container, string.Empty)
		{			
		}

		[ModelProperty("PublishedWebService", RetentionType.Obsolete)]
		public OldServiceBlueprint OldServiceBlueprint { get; set; }

		/// <summary>
		/// Creates a new version based on the latest version.
		/// The new version is in draft (unless there is not yet any version).
		/// If <paramref name="edit"/> is set, the creation couples a dialog that edits the version; when cancelled, the new version is not added.
		/// </summary>
		public void CreateVersion(bool edit)
		{
			VersionedService service;
			if (LatestVersion != null)
			{
				// The copy keeps the latest version's operations and settings; only its state is
				// reset so the new version can still be edited.
				service = (VersionedService)LatestVersion.GetCopy();
				service.SetAppServiceState(AppServiceState.Draft);
			}
			else
			{
				service = new VersionedService(this);
			}
			// Numbers continue from the highest existing version, so a first version gets
			// LatestVersionNumber + 1.
			service.VersionNumber = LatestVersionNumber + 1;

			// When editing is requested the version is built fully but only attached if the dialog
			// returns true; a cancelled dialog leaves no trace.
			if (edit)
			{
				// Only add the version if the user didn't cancel the EditVersionedService dialog.
				var editResult = EditVersionedService(service, null, true);
				if (editResult)
				{
					AddVersionedService(service);
				}
				
			}
			else
			{
				AddVersionedService(service);
			}
		}

		// Unlike CreateVersion, the copy keeps the state of the source version and is always
		// added.
		public VersionedService Duplicate(VersionedService versionedService)
		{
			var versionCopy = (VersionedService)versionedService.GetCopy();
			// increase version number
			versionCopy.VersionNumber = LatestVersionNumber + 1;
			AddVersionedService(versionCopy);
			return versionCopy;
		}

		public ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new PublishedAppServiceSpec(this), this);
		}

		public Image Image
		{
			get
			{
				if (LatestVersion == null)
					return null;
				// The BoxPlus image counts as no image, so the tree falls back to its default
				// icon.
				if (LatestVersion.ImageId == null || LatestVersion.ImageId.Equals(SystemModule.BoxPlusImage))
					return null;
				return LatestVersion.ImageId.ToImage(this);
			}
		}

		public override string GetHelpPageName()
		{
			return "Published+App+Services";
		}
	}
}
