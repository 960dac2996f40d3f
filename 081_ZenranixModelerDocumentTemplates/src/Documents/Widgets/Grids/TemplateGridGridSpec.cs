/*
 * Extends the appearance controls of template grids with a column count bound to NumberOfColumns,
 * at least 1 and defaulting to 1.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    internal class TemplateGridGridSpec : MxGridGridSpec<MxTemplateGrid>
    {
        public TemplateGridGridSpec(MxTemplateGrid widget) : base(widget) {}

        protected override void AddAppearanceControls(GroupBoxSpec appearanceGrp)
        {
            base.AddAppearanceControls(appearanceGrp);
            appearanceGrp.AddNumericUpDown("Number of columns",  1, int.MaxValue, 1).Get(() => widget.NumberOfColumns).Set(v => widget.NumberOfColumns = v).DefaultValue(1);
        }
    }
}
