/*
 * Control spec for a published app service's page. It shows a summary box for the latest version,
 * when one exists, above a grid of all versions sorted by descending version number. The grid's
 * toolbar creates a new version or edits the selected one. Both changes go through UndoManager.Do
 * on the published service, so each one is a single undoable step.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public partial class PublishedAppServiceSpec : DefaultControlSpec
	{
		private static readonly Image publishServiceIcon = Icons.BoxLabel;

		private readonly PublishedAppService publishedAppService;

		public PublishedAppServiceSpec(PublishedAppService publishedAppService)
		{
			this.publishedAppService = publishedAppService;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			var latestVersion = publishedAppService.LatestVersion;

			// With no version at all, only the versions grid is built.
			if (latestVersion != null)
			{
				var outerTable = grp.AddTable();

				var versionColumn = outerTable.AddColumn(600, true);
				outerTable.AddColumn(100, false);

				var currentVersionBox = versionColumn.AddGroupBox("Information of the latest version");
				var table = currentVersionBox.AddTable();
				var col0 = table.AddColumn(20, true);
				// If the image lookup yields null, the first column stays empty.
				var iconImage = latestVersion.ImageId.ToImage(publishedAppService)?.DpiAware();
				if (iconImage != null)
				{
					col0.AddFormControl("icon", new ImageEditController())
						.Get(() => iconImage)
						.ShowLabel(false);
				}

				// Placeholders replace an empty or null caption and description, so the box never
				// shows a blank line.
				table.AddColumn(300, false).AddLabel(string.IsNullOrEmpty(latestVersion.Caption) ? "(no caption)" : latestVersion.Caption);
				currentVersionBox.AddLabel(string.Format("Version {0}, {1}", latestVersion.VersionNumber, latestVersion.AppServiceState));
				currentVersionBox.AddLabel(string.IsNullOrEmpty(latestVersion.Description) ? "(no description)" : latestVersion.Description);
			}

			// Rows come from a lambda that sorts on every call; for versions 1, 2 and 3 it yields
			// 3, 2, 1.
			grp
				.AddGroupBox("Available versions")
				.AddGrid("Versions", () => publishedAppService.VersionedServices.OrderByDescending(v => v.VersionNumber), InitGrid, 200)
				.Resizable(true);
		}

		/// <summary>
		/// Versions, newest first; a new version is created from the latest one and appears at the
		/// top after the rebuild.
		/// </summary>
		private void InitGrid(IEtoGridConfig<VersionedService> config)
		{
			config.FullRowSelect = true;
			config.MultiSelect = false;
			config.RowHeadersVisible = false;
			config.ShowToolbar = true;
			config.EditOnEnter = true;

			config.AddToolCustomButton("New version", _ => CreateNewVersion());
			config.AddToolEditButton(EditVersion);

			config.AddTextColumn("Version", 60, v => v.VersionNumber.ToString());
			config.AddTextColumn("Caption", 200, v => v.Caption);
			config.AddTextColumn("Description", 300, v => v.Description);
		}

		private void CreateNewVersion()
		{
			// When CanCreateVersion refuses, the refusal is logged as an existing draft and
			// nothing is changed.
			if (!publishedAppService.CanCreateVersion())
			{
				Log.Error("Unable to create a new app service version when a draft version already exists.");
				return;
			}

			UndoManager.Do(publishedAppService, "Create new app service version", () => publishedAppService.CreateVersion(true));
		}

		private void EditVersion(VersionedService versiondService)
		{
			// Null is passed for the operation, and the last argument is true only when the
			// version is a draft.
			UndoManager.Do(publishedAppService, "Edit version", () => publishedAppService.EditVersionedService(versiondService, null, versiondService.AppServiceState == AppServiceState.Draft));
		}
	}
}
