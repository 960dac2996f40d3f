/*
 * Grid spec shared by grid widgets. It adds an Appearance group after the inherited Common and
 * Data source groups, and a microflow selector after the entity path. Subclasses override
 * AddAppearanceControls to append their own settings after these.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    internal partial class MxGridGridSpec<T> : EntityWidgetGridSpec<T> where T : MxGrid
    {
        protected MxGridGridSpec(T widget) : base(widget) {}

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);
            var appearanceGrp = grp.AddGroupBox("Appearance");
            AddAppearanceControls(appearanceGrp);
        }

        protected virtual void AddAppearanceControls(GroupBoxSpec appearanceGrp)
        {
            // Spacing and padding accept 0 up to int.MaxValue, with 0 as the default.
            appearanceGrp.AddNumericUpDown("Cell spacing",  0, int.MaxValue, 1).Get(() => widget.CellSpacing).Set(v => widget.CellSpacing = v).DefaultValue(0);
            appearanceGrp.AddNumericUpDown("Cell padding",  0, int.MaxValue, 1).Get(() => widget.CellPadding).Set(v => widget.CellPadding = v).DefaultValue(0);
            // Style has only a getter. The text box shows the style string, and editing happens in
            // the modal MxStyleForm, which is given the widget's Style object and is disposed
            // after it closes.
            appearanceGrp.AddTextBoxAndButtonSelector("Style", () => {
                using (var form = new MxStyleForm(widget.Style))
                {
                    form.ShowDialog();
                }
                }).Get(() => widget.Style.MxStyleAsString);
            // Striping is shown as Yes and No radio buttons, with false as the default.
            appearanceGrp.AddRadioButtonsBool("Enable striping", "Yes", "No", false).Get(() => widget.EnableStriping).Set(v => widget.EnableStriping = v);
        }

        protected override void AddDataSourceControls(GroupBoxSpec dataSourceGrp)
        {
            base.AddDataSourceControls(dataSourceGrp);
            dataSourceGrp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(widget, "Microflow", SelectMicroflow).Get(() => widget.MicroflowId).Set(v => widget.MicroflowId = v);
        }

        /// <summary>
        /// A new microflow made from the selector is seeded by the grid (parameter and list return type).
        /// </summary>
        private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow current)
        {
            return CommonSelectors.SelectMicroflow(widget, current, initDocument: widget.InitMicroflow);
        }
    }
}
