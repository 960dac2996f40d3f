/*
 * Object-level detail grid for an object changed on both sides: after the base columns it adds
 * wrapped Mine and Head value columns, each drawn gray when that side's value equals the base
 * value and black when it differs.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.View.Status.Grid;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal class BothModifiedObjectLevelState : ObjectLevelState
    {
        public BothModifiedObjectLevelState(DocumentStatusItem item)
            : base(item)
        {
        }

        protected override void InitGrid(IEtoGridConfig<ObjectStatusItem> config)
        {
            base.InitGrid(config);

            config.AddTextColumn(Resources.DiffSource_Mine, 10, r => r.MineValue)
                .WrapContents(true)
                .ForeColor(r => r.BaseValue == r.MineValue ? Eto.Drawing.Colors.Gray : Eto.Drawing.Colors.Black);
            config.AddTextColumn(Resources.DiffSource_Head, 10, r => r.HeadValue)
                .WrapContents(true)
                .ForeColor(r => r.BaseValue == r.HeadValue ? Eto.Drawing.Colors.Gray : Eto.Drawing.Colors.Black);
        }
    }
}
