/*
 * Dialog view for adding one attribute to a message. The constructor hands its dependencies to the
 * shared attribute-definition base view, creates the new attribute on the given message and then
 * builds the view. The overrides set the title and width and leave out the warning control.
 */
using System;
using Newtonsoft.Json.Linq;

using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

using Eto.Forms;
using Eto.Drawing;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    internal class AttributeDefinitionViewAdd : AttributeDefinitionViewBase
    {
        public AttributeDefinitionViewAdd(
            Control owner,
            IModel model,
            IMessage message,
            Action onFinish,
            Action<IMessageAttribute> onCancel,
            IBusinessEventService businessEventService,
            IThemeService themeService,
            ISelectorDialogService selectorDialogService,
            IMessageBoxService messageBoxService,
            ICharValidations charValidations,
            IModelGenerator modelGenerator) : base(
                owner,
                model,
                onFinish,
                message,
                onCancel,
                businessEventService,
                themeService,
                selectorDialogService,
                messageBoxService,
                charValidations,
                modelGenerator)
        {
            // The attribute is created here, after the base constructor has run and before Setup
            // is called. A caller that opened a transaction before constructing this view can
            // therefore discard the new attribute with a rollback.
            attribute = attributeDefinitionController.CreateNewAttribute(model, message);
            Setup();
        }

        public override string ViewTitle => "Add Attribute";
        /// <summary>
        /// The add view shows no breaking-change warning, and null stands for that absent control.
        /// </summary>
        public override Control BreakingChangeWarning => null;
        public override int DialogWidth => 600;
    }
}
