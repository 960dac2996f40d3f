/*
 * Edit variant of the attribute dialog: it takes an existing attribute, builds the dialog around
 * it, and supplies the edit title, a breaking-change notice and a 720-pixel width.
 */
using System;
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.BusinessEvents.ZenranixBuildExtension;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    class AttributeDefinitionViewEdit : AttributeDefinitionViewBase
    {
        public AttributeDefinitionViewEdit(Control owner, IMessageAttribute attribute, IModel model, Action onFinish, IMessage message, Action<IMessageAttribute> onCancel,
            IBusinessEventService businessEventService, IThemeService themeService, Zenranix.StudioPro.ExtensionsAPI.UI.Services.ISelectorDialogService selectorDialogService, Zenranix.StudioPro.ExtensionsAPI.UI.Services.IMessageBoxService messageBoxService, ICharValidations charValidations, IModelGenerator modelGenerator)
            : base(owner, model, onFinish, message, onCancel, businessEventService, themeService, selectorDialogService, messageBoxService, charValidations, modelGenerator)
        {
            // The attribute has to be assigned before `Setup`, because the base `Setup` reads its
            // name, description and type while building the dialog.
            this.attribute = attribute;
            Setup();
        }

        public override string ViewTitle => "Edit Attribute";
        /// <summary>
        /// A new information section is created on each read. `Setup` reads this property once to
        /// place the notice between the type section and the buttons.
        /// </summary>
        public override Control BreakingChangeWarning => ThemeService.CreateInformationSection("Changing name or type values might lead to breaking changes, the related entities will be updated automatically", "https://docs.vendor.example/appstore/modules/business-events/");
        public override int DialogWidth => 720;
    }
}
