/*
 * Lays out the full editor for a consumed app service. A General information block shows the
 * optional icon, caption, version and description, followed by tabs for actions, settings and the
 * publisher's documentation. The Settings tab repeats the property grid's location logic. The
 * timeout box here, however, is always present and is editable only if UseTimeOut was true at
 * build time. The action grid opens an AppServiceActionForm per row and offers a Find usages
 * context-menu entry. All bindings read and write the consumed service object directly.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Constants;

namespace Zenranix.Modeler.Integration
{
	public class ConsumedAppServiceSpec : DefaultControlSpec
	{
		private readonly ConsumedAppService consumedAppService;

		public ConsumedAppServiceSpec(ConsumedAppService consumedAppService)
		{
			this.consumedAppService = consumedAppService;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			var generalInformation = GroupUtil.AddTable(grp);
			// The outer table has a 600-wide main column for the information box and a 100-wide
			// second column in which nothing is placed.
			var column = generalInformation.AddColumn(600, true);
			generalInformation.AddColumn(100);
			var generalInfo = GroupUtil.AddGroupBox(column, "General information");
			var imageTable = GroupUtil.AddTable(generalInfo);
			var imageColumn = imageTable.AddColumn(20, true);
			// The image is read once. The icon control is added only when it is non-null, and its
			// getter returns this captured value.
			var image = consumedAppService.Image;
			if (image != null)
				GroupUtil.AddFormControl(imageColumn, "icon", new ImageEditController()).Get(() => image)
					.ShowLabel(false);
			var textColumn = imageTable.AddColumn(300);
			GroupUtil.AddLabel(textColumn, consumedAppService.Caption);
			GroupUtil.AddLabel(generalInfo, string.Format("Version {0}", consumedAppService.Version));
			GroupUtil.AddLabel(generalInfo, consumedAppService.Description);
			// The MSD version line appears only when the modeler includes experimental features.
			if (ModelerGui.Instance.IncludeExperimentalFeatures)
				GroupUtil.AddLabel(generalInfo, string.Format("MSD Version {0}", consumedAppService.Msd.Version.Version));
			var tabControl = GroupUtil.AddTabControl(grp);

			var actionsPage = tabControl.AddTabPage("Actions");
			actionsPage.AddLabel("This App Service contains these actions and can be used in your microflows.");
			var microflowsGroup = actionsPage.AddGrid("Microflows", () => consumedAppService.Actions, InitGrid, 300)
				.ShowLabel(false)
				.Resizable(true);

			var configPage = tabControl.AddTabPage("Settings");
			var configuration = configPage.AddGroupBox("Configuration");
			configuration.AddRadioButtonsEnum<AppServiceLocationEnum>("Location").Get(() => consumedAppService.AppServiceLocation).Set(v => consumedAppService.AppServiceLocation = v);

			// This branch runs once at build time, so only the control matching the current
			// location is created.
			switch (consumedAppService.AppServiceLocation)
			{
				case AppServiceLocationEnum.Constant:
					// The name passed for a new constant is the service name plus "Location";
					// InitConstant fills in its type and default.
					configuration.AddIdentifierSelector<ConstantIdentifier, Constant>(consumedAppService, "Constant", constant => CommonSelectors.SelectDocument(consumedAppService, constant, true, consumedAppService.Name + "Location", InitConstant, ModuleCategory.ExecutionEnvironment))
						.Get(() => consumedAppService.LocationConstantId).Set(v => consumedAppService.LocationConstantId = v);
					break;

				case AppServiceLocationEnum.ParameterOnCall:
					// Shows the fixed text AppServiceLocation; the format string has no
					// placeholders.
					configuration.AddTextBox("Parameter name").Get(() => string.Format("AppServiceLocation"));
					break;

				default:
					configuration.AddTextBox("URL").Get(() => consumedAppService.Location);
				break;
			}
			var authentication = configPage.AddGroupBox("Authentication");
			// The choices are every HeaderAuthentication value except Basic, captioned by
			// EnumUtil.GetCaption. There is no setter, and Editable(false) makes the field display
			// only.
			var options = Utility.EnumUtil.GetValues<HeaderAuthentication>();
			options.Remove(HeaderAuthentication.Basic);
			authentication.AddRadioButtons(
				"Authentication",
				options,
				Utility.EnumUtil.GetCaption)
				.Get(() => consumedAppService.HeaderAuthentication)
				.Editable(false);

			var timeout = configPage.AddGroupBox("Timeout");
			timeout.AddRadioButtonsBool("Use timeout on actions", "Yes", "No", is2ArgumentClass: false, defaultOption: 0)
				.Get(() => consumedAppService.UseTimeOut).Set(v => consumedAppService.UseTimeOut = v);

			// Editable reads UseTimeOut once, when the controls are built.
			timeout.AddNumericUpDown("Timeout (s)", 1, int.MaxValue).Get(() => consumedAppService.TimeOut).Set(v => consumedAppService.TimeOut = v)
				.Editable(consumedAppService.UseTimeOut);

			var documentationPage = tabControl.AddTabPage("Publisher Documentation");
			// A null or empty MsdDocumentation is shown as (no documentation).
			documentationPage.AddMultilineTextBox("Publisher Documentation", 10).Get(
				() => string.IsNullOrEmpty(consumedAppService.MsdDocumentation) ? "(no documentation)" : consumedAppService.MsdDocumentation).ShowLabel(false);
		}

		/// <summary>
		/// Makes the constant a string whose default is the current Location, and reports true.
		/// </summary>
		private bool InitConstant(IConstant constant)
		{
			constant.DataType = DataType.String;
			constant.DefaultValue = consumedAppService.Location;
			return true;
		}

		private void InitGrid(GridConfig<IAppServiceAction> config)
		{
			// The row button, captioned View, opens that action's form as a dialog.
			config.AddToolEditButton(a => new AppServiceActionForm(a).ShowDialog(), "Edit")
				.Caption("View");
			config.AddImageColumn("Icon", 10, a => a.Image);
			config.AddTextColumn("Name", 40, a => a.Name);
			config.AddTextColumn("Description", 100, a => a.Description);

			// Each context menu request on a row is passed to RowContextMenuShowing with that
			// row's action.
			config.ContextMenuShowing += RowContextMenuShowing;
		}

		private void RowContextMenuShowing(IAppServiceAction appServiceAction, List<ToolStripItem> items)
		{
			// The added item runs a new UsageFinder on the clicked action.
			items.Add(new ToolStripMenuItem("Find usages", Resources.FindAllReferences,
							  (s, e) => new UsageFinder().FindUsages(appServiceAction)));
		}

	}
}
