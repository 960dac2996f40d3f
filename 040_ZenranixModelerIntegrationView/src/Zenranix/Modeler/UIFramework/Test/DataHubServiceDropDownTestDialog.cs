/*
 * Test form that shows several template buttons, summary cards for hub services, and a service
 * drop-down. `CollectControls` runs again whenever the form rebuilds. The chosen drop-down item is
 * kept in `SelectedService` between rebuilds, so a new selection updates a details box. Button
 * actions resolve dialog services from the service locator when they are clicked.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Integration.View.DataHub;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Gui;
using System;
using System.Collections.Generic;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class DataHubServiceDropDownTestDialog : DefaultFormSpec
    {
        public override string Title => "TemplateButton & DataHubServiceDropDown Demo";

        /// <summary>
        /// Survives `RebuildContents`, because the form object persists while its controls are
        /// recreated. This is how the selection outlives each rebuild.
        /// </summary>
        DataHubServiceDropDownModel SelectedService { get; set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Adds the same plain template button twice, first fixed-size and then resizable, so
            // the two layouts can be compared.
            AddTemplateButton(grp, false);
            AddTemplateButton(grp, true);
            // The four summary variants cover a non-production environment, production without the
            // info icon, and production with the icon under two environment names.
            AddTemplateButtonWithDataHubServiceContentControl(grp, "Acceptance", EnvironmentType.NonProduction, false);
            AddTemplateButtonWithDataHubServiceContentControl(grp, "Production", EnvironmentType.Production, false);
            AddTemplateButtonWithDataHubServiceContentControl(grp, "Production", EnvironmentType.Production, true);
            AddTemplateButtonWithDataHubServiceContentControl(grp, "Production-US", EnvironmentType.Production, true);
            AddDataHubServiceDropDown(grp, uiForm);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // This button's action only shows an informational message and does not close the
            // dialog.
            yield return new ActionButton("Default", () => Dialogs.Info($"The default button should be focused when the dialog is opened. Also, it will not close the dialog, and should be left-aligned on macOS, whereas the 'Close' button should be right-aligned."), true);
            yield return new OkButton("OK", true, false, true, true);
            yield return new CancelButton("Cancel", true, false, true, false);
        }

        private static void AddTemplateButton(IGroup grp, bool isResizable)
        {
            // `IDialogs` is resolved inside the lambda, so the lookup happens on each click rather
            // than when the control is built.
            var templateButtonViewModel = new TemplateButtonViewModel(EtoIcons.FileUpload, () => DIContainer.ServiceLocator.Resolve<IDialogs>().Error($"Action"));

            // `AddUserControl` receives a factory, so the control is created by the framework.
            // `isResizable` only toggles `Resizable`.
            grp.AddUserControl(() => new TemplateButton(
                    templateButtonViewModel,
                    new Eto.Forms.Label() { Text = "Choose a file/URL" }))
                .Resizable(isResizable);
        }

        private static void AddTemplateButtonWithDataHubServiceContentControl(IGroup grp,
            string environmentName, EnvironmentType environmentType, bool showServicePopupInfoIcon)
        {
            var templateButtonViewModel = new TemplateButtonViewModel(EtoIcons.OpenBrowser,
                () => DIContainer.ServiceLocator.Resolve<IDialogs>().Info("PageOpen"));

            // The same catalog address is used as the summary model's catalog link.
            var catalogUrl = new Uri("https://hub.zenranix.com");

            new DataHubServiceData(
                null, "OrderManagementService", null, "1.0.0",
                null, null, "OrderManagementServiceId", "The BambooHR API is a RESTful Internet protocol built " +
                "around making semantically meaningful HTTPS requests to access or modify a resource.", "Contact Person",
                catalogUrl, null, EtoIcons.ConsumedODataService, environmentName, environmentType, null,
                new[] { new DataHubTagData("test"), new DataHubTagData("tag"),
                    new DataHubTagData("order"), new DataHubTagData("management") }, true
            );

            // Arguments follow the model's constructor order. Environment type comes before
            // environment name, then description, catalog link, contact and four tags.
            var model = new DataHubServiceSummaryModel("OrderManagementService", "1.0.0", "OrderManagementServiceId",
                EtoIcons.ConsumedODataService, environmentType, environmentName, "The BambooHR API is a RESTful Internet protocol built " +
                    "around making semantically meaningful HTTPS requests to access or modify a resource.",
                catalogUrl, "Contact Person", new[] { new DataHubTagData("test"), new DataHubTagData("tag"),
                    new DataHubTagData("order"), new DataHubTagData("management") });

            var popupManager = DIContainer.ServiceLocator.Resolve<IPopupManager>();
            // The summary view model combines the popup manager with the model.
            // `ServiceInfoButtonVisible` comes from the caller's flag, which is how the variants
            // differ.
            var dataHubServiceContentViewModel = new DataHubServiceSummaryViewModel(popupManager, model)
            {
                ServiceInfoButtonVisible = showServicePopupInfoIcon
            };

            // Each summary card is placed as the content of a template button whose action shows
            // an info dialog.
            grp.AddUserControl(() => new TemplateButton(templateButtonViewModel,
                    new DataHubServiceSummary(dataHubServiceContentViewModel, "DataHubServiceSummaryStyle"))
            );
        }

        private void AddDataHubServiceDropDown(IGroup grp, IUIFrameworkForm uiForm)
        {
            // A new drop-down with the same three fixed items is built on every rebuild.
            var vm = new DataHubServiceDropDown
            {
                DataStore = new List<DataHubServiceDropDownModel>
                {
                    new DataHubServiceDropDownModel("CustomerApi", EtoIcons.ConsumedODataService, "1.0 • Production"),
                    new DataHubServiceDropDownModel("CustomerApi", EtoIcons.ConsumedODataService, "1.1 • Acceptance"),
                    new DataHubServiceDropDownModel("CustomerApi", EtoIcons.ServiceIconZenranix, "2.0 • Test"),
                },
            };
            // Stores the new selection and rebuilds the form, so `CollectControls` runs again and
            // the details box below reflects the choice.
            vm.SelectedValueChanged += (s, _) =>
            {
                SelectedService = ((DataHubServiceDropDown)s).SelectedValue;
                uiForm.RebuildContents();
            };

            // On the first build nothing is selected yet, so the first item becomes the selection.
            // `First` would throw on an empty store, but the store here always has three items.
            if (SelectedService is null)
            {
                SelectedService = vm.SelectedValue = System.Linq.Enumerable.First(vm.DataStore);
            }

            grp.AddUserControl(() => (new BorderPanel(vm)));

            // The box shows the selected item's icon at double size, plus its name and secondary
            // info as read-only bindings.
            if (SelectedService != null)
            {
                var group = grp.AddGroupBox("Selected Service");
                group.AddIcon(EtoIconResizer.DoubleSize(SelectedService.Icon).Image);
                group.AddTextBox("Name").Get(() => SelectedService.Name);
                group.AddTextBox("Info").Get(() => SelectedService.SecondaryInfo);
            }
        }
    }
}
