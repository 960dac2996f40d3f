/*
 * Edits a grid action button. The constructor wraps the button's Action in a get/set pointer and
 * hands it to an ActionFormPart. That part then adds its action controls to the events group
 * before the base form adds its own.
 */
#nullable disable

using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons
{
    #region Forms

    [Form(typeof(GridActionButton))]
    #endregion
    class GridActionButtonForm : GridControlBarButtonForm<GridActionButton>
    {
        readonly ActionFormPart actionFormPart;


        public GridActionButtonForm(GridActionButton element)
            : base(element)
        {
            // Both lambdas read Element on every call, so the part edits the button's current
            // Action rather than a copy taken at construction.
            var pointer = PointerUtil.New(() => Element.Action, v => Element.Action = v);

            actionFormPart = new ActionFormPart(pointer, null);
        }

        protected override void CollectEventsControls(IGroup grp)
        {
            actionFormPart.CollectControls(grp, true);

            base.CollectEventsControls(grp);
        }
    }
}
