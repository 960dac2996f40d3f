/*
 * Form part for a close-page client action, with a single numeric field for how many pages to
 * close.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util.ClosePage;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class ClosePageClientActionFormPart : ClientActionFormPartBase<ClosePageClientAction>
	{
		public ClosePageClientActionFormPart(ClosePageClientAction action) : base(action)
		{
		}

		public override void CollectControls(IGroup group)
        {
            // The getter/setter pair lets the numeric control read and write NumberOfPages on the
            // action directly.
            var numberOfPages = PointerUtil.New<int>(() => this.Element.NumberOfPages, v => this.Element.NumberOfPages = v);

            // A minimum of 1 keeps the control from offering zero pages.
            group.AddNumericUpDown("Number of pages to close", 1, int.MaxValue).Get(numberOfPages.Get).Set(numberOfPages.Set);
        }
    }
}
