/*
 * Abstract property form shared by the selector widgets. After the base controls, it adds a
 * selectable-objects tab whose group each subclass fills. The events section is replaced with
 * on-change microflow controls, and a select-page helper is offered for subclasses to place where
 * they choose.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Properties;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    internal abstract class SelectorBaseForm<TWidget> : AttributeWidgetForm<TWidget, SelectorBaseView<TWidget>>
        where TWidget : SelectorBase
    {
        protected SelectorBaseForm(SelectorBaseView<TWidget> obj)
            : base(obj)
        {
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);

            // Requires the base to have put exactly one element, a TabControlSpec, in grp.
            // Otherwise Single throws InvalidOperationException, or the cast throws
            // InvalidCastException.
            var tabcontrol = (TabControlSpec)grp.Elements.Single();
            // The same label is used for both the tab and its group box.
            TabPageSpec selectableObjectsForm = tabcontrol.AddTabPage(SELECTABLE_OBJECTS_LABEL);
            CollectSelectableObjectsControls(selectableObjectsForm.AddGroupBox(SELECTABLE_OBJECTS_LABEL));
        }

        protected override void CollectEventsControls(IGroup grp)
        {
            // On Change micrflow
            MicroflowSettingss.MicroflowSettingsUtil.CollectControls(Element.OnChangeMicroflowSettings, grp, "On change", Element.OnChangeMicroflowConfig);
        }

        /// <summary>
        /// Not called from this class; InputReferenceSetSelectorForm calls it from
        /// CollectGeneralControls.
        /// </summary>
        protected void CollectSelectPageControls(IGroup group)
        {
            PageSettingss.PageSettingsUtil.CollectControls(Element.SelectPageSettings, group, Element.SelectPageConfig);
        }
    }
}
