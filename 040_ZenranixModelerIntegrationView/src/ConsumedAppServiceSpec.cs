/*
 * Lays out the editor content for a consumed app service: a General information box with icon,
 * caption, version and description, then Actions, Settings and Publisher Documentation tabs. The
 * Actions grid lists the service's actions; each row opens an AppServiceActionForm dialog from its
 * View button and offers a Find usages context item. Settings holds the same location and timeout
 * editing as ConsumedAppServiceGridSpec, plus a display-only authentication choice. Values that
 * steer the layout are read once, while controls are collected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration.View
{
    public class ConsumedAppServiceSpec : DefaultControlSpec
    {
        private readonly IConsumedAppService consumedAppService;

        public ConsumedAppServiceSpec(IConsumedAppService consumedAppService)
        {
            this.consumedAppService = consumedAppService;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            TableSpec rightSide = grp.AddTable();
            ColumnSpec generalInfo = rightSide.AddColumn(600);
            ColumnSpec feedback = rightSide.AddColumn(100, false);
            GroupBoxSpec grpPublishInfo = generalInfo.AddGroupBox("General information");

            TableSpec table = grpPublishInfo.AddTable();

            ColumnSpec iconColumn = table.AddColumn(20);
            // DpiAware runs only when the service has an Image; without one, no icon control is
            // added and the icon column stays empty.
            Image inventory = consumedAppService.Image?.DpiAware();
            if (inventory != null)
            {
                iconColumn.AddFormControl("icon", new ImageEditController())
                    .Get(() => inventory)
                    .ShowLabel(false);
            }

            ColumnSpec nameColumn = table.AddColumn(300, false);
            nameColumn.AddLabel(consumedAppService.Caption);

            grpPublishInfo.AddLabel($"Version {consumedAppService.Version}");
            grpPublishInfo.AddLabel(consumedAppService.Description);

            // The MSD version label appears only when ModelerGui has experimental features
            // switched on.
            if (ModelerGui.Instance.IncludeExperimentalFeatures)
            {
                grpPublishInfo.AddLabel($"MSD Version {consumedAppService.Msd.Version.Version}");
            }

            TabControlSpec tabControl = grp.AddTabControl();
            TabPageSpec contents = tabControl.AddTabPage("Actions");
            contents.AddLabel("This App Service contains these actions and can be used in your microflows.");
            contents.AddGrid("Microflows", () => consumedAppService.Actions, InitGrid, 300)
                .ShowLabel(false)
                .Resizable();

            TabPageSpec settings = tabControl.AddTabPage("Settings");
            GroupBoxSpec configGroup = settings.AddGroupBox("Configuration");
            configGroup.AddRadioButtonsEnum<AppServiceLocationEnum>("Location")
                .Get(() => consumedAppService.AppServiceLocation)
                .Set(v => consumedAppService.SetAppServiceLocation(v));

            switch (consumedAppService.AppServiceLocation)
            {
                case AppServiceLocationEnum.Constant:
                    // The suggested constant name is the service name plus 'Location', for example
                    // 'ShopServiceLocation' for a service named ShopService; InitConstant fills in
                    // its type and default.
                    configGroup.AddIdentifierSelector<ConstantIdentifier, Constant>(consumedAppService, "Constant",
                        constant => CommonSelectors.SelectDocument(consumedAppService, constant, true,
                            consumedAppService.Name + "Location", InitConstant))
                        .Get(() => consumedAppService.LocationConstantId)
                        .Set(v => consumedAppService.SetLocationConstantId(v));
                    break;
                case AppServiceLocationEnum.Parameter:
                    // The Parameter case shows the fixed text 'AppServiceLocation', not a value
                    // from the service.
                    configGroup.AddTextBox("Parameter name")
                        .Get(() => string.Format("AppServiceLocation"));
                    break;
                default:
                    configGroup.AddTextBox("URL").Get(() => consumedAppService.Location);
                    break;
            }

            GroupBoxSpec authenticationGroup = settings.AddGroupBox("Authentication");
            // The list offers every HeaderAuthentication value except Custom. The group is not
            // editable, so it only shows the service's current setting.
            List<HeaderAuthentication> headerAuthentications = Utility.EnumUtil.GetValues<HeaderAuthentication>();

            headerAuthentications.Remove(HeaderAuthentication.Custom);

            authenticationGroup.AddRadioButtons("Authentication", headerAuthentications, Utility.EnumUtil.GetCaption, true)
                .Get(() => consumedAppService.HeaderAuthentication)
                .Editable(false);

            GroupBoxSpec timeOutGroup = settings.AddGroupBox("Timeout");
            timeOutGroup.AddRadioButtonsBool("Use timeout on actions")
                .Get(() => consumedAppService.UseTimeOut)
                .Set(v => consumedAppService.SetUseTimeOut(v));

            // The field is added unconditionally; only its editable state follows UseTimeOut, as
            // read when the controls are collected.
            timeOutGroup.AddNumericUpDown("Timeout (s)", 1, int.MaxValue)
                .Get(() => consumedAppService.TimeOut)
                .Set(v => consumedAppService.SetTimeOut(v))
                .Editable(consumedAppService.UseTimeOut);

            TabPageSpec documentation = tabControl.AddTabPage("Publisher Documentation");
            documentation.AddMultilineTextBox("Publisher Documentation", 10, readOnly: true)
                .Get(() => !string.IsNullOrEmpty(consumedAppService.MsdDocumentation)
                    ? consumedAppService.MsdDocumentation
                    : "(no documentation)").ShowLabel(false);
        }

        /// <summary>
        /// Prepares a constant as a String whose default value is the service's current Location,
        /// and returns true.
        /// </summary>
        private bool InitConstant(IConstant constant)
        {
            constant.DataType = DataType.String;
            constant.DefaultValue = consumedAppService.Location;
            return true;
        }

        /// <summary>
        /// The View button opens AppServiceActionForm for the row's action. The icon column
        /// converts the action's Image to an Eto image and passes null when the action has none.
        /// </summary>
        private void InitGrid(Controls.Grids.IEtoGridConfig<IAppServiceAction> config)
        {
            config.AddToolEditButton(
                    (IAppServiceAction a) => DialogUtils.ShowDialog(new AppServiceActionForm(a)))
                .Caption("View");

            config.AddImageColumn("Icon", 10, (IAppServiceAction a) => a.Image?.ToEtoImage());
            config.AddTextColumn("Name", 40, a => a.Name);
            config.AddTextColumn("Description", 100, a => a.Description);

            // Hooks the handler that adds Find usages to each row's context menu.
            config.ContextMenuShowing += RowContextMenuShowing;
        }

        /// <summary>
        /// Adds a Find usages item for the row's action. IUsageFinder is resolved from the service
        /// locator on each click, not when the menu is built.
        /// </summary>
        private void RowContextMenuShowing(IAppServiceAction appServiceAction, List<Eto.Forms.ToolItem> items)
        {
            var itemFindUsages = new Eto.Forms.ButtonToolItem { Text = "Find usages" };
            itemFindUsages.Click += delegate { Utility.DIContainer.ServiceLocator.Resolve<IUsageFinder>().FindUsages(appServiceAction); };
            items.Add(itemFindUsages);
        }
    }
}
