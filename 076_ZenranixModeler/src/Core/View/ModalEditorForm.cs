/*
 * Wraps a modal properties spec in a dialog form that takes its margin, title, width and
 * editability from the spec. It adds a notification bar ahead of the spec's controls and asks the
 * spec before accepting OK. A read-only spec gets a fixed read-only notice. An editable one gets
 * whatever the conflict status factory returns for the document, which may be none.
 */
namespace Zenranix.Modeler.Core.View
{
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Common;
    using Controls.NotificationBar;
    using Internationalization;
    using UIFramework;
    using VersionControl;

    public class ModalEditorForm : DefaultFormSpec
    {
        private readonly IDocument document;
        private readonly IModalPropertiesSpec propertiesSpec;
        private readonly FocusInfo focusInfo;
        private readonly Option<NotificationBarViewModel> notificationBarViewModel;

        public ModalEditorForm(IDocument document, IModalPropertiesSpec propertiesSpec, FocusInfo focusInfo, IConflictStatusBarControlFactory conflictStatusBarFactory)
        {
            this.document = document;
            this.propertiesSpec = propertiesSpec;
            this.focusInfo = focusInfo;

            // Editable is read once here, so the bar chosen now is kept even if the spec's
            // Editable changes later.
            if(!propertiesSpec.Editable)
            {
                this.notificationBarViewModel = new NotificationBarViewModel
                {
                    Icon = Theming.EtoIcons.ReadOnlyLock,
                    Message = "This document is read only. You can not change it, but you can use it when creating your app."
                };
            }
            else
            {
                this.notificationBarViewModel = conflictStatusBarFactory.CreateNotificationBarViewModel(document);
            }
            
        }

        public override int ControlMargin => propertiesSpec.ControlMargin;

        public override LocalizableString Title => propertiesSpec.Title;

        public override int Width => propertiesSpec.Width;

        public override string HelpPageName => document.GetHelpPageName();

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            if (notificationBarViewModel.HasValue)
            {
                // Added before the spec's controls are collected.
                grp.AddUserControl(() => new Controls.NotificationBar.NotificationBar(notificationBarViewModel.Value));
            }
            propertiesSpec.CollectControls(grp, uiForm);
        }

        protected override bool CanEdit => propertiesSpec.Editable;

        public override bool OnOKPressed()
        {
            // Short-circuits: when BeforeCommit returns false, base.OnOKPressed is not called and
            // false is returned.
            return propertiesSpec.BeforeCommit() && base.OnOKPressed();
        }

        public override void OnClosed()
        {
            // The spec is told about the close before the base form's own close handling runs.
            this.propertiesSpec.OnClosed();
            base.OnClosed();
        }
    }
}
