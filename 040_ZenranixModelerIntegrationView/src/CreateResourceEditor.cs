/*
 * Dialog that asks for a service name and a resource name before a published REST resource is
 * added. With the folder constructor it starts from a unique new service name, and the name is
 * editable and checked against the folder's module. With the service constructor the name is fixed
 * to that service, and the resource name is checked by the service itself. Which of the folder and
 * service fields is set decides both the validation path and whether the service name can be
 * edited.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.View.DocumentTypeViews;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
    internal class CreateResourceEditor : DefaultFormSpec
    {
        /// <summary>
        /// Resolved once for the class through the service locator and shared by all instances.
        /// </summary>
        private static readonly IPublishedRestServiceDocumentTypeView documentTypeView = ServiceLocator.Resolve<IPublishedRestServiceDocumentTypeView>();
        private readonly IFolder folder;
        private readonly PublishedRestService service;

        /// <summary>
        /// This mode creates a new service: service stays null, so the service-name box remains
        /// editable.
        /// </summary>
        public CreateResourceEditor(IFolder folder, string suggestedResourceName)
        {
            this.folder = folder;
            // A null second argument is passed along with the folder to obtain a name not yet used
            // there.
            string uniqueName = documentTypeView.GetUniqueName(folder, null);
            ServiceName = uniqueName;
            ResourceName = suggestedResourceName;
        }

        /// <summary>
        /// This mode adds to an existing service: folder stays null, so service-name validation is
        /// skipped.
        /// </summary>
        public CreateResourceEditor(PublishedRestService service, string suggestedResourceName)
        {
            this.service = service;
            ServiceName = service.Name;
            ResourceName = suggestedResourceName;
        }

        public override string Title => "Add Published REST Resource";
        public override int Width => 400;

        public string ServiceName { get; set; }

        public string ResourceName { get; set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("&Service name").Get(() => ServiceName).Set(v => ServiceName = v).Validate(ValidateServiceName).Editable(service == null);
            grp.AddTextBox("&Resource name").Get(() => ResourceName).Set(v => ResourceName = v).Validate(ValidateResourceName);
        }

        /// <summary>
        /// Returns null, meaning no error, when there is no folder. Otherwise the module checks the
        /// name against documents of the published REST service type, and a failed Result becomes
        /// an error.
        /// </summary>
        private Validation ValidateServiceName()
        {
            if (folder == null)
            {
                return null;
            }
            INamedDocumentType plugin = PluginBase<DocumentTypeRegistry>.Instance.Get<PublishedRestService>();
            Result result = folder.GetModule().ValidateNewDocumentName(ServiceName, plugin);
            if (!result.Successful)
            {
                return Validation.FromResult(ValidationType.Error, result);
            }
            return null;
        }

        /// <summary>
        /// Without an existing service, the only check is that the name is a well-formed URI path.
        /// With a service, that service's own rules decide, which can include its existing
        /// resources.
        /// </summary>
        private Validation ValidateResourceName()
        {
            if (service == null)
            {
                if (!RestValidation.IsValidUriPath(ResourceName, false, false))
                {
                    return Validation.FromString(ValidationType.Error, "The resource name should be a well-formed uri string.");
                }
                return null;
            }
            return service.ValidateResourceName(ResourceName, null);
        }

        public override string HelpPageName
        {
            get { return "publish-microflow-as-rest-operation"; }
        }
    }
}
