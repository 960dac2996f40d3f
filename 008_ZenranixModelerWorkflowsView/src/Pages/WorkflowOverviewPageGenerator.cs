/*
 * Fills in a page generated from the workflow-overview template. It takes the outermost data view
 * and the first data view nested in it. The outer view is bound to workflow instances, and the
 * inner view to the context entity of each instance. The "inputs" placeholder is then replaced
 * with a generated editor for that entity. Pages without the nested pair are left unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.Pages
{
    public static class WorkflowOverviewPageGenerator
    {
        public static void DecoratePage(Page page, Option<IEntity> contextEntity)
        {
            var outerView = page.GetAllStorageObjects<DataView>().FirstOrDefault(dv => dv.FindContaining<DataView>() == null);
            var innerView = outerView?.GetAllStorageObjects<DataView>().FirstOrDefault(dv => dv != outerView);
            if (innerView == null)
            {
                return;
            }
            // An empty option falls back to resolving the module's generic workflow context entity
            // relative to the page.
            var entity = contextEntity.ValueOrElse(() => WorkflowModuleIdentifiers.WorkflowContextInstance.Resolve<IEntity>(page));
            outerView.DataSource = new DataViewSource(outerView, new RootEntityPath(WorkflowModuleIdentifiers.WorkflowInstance));
            innerView.DataSource = new DataViewSource(innerView, new StepsEntityPath(new EntityPathStep(WorkflowModuleIdentifiers.WorkflowInstanceToWorkflowContext,
                entity.Identifier)));
            var inputPlaceholder = innerView.GetAllStorageObjects<TemplatePlaceholder>().FirstOrDefault(p => p.Type == "inputs");
            // Without an inputs placeholder, the data sources stay bound but no editor is
            // generated.
            if (inputPlaceholder == null)
            {
                return;
            }
            var widgets = new List<Widget>();
            DataViewGenerator.GenerateEntityEditor(entity, inputPlaceholder.Container, widgets);
            inputPlaceholder.Container.ReplaceChild(inputPlaceholder, widgets);
        }
    }
}
