/*
 * Gives a parallel split its canvas view. Its property form is a ParallelSplitActivityForm, and
 * its context menu has an "Add path" item. That item adds an outcome through the form's shared
 * AddOutcome inside an undo step and records the edit location as the context menu.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View.Analytics;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    internal class ParallelSplitActivityView : WorkflowActivityView<ParallelSplitActivity>, IContextMenu
    {
        public ParallelSplitActivityView(ParallelSplitActivity element, IAnalyticsEventManager analyticsEventManager) 
            : base(element, analyticsEventManager)
        {
        }

        public override IDocumentObjectForm GetProperties()
        {
            // The analytics manager comes from the base activity view and is passed on, so grid
            // edits send their events too.
            return new ParallelSplitActivityForm(Element, analyticsEventManager);
        }

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // Undo is applied here rather than inside AddOutcome, because the grid's new button
            // calls the same method.
            return new List<MenuItemModel>
            {
                new ActionMenuItemModel(text: "Add path", action: () => UndoManager.Do(Element, "add path", 
                    () => ParallelSplitActivityForm.AddOutcome(Element, EditLocation.ContextMenu, analyticsEventManager)))
            };
        }
    }
}
