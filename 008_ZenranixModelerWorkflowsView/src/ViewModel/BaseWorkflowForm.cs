/*
 * Builds the property form of a workflow document object as one tab control with three fixed tabs:
 * General, Display information and Common. CollectControls is sealed, so subclasses cannot change
 * this layout. They fill it only by overriding the empty virtual hooks, each of which receives its
 * own freshly added group box. The order of the calls in CollectControls fixes the order of the
 * boxes. The General tab gets nine boxes, Display information three and Common one.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public abstract class BaseWorkflowForm<T> : DocumentObjectForm<T> where T : IDocumentObject
    {
        /// <summary>
        /// Captions for tabs and group boxes. GENERAL_LABEL, DISPLAY_INFORMATION_LABEL and
        /// COMMON_LABEL each title both a tab and a group box on that tab.
        /// </summary>
        protected const string GENERAL_LABEL = "General";
        protected const string DATA_LABEL = "Data";
        protected const string PARAMETERS_LABEL = "Parameters";
        protected const string USER_ASSIGNMENT_LABEL = "User assignment";
        protected const string DUE_DATE_LABEL = "Due date";
        protected const string EVENTS_LABEL = "Events";
        protected const string SECURITY_LABEL = "Security";
        protected const string OUTCOMES_LABEL = "Outcomes";
        protected const string PATHS_LABEL = "Paths";
        protected const string TASK_PAGE_LABEL = "Task page";
        protected const string ADMIN_PAGE_LABEL = "Admin page";
        protected const string DISPLAY_INFORMATION_LABEL = "Display information";
        protected const string COMMON_LABEL = "Common";

        protected BaseWorkflowForm([NotNull] T element)
            : base(element)
        {
        }

        /// <summary>
        /// Sealed so that every workflow form shares this tab and box structure. Each hook is
        /// called exactly once per collection, and every box is added before its hook runs, whether
        /// or not the hook adds anything.
        /// </summary>
        public sealed override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            TabControlSpec tab = grp.AddTabControl();

            TabPageSpec general = tab.AddTabPage(GENERAL_LABEL);
            CollectGeneralControls(general.AddGroupBox(GENERAL_LABEL));
            CollectDataControls(general.AddGroupBox(DATA_LABEL));
            CollectParametersControls(general.AddGroupBox(PARAMETERS_LABEL));
            CollectUserAssignmentControls(general.AddGroupBox(USER_ASSIGNMENT_LABEL));
            CollectDueDateControls(general.AddGroupBox(DUE_DATE_LABEL));
            CollectEventsControls(general.AddGroupBox(EVENTS_LABEL));
            CollectSecurityControls(general.AddGroupBox(SECURITY_LABEL));
            CollectOutcomesControls(general.AddGroupBox(OUTCOMES_LABEL));
            CollectPathsControls(general.AddGroupBox(PATHS_LABEL));

            // Task page and admin page settings sit on this second tab, even though their hooks
            // are declared among the General ones.
            TabPageSpec displayInfo = tab.AddTabPage(DISPLAY_INFORMATION_LABEL);
            CollectTaskPageControls(displayInfo.AddGroupBox(TASK_PAGE_LABEL));
            CollectAdminPageControls(displayInfo.AddGroupBox(ADMIN_PAGE_LABEL));
            CollectDisplayInformationControls(displayInfo.AddGroupBox(DISPLAY_INFORMATION_LABEL));

            TabPageSpec common = tab.AddTabPage(COMMON_LABEL);
            CollectCommonControls(common.AddGroupBox(COMMON_LABEL));
        }

        /// <summary>
        /// Every hook is empty here, so an override only has to call base when an intermediate
        /// class between this one and the form adds its own controls.
        /// </summary>
        protected virtual void CollectGeneralControls(IGroup grp) { }

        protected virtual void CollectDataControls(IGroup grp) { }

        protected virtual void CollectParametersControls(IGroup grp) { }

        protected virtual void CollectUserAssignmentControls(IGroup grp) { }

        protected virtual void CollectTaskPageControls(IGroup grp) { }

        protected virtual void CollectDueDateControls(IGroup grp) { }

        protected virtual void CollectEventsControls(IGroup grp) { }

        protected virtual void CollectAdminPageControls(IGroup grp) { }

        protected virtual void CollectSecurityControls(IGroup grp) { }

        protected virtual void CollectOutcomesControls(IGroup grp) { }

        protected virtual void CollectPathsControls(IGroup grp) { }

        protected virtual void CollectDisplayInformationControls(IGroup grp) { }

        protected virtual void CollectCommonControls(IGroup grp) { }
    }
}
