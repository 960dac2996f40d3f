/*
 * Collects the choices for generating a REST resource and its CRUD operations from an entity:
 * target service, resource name, key attribute and which operations to create. Operations that
 * need a key, the ability to commit, or the ability to delete are cleared and locked when the
 * entity or the chosen key does not allow them. The results are read from the public properties
 * once the dialog closes. The entity-only constructor adds a service selector, and choosing a
 * service fills in a default resource name.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.View
{
    public class GenerateCrudOperationsForm : DefaultFormSpec
    {
        private readonly IEntity entity;
        /// <summary>
        /// Placeholder that lets the key combo box offer a "no key" entry. The setter maps it back
        /// to null, so SelectedKeyAttribute is never this object.
        /// </summary>
        private readonly IAttr emptyAttribute;
        private readonly bool showServiceSelector;

        public string ResourceName { get; private set; }
        public bool GenerateGetAll { get; private set; } = true;
        public bool GenerateGetByKey { get; private set; } = true;
        public bool GeneratePost { get; private set; }
        public bool GeneratePatch { get; private set; }
        public bool GenerateDelete { get; private set; }

        public IAttr SelectedKeyAttribute { get; private set; }

        public PublishedRestService PublishedRestService { get; private set; }

        /// <summary>
        /// Patch and delete both need a key attribute as well as the matching entity capability.
        /// </summary>
        private bool CanPatch => SelectedKeyAttribute != null && entity.Capabilities.CanCommit.Successful;
        private bool CanDelete => SelectedKeyAttribute != null && entity.Capabilities.CanBeDeleted.Successful;

        public GenerateCrudOperationsForm(PublishedRestService publishedRestService, IEntity entity)
        {
            this.PublishedRestService = publishedRestService;
            this.entity = entity ?? throw new ArgumentNullException(nameof(entity));
            // The first attribute reporting IsUnique is preselected as the key. If there is none
            // the key is null, and get-by-key, patch and delete become unavailable.
            SelectedKeyAttribute = entity.Attributes.FirstOrDefault(a => a.IsUnique());
            this.emptyAttribute = new Attr(entity, "", null);
            SetDefaultResourceName();
        }

        public GenerateCrudOperationsForm(IEntity entity)
            : this(null, entity)
        {
            showServiceSelector = true;
        }

        public override string Title
        {
            get { return "Generate resource and operations"; }
        }

        public override string HelpPageName
        {
            get { return "generate-rest-resource"; }
        }

        /// <summary>
        /// The name is filled in only when a service is known and the name is still empty, so a
        /// name the user already typed survives a service change. For an entity named Order whose
        /// service already has "order", the name comes back from GetUniqueNameIgnoreCase, with
        /// "order" as the base and the existing resource names as the names to avoid.
        /// </summary>
        private void SetDefaultResourceName()
        {
            if (this.PublishedRestService != null)
            {
                if (string.IsNullOrEmpty(ResourceName))
                {
                    ResourceName = StringUtil.GetUniqueNameIgnoreCase(entity.Name.ToLower(), this.PublishedRestService.Resources.Select(r => r.Name));
                }
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            if (showServiceSelector)
            {
                IGroup restServiceGroup = grp.AddGroupBox("REST service");
                restServiceGroup
                    .AddSelector<PublishedRestService>("&Service", SelectRestService)
                    .Validate(ValidateService)
                    .Get(() => this.PublishedRestService)
                    .Set(v =>
                    {
                        this.PublishedRestService = v;
                        SetDefaultResourceName();
                    });
            }
            IGroup generalGroup = grp.AddGroupBox("General");
            // With no service selected, the ?. yields null and this box reports nothing; the
            // service selector's own validation covers that case.
            generalGroup.AddTextBox("&Resource name")
                    .Get(() => ResourceName).Set(v => ResourceName = v)
                    .Validate(() => this.PublishedRestService?.ValidateResourceName(ResourceName, null));

            // OrderBy on a bool puts non-unique attributes first and unique ones after. The empty
            // "no key" item is appended at the end.
            List<IAttr> allAttributesWithEmptyItem = entity.Attributes.OrderBy(a => a.IsUnique()).ToList();
            allAttributesWithEmptyItem.Add(emptyAttribute);
            generalGroup.AddComboBox("&Key attribute", allAttributesWithEmptyItem, attr => attr?.Name)
                    .Get(() => SelectedKeyAttribute)
                    .Set(v =>
                    {
                        SelectedKeyAttribute = v == emptyAttribute ? null : v;
                    });
            // Each time controls are collected, flags that are no longer supported by the current
            // key and capabilities are cleared, so a later rebuild cannot keep an operation that
            // has become unavailable.
            GenerateGetByKey &= SelectedKeyAttribute != null;
            GeneratePatch &= CanPatch;
            GenerateDelete &= CanDelete;
            // The warning appears only for a chosen key that lacks a uniqueness rule.
            if (SelectedKeyAttribute != null && !SelectedKeyAttribute.IsUnique())
            {
                generalGroup.AddLabel("This attribute does not have a validation rule that makes sure it's unique.").IndentControlMargin();
            }

            IGroup operationsGroup = grp.AddGroupBox("Operations");

            operationsGroup.AddCheckBox("&Get all")
                .Get(() => GenerateGetAll)
                .Set(v => GenerateGetAll = v);

            operationsGroup.AddCheckBox("G&et by key")
                .Editable(SelectedKeyAttribute != null)
                .Get(() => GenerateGetByKey)
                .Set(v => GenerateGetByKey = v);

            operationsGroup.AddCheckBox("&Post (create)")
                .Get(() => GeneratePost)
                .Set(v => GeneratePost = v)
                .Editable(entity.Capabilities.CanCommit.Successful);

            operationsGroup.AddCheckBox("P&atch (update)")
                .Get(() => GeneratePatch)
                .Set(v => GeneratePatch = v)
                .Editable(CanPatch);

            operationsGroup.AddCheckBox("&Delete")
                .Get(() => GenerateDelete)
                .Set(v => GenerateDelete = v)
                .Editable(CanDelete);

            // Turning this on selects only what is supported. For example, with no key attribute
            // it sets get-all and, if the entity can commit, post, while leaving get-by-key, patch
            // and delete false.
            grp.AddCheckBox("&Select all supported operations")
                .Get(AllSupportedOperationsAreSelected)
                .Set(v =>
                {
                    GenerateGetAll = v;
                    GenerateGetByKey = v && SelectedKeyAttribute != null;
                    GeneratePost = v && entity.Capabilities.CanCommit.Successful;
                    GeneratePatch = v && CanPatch;
                    GenerateDelete = v && CanDelete;
                });
            // Stored for GetButtons; OK is disabled when no operation is selected at the time
            // controls are collected.
            okButtonEnabled = GenerateGetAll || GenerateGetByKey || GeneratePost || GeneratePatch || GenerateDelete;
        }

        /// <summary>
        /// Each operation counts as done when it is selected or unsupported. For example, with no
        /// key and no commit capability, only get-all has to be selected for this to return true.
        /// </summary>
        private bool AllSupportedOperationsAreSelected()
        {
            bool postDone = GeneratePost || entity.Capabilities.CanCommit.Failed; //Done if selected or not supported
            bool patchDone = GeneratePatch || !CanPatch;
            bool deleteDone = GenerateDelete || !CanDelete;
            bool getByIdDone = GenerateGetByKey || SelectedKeyAttribute == null;
            return GenerateGetAll && getByIdDone && postDone && patchDone && deleteDone;
        }

        /// <summary>
        /// The starting document for the selector is the current service, else the project's first
        /// published REST service, else null.
        /// </summary>
        private SelectorResult<PublishedRestService> SelectRestService(PublishedRestService svc)
        {
            var service = this.PublishedRestService ?? entity.GetProject().GetDocuments<PublishedRestService>().FirstOrDefault();
            return CommonSelectors.SelectDocument(entity.GetProject(), service, false, "MyService");
        }

        private Validation ValidateService()
        {
            if (this.PublishedRestService == null)
            {
                return Validation.FromString(ValidationType.Error, "REST service needs to be selected.");
            }
            return null;
        }

        private bool okButtonEnabled = true;

        /// <summary>
        /// The enabled state of OK is the value last stored in okButtonEnabled.
        /// </summary>
        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new OkButton("OK").Enabled(okButtonEnabled);
            yield return new CancelButton("Cancel");
        }
    }
}
