/*
 * A deprecated app service document that holds a series of versioned services. A new version is
 * either copied from the latest one and reset to draft and non-optional, or created empty. It is
 * then numbered one past the latest and added, and when editing is requested it is added only if
 * the edit step succeeds. The latest version's image id drives both image properties, and Check
 * adds a deprecation problem before running the base checks.
 */
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using DD = System.Drawing;
using Eto.Drawing;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("WebServices", "ProvidedService")]
    public class PublishedAppService : PublishedServiceBase, ICustomPropertiesProvider
    {
        public PublishedAppService(IFolder container, string name) : base(container, name)
        {
        }

        [UsedImplicitly]
        public PublishedAppService(IFolder container) : base(container, "")
        {
        }

        public override string OperationTypeName => "Action";

        /// <summary>
        /// Blocks a new version while the latest one is still a draft; with no versions at all,
        /// creation is allowed. CreateVersion does not call this itself.
        /// </summary>
        public bool CanCreateVersion() 
        {
            // Can create version if there is no latest version or it is not a draft
            return this.LatestVersion == null || !this.LatestVersion.IsDraft;
        }

        public void CreateVersion(bool edit)
        {
            VersionedService newVersion;
            
            // Create a version copy based on the latest version
            if (this.LatestVersion != null)
            {
                newVersion = this.LatestVersion.GetCopy();
                newVersion.SetAppServiceState(AppServiceState.Draft);
                newVersion.SetToNonOptional(); // Make sure new versions are by default new optional has optional false
            }
            else
            {
                
                newVersion = new VersionedService(this, false); 
            }

            // For example, with LatestVersionNumber 3 the new version gets 4, whether it was
            // copied or created fresh.
            newVersion.VersionNumber = this.LatestVersionNumber + 1;

            if (edit)
            {
                // When editing, the version is added only if EditVersionedService returns true;
                // otherwise it is dropped.
                if (this.EditVersionedService(newVersion))
                {
                    this.AddVersionedService(newVersion);
                }
            }
            else
            {
                this.AddVersionedService(newVersion);
            }
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            ViewParameters viewParameters = new ViewParameters();
            viewParameters.AddParameter("PublishedAppService", this);
            return (ICustomTypeDescriptor)ViewFactory.CreateView(ViewType.PublishedAppServiceProperties, viewParameters);
        }

        public DD.Image Image
        {
            get
            {
                // No latest version, no image id, or the BoxPlus system image each give null
                // instead of an image.
                if (this.LatestVersion == null || this.LatestVersion.ImageId == null || this.LatestVersion.ImageId.Equals(SystemModule.BoxPlusImage))
                {
                    return null;
                }
                return ImageUtil.ToImage(this.LatestVersion.ImageId, this);
            }
        }

        [CanBeNull]
        public Image EtoImage
        {
            get
            {
                if (this.LatestVersion == null || this.LatestVersion.ImageId == null || this.LatestVersion.ImageId.Equals(SystemModule.BoxPlusImage))
                {
                    return null;
                }
                return EtoImageUtil.ToEtoImage(this.LatestVersion.ImageId, this);
            }
        }

        public override string GetHelpPageName()
        {
            return "published-app-services";
        }

        public override void Check(IProblems problems)
        {
            // Added on every check, ahead of the problems from the base class.
            problems.LegacyAddDeprecation("App services are deprecated. Please use a web service instead.").At(this);
            base.Check(problems);
        }
    }
}
