/*
 * Gives a jump activity its canvas view: the property form is a JumpToActivityForm, and the
 * context menu offers two actions. One moves editor focus to the current target. The other opens
 * the target selector inside an undo step, so a new jump target can be undone.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <inheritdoc cref="WorkflowActivityView{T}"/>
    public class JumpToActivityView : WorkflowActivityView<JumpToActivity>, IContextMenu
    {
        private readonly IIconManager iconManager;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public JumpToActivityView(JumpToActivity element, IAnalyticsEventManager analyticsEventManager, IIconManager iconManager) 
            : base(element, analyticsEventManager)
        {
            this.iconManager = iconManager;
        }
        
        /// <inheritdoc />
        public override IDocumentObjectForm GetProperties()
        {
            // The icon manager received at construction is handed on, because the form needs it to
            // build icons for the target list.
            return new JumpToActivityForm(Element, iconManager);
        }

        /// <inheritdoc />
        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // With a target captioned "Review", the label becomes "Go to target activity
            // (Review)". Without a target, the base text stays and the item is disabled.
            var menuLabel = "Go to target activity";
            if (Element.TargetActivity != null)
                menuLabel += " (" + Element.TargetActivity.Caption + ")";

            // The second item runs SelectAndSetTargetActivity inside UndoManager.Do under the name
            // "select jump target". If the dialog is cancelled, no target change is made in that
            // step.
            return new List<MenuItemModel>
            {
                new ActionMenuItemModel(menuLabel, () => editor.FocusElement(new FocusInfo(Element.TargetActivity, true)),
                    enabled: Element.TargetActivity != null),
                new ActionMenuItemModel("Select target activity…", () =>
                    UndoManager.Do(Element, "select jump target", () => JumpToActivityForm.SelectAndSetTargetActivity(Element, iconManager)))
            };
        }
    }
}
