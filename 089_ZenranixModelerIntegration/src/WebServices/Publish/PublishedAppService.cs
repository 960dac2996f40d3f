/*
 * Represents a published app service document that keeps a series of versioned services. Its
 * methods add new versions numbered one above the latest, by copying the latest version into a new
 * draft or starting a fresh one. The document's image is derived from the latest version, and its
 * properties are exposed through a custom descriptor.
 */
using System.ComponentModel;
using System.Drawing;
using Zenranix.Modeler.Agents.Editor.Forms.Entity;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Descriptors;
using Zenranix.Modeler.Storage.Persistence;
using Zenranix.Modeler.DockControls;
namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    [ModelClass("WebServices", "ProvidedService", OldQualifiedNames = new string[] { "WebServices$ProvidedWebService" })]
    public class PublishedAppService : PublishedServiceBase, ICustomPropertiesProvider, IDynamicImageProvider
    {
        [ModelProperty("PublishedWebService", RetentionType.Private)]
        public OldServiceBlueprint OldServiceBlueprint
        {
            get;
            set;
        }

        public PublishedAppService(IFolder container, string name) :
            base(container, name)
        {
        }

        public PublishedAppService(IFolder container) :
            this(container, "")
        {
        }

        public void CreateVersion(bool edit)
        {
            // When a latest version exists, the new one copies it and is set back to Draft;
            // otherwise it starts empty for this service.
            VersionedService newVersion;
            if (LatestVersion != null)
            {
                newVersion = (VersionedService)LatestVersion.GetCopy();
                newVersion.AppServiceState = AppServiceState.Draft;
            }
            else
            {
                newVersion = new VersionedService(this);
            }

            // For example, with a latest version number of 3 the new version gets 4.
            newVersion.VersionNumber = LatestVersionNumber + 1;
            newVersion.PublishDateTime = System.DateTime.Now;
            if (edit)
            {
                // With editing, the version is added only if EditVersionedService reports it was
                // saved, so a cancelled edit leaves the list unchanged.
                bool saved = EditVersionedService(newVersion, null, true);
                if (saved)
                {
                    AddVersionedService(newVersion);
                }
            }
            else
            {
                AddVersionedService(newVersion);
            }
        }

        // Copies the given version as it is, apart from a new number one above the latest, without
        // resetting its state or publish time.
        public VersionedService Duplicate(VersionedService versionedService)
        {
            VersionedService newVersion = (VersionedService)versionedService.GetCopy();
            newVersion.VersionNumber = LatestVersionNumber + 1;
            AddVersionedService(newVersion);
            return newVersion;
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            // Wraps the service in a PublishedAppServiceSpec, so the property grid works on that
            // object rather than on this class directly.
            return PropertiesControl.GetCustomTypeDescriptor(new PublishedAppServiceSpec(this), this);
        }

        public Image Image
        {
            get
            {
                // Returns null when there is no latest version, or when its image id is missing or
                // equals SystemModule.BoxPlusImage.
                if (LatestVersion == null)
                {
                    return null;
                }

                if (LatestVersion.ImageId == null || LatestVersion.ImageId.Equals(SystemModule.BoxPlusImage))
                {
                    return null;
                }

                // Override the default icon for web service documents.
                return ImageUtil.ToImage(LatestVersion.ImageId, this);
            }
        }

        public override string GetHelpPageName()
        {
            return "Published+App+Services";
        }
    }
}
