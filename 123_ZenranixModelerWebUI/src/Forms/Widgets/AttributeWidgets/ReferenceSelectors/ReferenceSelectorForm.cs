/*
 * Builds the properties dialog for a reference selector widget and applies its edits to the
 * underlying element. General controls cover the render mode, the select-page settings (only in
 * Form mode), the required flag and message, and the goto page. Selectable objects are chosen with
 * a radio button between a database source and a microflow source, followed by the controls of
 * whichever source is current. Pressing OK runs the base validation first and then drops
 * select-page settings that drop-down mode does not use.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    internal class ReferenceSelectorForm : SelectorBaseForm<ReferenceSelector>
    {
        private readonly SelectorMicroflowSource microflowSource;
        private readonly SelectorDatabaseSource databaseSource;

        public ReferenceSelectorForm(ReferenceSelectorView obj) : base(obj)
        {
            // The element's current source is reused when it has the matching type, and a new one
            // is built otherwise, so the radio button always has two instances to assign;
            // switching back and forth within one dialog keeps the edits made to each.
            microflowSource = Element.SelectorSource as SelectorMicroflowSource ?? new SelectorMicroflowSource(Element);
            databaseSource = Element.SelectorSource as SelectorDatabaseSource ?? new SelectorDatabaseSource(Element);
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            base.CollectGeneralControls(group);
            group.AddRadioButtonsEnum<ReferenceSelectorRenderModeType>("Select using").Get(() => Element.RenderMode).Set(v => Element.RenderMode = v).DefaultValue(ReferenceSelectorRenderModeType.DropDown);
            // Only the mode held when the group is collected counts, so the select-page controls
            // appear only when Form was already chosen.
            if (Element.RenderMode == ReferenceSelectorRenderModeType.Form)
            {
                CollectSelectPageControls(group);
            }
            CollectRequiredControls(group, PointerUtil.New(() => Element.Required, v => Element.Required = v), PointerUtil.New(() => Element.RequiredMessage, v => Element.RequiredMessage = v));
            PageSettingsUtil.CollectControls(Element.GotoPageSettings, group, Element.GotoPageConfig);
        }

        protected override void CollectFormattingControls(IGroup grp)
        {
            Element.FormattingInfo.CollectControls(grp, true, false, false, false);
        }

        protected override void CollectSelectableObjectsControls(IGroup grp)
        {
            grp.AddRadioButtons("Source", new SelectorSource[] { databaseSource, microflowSource }, type => type.Type(false)).Get(() => Element.SelectorSource).Set(v => Element.SelectorSource = v);
            // The controls of the source that is current at collection time are appended below the
            // radio buttons.
            Element.SelectorSource.CollectControls(grp);
        }

        public override bool OnOKPressed()
        {
            if (!base.OnOKPressed())
            {
                return false;
            }

            // Only reached after base validation succeeds; drop-down mode has no select page, so
            // settings left from an earlier Form mode are discarded.
            if (Element.RenderMode == ReferenceSelectorRenderModeType.DropDown)
            {
                Element.SelectPageSettings.Clear();
            }

            return true;
        }
    }
}
