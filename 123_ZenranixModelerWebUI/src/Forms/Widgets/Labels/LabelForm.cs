/*
 * Properties form for a label: a three-line caption box and render-mode radio buttons, both bound
 * to the label's properties.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Labels
{
    internal class LabelForm : ConditionallyVisibleWidgetForm<Label, LabelView>
    {
        public LabelForm(LabelView obj)
            : base(obj)
        {
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            // Writes through Caption, so each edit is recorded by the undo manager.
            GroupUtil.AddMultilineTextBox(group, "Caption", 3)
                 .Get(() => Element.Caption)
                 .Set(v => Element.Caption = v);
            GroupUtil.AddRadioButtonsEnum<LabelRenderMode>(group, "Render mode")
                .Get(() => Element.RenderMode)
                .Set(v => Element.RenderMode = v);
        }
    }
}
