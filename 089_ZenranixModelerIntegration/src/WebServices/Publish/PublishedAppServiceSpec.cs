/*
 * Lays out the editor page of a published app service. When a latest version exists, a box shows
 * its icon, caption, version number, state and description. Below it is a resizable grid of all
 * versions with create, edit and delete buttons. Create and edit run inside UndoManager.Do under a
 * named action. The grid rows come from a lambda that re-reads VersionedServices each time the
 * grid calls it.
 */
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Grids;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class PublishedAppServiceSpec : DefaultControlSpec
	{
		/// <summary>
		/// One static icon is shared by all instances for the Create version button.
		/// </summary>
		private static readonly Image publishServiceIcon = Resources.box_label;

		private readonly PublishedAppService publishedAppService;

		public PublishedAppServiceSpec(PublishedAppService publishedAppService)
		{
			this.publishedAppService = publishedAppService;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			VersionedService latestVersion = publishedAppService.LatestVersion;
			if (latestVersion != null)
			{
				var latestGroup = grp.AddTable();
				{
					var imageColumn = latestGroup.AddColumn(600, true);
					var textColumn = latestGroup.AddColumn(100, false);
					var box = imageColumn.AddGroupBox("Information of the latest version");
					var table = box.AddTable();
					var iconColumn = table.AddColumn(20, true);
					var image = latestVersion.ImageId.ToImage(publishedAppService);
					// The icon control is added only when the image id resolves; the caption
					// column is added either way.
					if (image != null)
					{
						iconColumn.AddFormControl<Image>("icon", new ImageEditController())
							.Get(() => image)
							.ShowLabel(false);
					}
					var labelColumn = table.AddColumn(300, false);
					// An empty or null caption shows the placeholder text.
					labelColumn.AddLabel(string.IsNullOrEmpty(latestVersion.Caption) ? "(no caption)" : latestVersion.Caption, FontStyle.Regular);
					// This reads, for example, "Version 3, Draft".
					box.AddLabel(string.Format("Version {0}, {1}", latestVersion.VersionNumber, latestVersion.AppServiceState), FontStyle.Regular);
					box.AddLabel(string.IsNullOrEmpty(latestVersion.Description) ? "(no description)" : latestVersion.Description, FontStyle.Regular);
				}
			}
			grp.AddGroupBox("Available versions")
				.AddGrid("Versions", () => publishedAppService.VersionedServices.OrderByDescending(v => v.VersionNumber), InitGrid)
				.Resizable();
		}

		private void CreateNewVersion()
		{
			UndoManager.Do(publishedAppService, "Create new app service version", () => { publishedAppService.CreateVersion(true); });
		}

		private void EditVersion(VersionedService versiondService)
		{
			// The last argument enables editing only for a draft version.
			UndoManager.Do(publishedAppService, "Edit version", () => { publishedAppService.EditVersionedService(versiondService, null, versiondService.AppServiceState == AppServiceState.Draft); });
		}

		private void InitGrid(GridConfig<VersionedService> config)
		{
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.All;
			config.AddToolCustomButton("Create version", _ => CreateNewVersion(), publishServiceIcon);
			config.AddToolEditButton(EditVersion).DefaultButton();
			config.AddToolDeleteButton(publishedAppService.DeleteVersionedService);

			config.AddTextColumn("Version", 10, v => v.Version);
			config.AddImageColumn("Icon", 5, this.GetImage);
			config.AddTextColumn("Caption", 40, v => v.Caption);
			// The Actions column shows the operation count, for example "4".
			config.AddTextColumn("Actions", 30, v => v.Operations.Count.ToString());
			config.AddTextColumn("Status", 20, v => v.AppServiceState.ToString());
			// "R" is the RFC 1123 date pattern.
			config.AddTextColumn("Date", 20, v => v.PublishDateTime.ToString("R"));
		}

		private Image GetImage(VersionedService arg)
		{
			MxImage image = arg.ImageId.ApplyResolve(publishedAppService);
			// An unresolved image leaves the icon cell empty.
			if (image == null) return null;
			else return image.Image;
		}
	}
}
