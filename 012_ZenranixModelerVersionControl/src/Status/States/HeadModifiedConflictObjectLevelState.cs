/*
 * Object-level detail grid for a conflict changed on the head side: after the base columns it adds
 * one wrapped Head column of HeadValue, gray where it equals BaseValue and black where it differs.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.VersionControl.View.Properties;
using Zenranix.Modeler.VersionControl.View.Status.Grid;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal class HeadModifiedConflictObjectLevelState : ObjectLevelState
    {
        public HeadModifiedConflictObjectLevelState(DocumentStatusItem item)
            : base(item)
        {
        }

        protected override void InitGrid(IEtoGridConfig<ObjectStatusItem> config)
        {
            base.InitGrid(config);

            config.AddTextColumn(Resources.DiffSource_Head, 10, r => r.HeadValue)
                .WrapContents(true)
                .ForeColor(r => r.BaseValue == r.HeadValue ? Eto.Drawing.Colors.Gray : Eto.Drawing.Colors.Black);
        }
    }
}
