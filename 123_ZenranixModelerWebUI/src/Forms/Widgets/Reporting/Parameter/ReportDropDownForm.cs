/*
 * Form for a drop-down report parameter. After the inherited Parameter selector, it can add a
 * Displayed attribute combo box whose options come from the attributes of the parameter type's
 * entity.
 */
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    [Form(typeof(ReportDropDown))]
    internal class ReportDropDownForm : ReportParameterForm<ReportDropDown>
    {
        public ReportDropDownForm(ReportDropDown element)
            : base(element)
        {
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            base.CollectGeneralControls(group);
            var type = Element.GetParameterType();
            // The combo box shows when the parameter type is an object, and also whenever an
            // attribute is already set. That way a stored attribute stays visible and can be
            // changed or cleared even if the type is no longer an object.
            if(type.IsObject || Element.AttributeId != null)
            {
                // If the type has no EntityId, or it does not resolve, the options fall back to an
                // array holding one null entry. That entry is labelled "(none)", so clearing the
                // attribute is the only choice.
                group.AddComboBox("Displayed attribute",
                        type.EntityId?.Resolve(Element)?.GetAttributes(true, true, false).Select(a => a.Identifier)
                            ?? new AttributeIdentifier[1],
                        attrId => attrId == null ? "(none)" : attrId.Name)
                    .Get(() => Element.AttributeId)
                    .Set(v => Element.AttributeId = v);
            }
        }
    }
}
