/*
 * Builds the read-only overview and settings panel for one consumed app service. CollectControls
 * lays out a general-information box, then a tab control with Actions, Settings and Documentation
 * pages, reading every value from the wrapped service through getter lambdas. Only the location
 * choice and the location constant write back to the service. InitGrid configures the actions
 * grid, and RowContextMenuShowing adds a per-row "Find usages" item. InitConstant prepares any new
 * constant created from the location selector.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.AppServices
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
            // The outer table gets a wide 600-unit left column for the information box and a
            // narrow 100-unit second column that stays empty.
            var table = grp.AddTable();
            var left = table.AddColumn(600, true);
            table.AddColumn(100, false);
            var generalInfoGroup = left.AddGroupBox("General information");

            var infoTable = generalInfoGroup.AddTable();
            var iconColumn = infoTable.AddColumn(20, true);
            var iconImage = consumedAppService.Image;
            // The icon column is always created, but the image control is added only when the
            // service has an image, so a service without one shows just its caption.
            if (iconImage != null)
                iconColumn.AddFormControl("icon", new ImageEditController()).Get(() => iconImage).ShowLabel(false);
            var textColumn = infoTable.AddColumn(300);
            textColumn.AddLabel(consumedAppService.Caption, 0, FontStyle.Regular);
            generalInfoGroup.AddLabel(string.Format("Version {0}", consumedAppService.Version), 0);
            generalInfoGroup.AddLabel(consumedAppService.Description, 0);
            // MSD version is shown only while the modeler runs with experimental features enabled.
            if (ModelerGui.Instance.IncludeExperimentalFeatures)
            {
                generalInfoGroup.AddLabel(string.Format("MSD Version {0}", consumedAppService.MsdVersion), 0);
            }
            var tabControl = grp.AddTabControl();
            var tabActions = tabControl.AddTabPage("Actions");
            tabActions.AddLabel("This App Service contains these actions and can be used in your microflows.", 0);
            // Actions are fetched lazily through the lambda, and each row is configured by
            // InitGrid.
            tabActions.AddGrid("Microflows", () => consumedAppService.Actions, InitGrid, 300).ShowLabel(false).Resizable();
            var tabSettings = tabControl.AddTabPage("Settings");
            var configSettings = tabSettings.AddGroupBox("Configuration");

            configSettings.AddRadioButtonsBool("Override location", "Yes", "No", false, 0).
                Get(() => consumedAppService.UseLocationConstant).Set(v => consumedAppService.UseLocationConstant = v);

            // Which control is built depends on UseLocationConstant when the controls are
            // collected: a constant selector when it is true, otherwise a location text box with
            // only a getter.
            if (consumedAppService.UseLocationConstant)
            {
                // The selector can create a new constant named after the service plus "Location",
                // for example "WeatherLocation" for a service named "Weather". InitConstant
                // initialises it.
                configSettings.AddIdentifierSelector<ConstantIdentifier, Constant>(consumedAppService, "Constant",
                    constant => CommonSelectors.SelectDocument(consumedAppService, constant, true,
                        consumedAppService.Name + "Location", InitConstant)).Get(() => consumedAppService.LocationConstantId).Set(v => consumedAppService.LocationConstantId = v);
            }
            else
            {
                configSettings.AddTextBox("Location").Get(() => consumedAppService.Location);
            }

            var authGroup = tabSettings.AddGroupBox("Authentication");
            // Custom is removed from the offered choices, and the control is not editable, so it
            // only displays the service's current header authentication.
            var auths = EnumUtil.GetValues<HeaderAuthentication>();
            auths.Remove(HeaderAuthentication.Custom);
            authGroup.AddRadioButtons("Authentication", auths, EnumUtil.GetCaption, true).Get(() => consumedAppService.HeaderAuthentication).Editable(false);

            var tabDocumentation = tabControl.AddTabPage("Documentation");
            // A null or empty documentation string is replaced with a placeholder so the text box
            // is never blank.
            tabDocumentation.AddMultilineTextBox("documentation", 10).Get(
                () => string.IsNullOrEmpty(consumedAppService.Msd.Metadata.Documentation)
                          ? "(no documentation)"
                          : consumedAppService.Msd.Metadata.Documentation).ShowLabel(false);
        }

        /// <summary>
        /// Makes a newly created location constant a string whose default is the service's current
        /// location, so switching to a constant keeps the same endpoint. Returning true accepts the
        /// constant.
        /// </summary>
        private bool InitConstant(Constant constant)
        {
            constant.DataType = DataType.String;
            constant.DefaultValue = this.consumedAppService.Location;

            return true;
        }

        private void InitGrid(GridConfig<IAppServiceAction> config)
        {
            // The edit button is captioned "View" and opens a modal ViewActionForm for the row's
            // action.
            config.AddToolEditButton(a => new ViewActionForm(a).ShowDialog(), "Edit").Caption("View");
            config.AddImageColumn("Icon", 10, a => a.Image);
            config.AddTextColumn("Caption", 40, a => a.Caption);
            config.AddTextColumn("Description", 100, a => a.Description);

            // Subscribes so each row's context menu is built by RowContextMenuShowing.
            config.ContextMenuShowing += RowContextMenuShowing;
        }

        private void RowContextMenuShowing(IAppServiceAction appServiceAction, List<System.Windows.Forms.ToolStripItem> items)
        {
            // Adds a "Find usages" entry that searches for references to this row's action.
            items.Add(new System.Windows.Forms.ToolStripMenuItem("Find usages",
                                     (System.Drawing.Image)Zenranix.Modeler.Properties.Resources.FindAllReferences,
                                     (s, e) => new UsageFinder().FindUsages(appServiceAction)));
        }
    }
}
