using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices
{
    /// <summary>
    /// This spec is mostly an overview control with information of the Service it represents.
    /// It will give information regarding the last version and the details of the available services.
    /// This control can also create, edit and delete Versions of the represented service.
    /// </summary>
    public class PublishedAppServiceSpec : DefaultControlSpec
	{
        #region Fields
        private static readonly Image publishServiceIcon = Resources.box_label;
        private readonly PublishedAppService publishedAppService;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedAppServiceSpec"/> class.
        /// </summary>
        /// <param name="publishedAppService">The Service.</param>
        public PublishedAppServiceSpec(PublishedAppService publishedAppService)
        {
            this.publishedAppService = publishedAppService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Collects the UI controls for this spec and adds them to the supplied group.
        /// </summary>
        /// <param name="grp">The target group.</param>
		/// <param name="control">The UIFramework control, useful for finding and selecting documents.</param>
		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
            VersionedService latestVersion = publishedAppService.LatestVersion;

            // The header with the latest version's details is only shown when there is at least
            // one version; the versions grid is always shown.
            if (latestVersion != null)
		    {
                //  Add a table to the page, this allows for future UI changes/new controls to be more easily added. 
                TableSpec table;
                ColumnSpec subTable;

                var headerGroup = GroupBaseUtil.AddTable(grp, 0);
                // The 600-wide column holds the version box, and the 100-wide column is left empty
                // as padding.
                var headerGroupCol = headerGroup.AddColumn(600, true);
                headerGroup.AddColumn(100, false);

                var versionGrp = GroupBaseUtil.AddGroupBox(headerGroupCol, "Information of the latest version");

                table = GroupBaseUtil.AddTable(versionGrp);
                var leftCol = table.AddColumn(20, true);

                // The icon is only added when the image id resolves, so a missing image leaves the
                // column empty.
                Image img = latestVersion.ImageId.ToImage(publishedAppService);
                if (img != null)
                {
                    var image = img;
                    // The image is captured in a local so the getter returns the value resolved
                    // here.
                    GroupBaseUtil.AddFormControl(leftCol, "icon", new ImageEditController())
                        .Get(() => image)
                        .ShowLabel(false);
                }

                subTable = table.AddColumn(300, false);
                GroupBaseUtil.AddLabel(subTable, string.IsNullOrEmpty(latestVersion.Caption) ? "(no caption)" : latestVersion.Caption);
                // Add extra information to provide some user feedback
                GroupBaseUtil.AddLabel(versionGrp, string.Format("Version {0}, {1}", latestVersion.VersionNumber, latestVersion.AppServiceState));
                GroupBaseUtil.AddLabel(versionGrp, string.IsNullOrEmpty(latestVersion.Description) ? "(no description)" : latestVersion.Description);

		    }
            
            // Grid to show the existing versions, ordered by descending number to allow for easy viewing of the latest versions.
		    GroupBoxSpec versionGroup = GroupBaseUtil.AddGroupBox(grp, "Available versions");
            
            // The grid source is a lambda, so every refresh reads the current version list.
            GroupBaseUtil.AddGrid(versionGroup, "Versions", () => this.publishedAppService.VersionedServices.OrderByDescending(v => v.VersionNumber), this.InitGrid, 200).Resizable();
		}

        /// <summary>
        /// Creates the new version.
        /// </summary>
        private void CreateNewVersion()
        {
            // Creating a version is one undo step on the service.
            UndoManager.Do(this.publishedAppService, "Create new app service version", () => this.publishedAppService.CreateVersion(true));
        }

        /// <summary>
        /// Changes the existing version.
        /// </summary>
        private void EditVersion(VersionedService versiondService)
        {
            // The version is only editable while it is a Draft, which matches FocusElement in the
            // editor.
            UndoManager.Do(this.publishedAppService, "Edit version", () => this.publishedAppService.EditVersionedService(versiondService, null, versiondService.AppServiceState == AppServiceState.Draft));
        }

		/// <summary>
		/// Setups the grid.
		/// </summary>
		/// <param name="config">The config.</param>
		private void InitGrid(GridConfig<VersionedService> config)
		{
            config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.Both;
            
            // Add the buttons to the version grid
            config.AddToolCustomButton("Create version", _ => this.CreateNewVersion(), publishServiceIcon);
			config.AddToolEditButton(this.EditVersion, "Edit").DefaultButton(true);
			// The delete button asks the user first and removes the version as an undo step.
			config.AddToolDeleteButton(this.publishedAppService.DeleteVersionedService);

            // Add column definitions
			config.AddTextColumn("Version", 10, v => v.Version);
			config.AddImageColumn("Icon", 5, this.GetImage);
			config.AddTextColumn("Caption", 40, v => v.Caption);
            // Shows the number of operations, for example "4".
            config.AddTextColumn("Actions", 30, v => v.Operations.Count.ToString());
			config.AddTextColumn("Status", 20, v => v.AppServiceState.ToString());
        }

        private Image GetImage(VersionedService arg)
        {
            // Returns null when the image id does not resolve, so the cell stays empty.
            MxImage image = arg.ImageId.ApplyResolve(publishedAppService);
            if (image == null)
            {
                return null;
            }
            return image.Image;
        }
		#endregion
	}
}
