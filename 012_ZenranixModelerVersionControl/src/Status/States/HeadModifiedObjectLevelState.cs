/*
 * Object-level grid for an object changed on one side: after the base columns it adds one wrapped
 * column labelled Head that shows NewValue, gray when NewValue equals BaseValue and black
 * otherwise.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.View.Status.Grid;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal class HeadModifiedObjectLevelState : ObjectLevelState
    {
        public HeadModifiedObjectLevelState(DocumentStatusItem item)
            : base(item)
        {
        }

        protected override void InitGrid(IEtoGridConfig<ObjectStatusItem> config)
        {
            base.InitGrid(config);

            config.AddTextColumn(Resources.DiffSource_Head, 10, r => r.NewValue)
                .WrapContents(true)
                .ForeColor(r => r.BaseValue == r.NewValue ? Eto.Drawing.Colors.Gray : Eto.Drawing.Colors.Black);
        }
    }
}
