/*
 * Adds app service and web service entries to a microflow's context menu. Each kind gets a publish
 * action and a "Go to" submenu. Both depend on FindPublishedOperations, which walks every user
 * module's documents of the given service type, through all of their VersionedService objects and
 * operations, and keeps those that point at this microflow. Publishing asks for confirmation if
 * such operations already exist. It then lets the user pick a service document and opens it with
 * the microflow.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    internal static class MicroflowContextMenu
    {
        private const string APP_SERVICE_CATEGORY = "app services";
        private const string WEB_SERVICE_CATEGORY = "web services";
        private static readonly Image appServiceIcon = Resources.box__plus;
        private static readonly Image appServiceVersionIcon = Resources.box_label;
        private static readonly Image webServiceIcon = Resources.PublishedWebService;

        public static void RegisterTasks(TaskRegistry registry, Microflow microflow)
        {
            registry.RegisterCategory(APP_SERVICE_CATEGORY, 4);
            registry.RegisterAction("Publish as App service action...",
                delegate { PublishServiceOperation<PublishedAppService>(microflow, "App service action"); },
                APP_SERVICE_CATEGORY, null, appServiceIcon);
            RegisterGotoTasks<PublishedAppService>(registry, microflow, APP_SERVICE_CATEGORY, "App service action",
                appServiceVersionIcon);

            registry.RegisterCategory(WEB_SERVICE_CATEGORY, 4);
            registry.RegisterAction("Publish as Web service operation...",
                delegate { PublishServiceOperation<PublishedWebService>(microflow, "Web service operation"); },
                WEB_SERVICE_CATEGORY, null, webServiceIcon);
            RegisterGotoTasks<PublishedWebService>(registry, microflow, WEB_SERVICE_CATEGORY, "Web service operation",
                webServiceIcon);
        }

        private static void RegisterGotoTasks<T>(TaskRegistry registry, Microflow microflow, string categoryName,
            string operationName, Image icon) where T : PublishedServiceBase
        {
            // Decided by assignability, so subclasses of PublishedAppService also get the
            // versioned label.
            bool isAppService = typeof (PublishedAppService).IsAssignableFrom(typeof (T));

            // ToList runs the search once, when the menu is built.
            List<PublishedOperation> operations = FindPublishedOperations<T>(microflow).ToList();

            // The submenu is registered before the loop, so it exists even when no operations are
            // found.
            TaskRegistry gotoRegistry = registry.RegisterMenu(categoryName, string.Format("Go to {0}", operationName));
            foreach (PublishedOperation operation in operations)
            {
                PublishedServiceBase service = operation.Container.Container;

                string subject;
                if (isAppService)
                {
                    // For example, operation "GetOrders" in version 2 of service "Shop" is shown
                    // as "'GetOrders' (version 2 of 'Shop')".
                    subject = string.Format("'{0}' (version {1} of '{2}')", operation.Name, operation.Container.Version,
                        service.Name);
                }
                else
                {
                    // Web service labels carry no version, e.g. "'GetOrders' ('Shop')".
                    subject = string.Format("'{0}' ('{1}')", operation.Name, service.Name);
                }
                // The action opens the document that holds the operation, with that operation
                // passed along.
                gotoRegistry.RegisterAction(subject, Result.Success<System.Action>(
                    () => DocumentUtil.Edit(operation.GetDocument(), operation, false)), "", icon);
            }
        }

        private static IEnumerable<PublishedOperation> FindPublishedOperations<T>(Microflow microflow) where T : PublishedServiceBase
        {
            // Only ModuleCategory.User modules are searched, while the publish picker below offers
            // DefaultModules.
            return (from module in microflow.GetProject().GetModules(ModuleCategory.User)
                    from providedService in module.GetDocuments<T>(false)
                    from versions in providedService.GetAllStorageObjects<VersionedService>()
                    from publishedOperation in versions.Operations
                    where publishedOperation.Microflow == microflow
                    select publishedOperation);
        }

        private static void PublishServiceOperation<T>(Microflow microflow, string operationName) where T : PublishedServiceBase
        {
            IEnumerable<PublishedOperation> existingOperations = FindPublishedOperations<T>(microflow);
            // The query is lazy and runs here; any match prompts the question before a further
            // publication.
            if (existingOperations.Any())
            {
                string question =
                    string.Format("{0} is already published as an {1}. Do you wish to publish it as a different {1} as well?",
                                  Description.TypeAndName(microflow), operationName);
                // Declining stops here, and no service picker is shown.
                if (!Dialogs.AskQuestion(question))
                {
                    return;
                }
            }

            Option<T> service = CommonSelectors.SelectDocument<T>(microflow, null, false, null, null,
                                                                  ModuleCategory.DefaultModules);
            // An Option with no value means the picker was cancelled and nothing is opened.
            if (service.HasValue)
            {
                DocumentUtil.Edit(service.Value, microflow, false);
            }
        }
    }
}
