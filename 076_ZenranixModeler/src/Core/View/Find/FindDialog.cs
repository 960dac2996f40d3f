/*
 * Simple text find dialog: the FindText object holds the text, match options and enabled queries
 * bound to the controls, and on OK a non-empty text goes to the manager, which runs the search.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    using Zenranix.Modeler.Internationalization;

    public class FindDialog : DefaultFormSpec
    {
        private readonly IFindDialogManager findDialogManager;
        private readonly IDialogs dialogs;
        private readonly FindText findText;

        public override string Title => "Find";

        public override string OkButtonCaption => "Find";

        public override int Width => 451;

        internal FindDialog(IFindDialogManager findDialogManager, IDialogs dialogs)
        {
            this.findDialogManager = findDialogManager;
            this.dialogs = dialogs;
            this.findText = new FindText();
        }

        public override bool OnOKPressed()
        {
            // Only the exact empty string is rejected here; returning false keeps the dialog open.
            if (findText.Text == "")
            {
                dialogs.Info("Please enter the text to search for.");
                return false;
            }
            PerformSearch();
            return true;
        }

        internal void PerformSearch()
        {
            // The values are passed one by one, and the manager builds its own FindText from them.
            findDialogManager.PerformSearch(findText.Text, findText.MatchCase, findText.MatchWholeWord, findText.EnabledQueries);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            findText.CollectControls(grp);
        }
    }
}
