// A form spec shown under another title, help page and width, written for FormSpecUtil.ShowDialogInTransaction's
// callers that name those where they open the dialog (an entity's event handler, a page for a specialization); every
// other member is the wrapped spec's.
using System.Collections.Generic;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// The wrapper supplies its own title, help page and width; every other member forwards to the
    /// wrapped spec, so that spec's lifecycle and buttons work unchanged.
    /// </summary>
    internal sealed class TitledFormSpec : IFormSpec, IWindowProperties
    {
        private readonly IFormSpec formSpec;
        private readonly string helpPageName;
        private readonly int width;

        public TitledFormSpec(IFormSpec formSpec, LocalizableString title, string helpPageName, int width)
        {
            this.formSpec = formSpec;
            // Stored as given with no fallback, unlike the help page below, so an empty title
            // stays empty.
            Title = title;
            this.helpPageName = helpPageName;
            this.width = width;
        }

        public LocalizableString Title { get; }
        // No help page named: the spec's own.
        public string HelpPageName => string.IsNullOrEmpty(helpPageName) ? formSpec.HelpPageName : helpPageName;
        /// <summary>
        /// Always the constructor's value, even zero; the wrapped spec's width is never consulted.
        /// </summary>
        public int Width => width;

        /// <summary>
        /// Each member from here on forwards to the wrapped spec and returns its result unchanged.
        /// </summary>
        public bool CanBeOwner => formSpec.CanBeOwner;
        public bool SendAnalyticsEventOnOpen => formSpec.SendAnalyticsEventOnOpen;
        public bool LabelsAboveEditControls => formSpec.LabelsAboveEditControls;
        public int ControlMargin => formSpec.ControlMargin;
        public bool UseWidthForClientWidth => formSpec.UseWidthForClientWidth;
        public int MaxFormHeight => formSpec.MaxFormHeight;
        public bool AllowMaximize => formSpec.AllowMaximize;
        public bool AllowHorizontalResize => formSpec.AllowHorizontalResize;
        public bool ShowWindowControls => formSpec.ShowWindowControls;
        public bool AllowCancellationByEsc => formSpec.AllowCancellationByEsc;
        public NotificationBar NotificationBar => formSpec.NotificationBar;
        public void OnLoad() => formSpec.OnLoad();
        public void OnLoadComplete() => formSpec.OnLoadComplete();
        public void CollectControls(IGroup grp, IUIFrameworkForm uiForm) => formSpec.CollectControls(grp, uiForm);
        public void CollectToolBarControls(IToolBar toolBar) => formSpec.CollectToolBarControls(toolBar);
        public void OnShown(IUIFrameworkForm form) => formSpec.OnShown(form);
        public void OnClosed() => formSpec.OnClosed();
        /// <summary>
        /// The wrapped spec's answer is returned as is, so whether OK is accepted is its decision.
        /// </summary>
        public bool OnOKPressed() => formSpec.OnOKPressed();
        public void OnCancelPressed() => formSpec.OnCancelPressed();
        public IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form) => formSpec.GetButtons(form);
        public bool CanClose() => formSpec.CanClose();
        public bool OnCopy() => formSpec.OnCopy();
    }
}
