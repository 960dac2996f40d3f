/*
 * Adds UI resources commands to a view's task registry and to a page node's context menu, but only
 * when the enable-native-ui-resources switch was given. RegisterTasks picks actions by the kind of
 * view. A template form view, found on the view itself or among its containing views, can clear
 * its references through undo. A widget view can become a building block, and a page view can
 * become a page template. Each action resolves its document type from the service locator when it
 * runs, not when it is registered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// The UI-resources tasks of a view (clear references, add as building block or page template);
    /// the layout grid row view registers them under this name.
    /// </summary>
    static class TemplateHelper
    {
        public static void RegisterTasks(IView view, TaskRegistry registry)
        {
            // Without the switch nothing is registered, not even the category.
            if (!ServiceLocator.Resolve<IOptionProvider>().Options.IsOptionSpecified<EnableNativeUIResources>())
                return;

            var categoryName = registry.RegisterCategory("UI Resources", 80.0f);
            // When the view itself is not a template form view, the first containing one is used;
            // with none, the clear action is left out.
            var templateFormView = (view as ITemplateFormBaseView) ?? view.GetContainingViews<ITemplateFormBaseView>().FirstOrDefault();
            if (templateFormView != null)
            {
                // Clearing runs through UndoManager.Do on the template form under the name "clear
                // references", so it is recorded as an undoable step.
                registry.RegisterAction("Clear references", () => UndoManager.Do(templateFormView.TemplateForm, "clear references", templateFormView.TemplateForm.ClearExternalReferences), categoryName, image: Properties.Resources.CleanReferences.ToEtoImage());
            }
            var widgetView = view as IWidgetView;
            if (widgetView != null)
            {
                // These checks are independent, so a view that is both a widget view and a page
                // view gets both actions.
                registry.RegisterAction("Add as building block", () => ServiceLocator.Resolve<IBuildingBlockDocumentType>().CreateFromWidget(widgetView.Widget), categoryName, image: Properties.Resources.BuildingBlock.ToEtoImage());
            }
            var pageView = view as PageView;
            if (pageView != null)
            {
                registry.RegisterAction("Add as page template", () => ServiceLocator.Resolve<IPageTemplateDocumentType>().CreateFromPage(pageView.Page), categoryName, image: Properties.Resources.PageTemplate.ToEtoImage());
            }
        }

        public static void CollectPageNodeItems(Documents.Pages.Page page, IList<ToolStripItem> items)
        {
            if (!ServiceLocator.Resolve<IOptionProvider>().Options.IsOptionSpecified<EnableNativeUIResources>())
                return;

            // The separator and the item are appended after whatever the caller has already put
            // into the list.
            items.Add(new ToolStripSeparator());
            items.Add(new ToolStripMenuItem("Add as page template", Properties.Resources.PageTemplate, (sender, args) => ServiceLocator.Resolve<IPageTemplateDocumentType>().CreateFromPage(page)));
        }
    }
}
