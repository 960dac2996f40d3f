/*
 * Registers the breakpoints tool window as a service with fixed menu, docking and ordering
 * settings. Its view model and control are created only when Init is called, so View and ViewModel
 * return null until then. Whether the window is enabled follows the injected ICrossPlatformYesNo.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    public class BreakpointsProvider : ToolWindowProvider
    {
        public const string ID = "Breakpoints";
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IProjectManager projectManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private BreakpointsViewModel breakpointsViewModel;
        private BreakpointsControl breakpointsControl;

        public override string Id => ID;
        public override string Title => ID;
        public override string MenuItemTitle => "&Breakpoints";
        public override DynamicallyAddedMenuKind DynamicallyAddedMenu => DynamicallyAddedMenuKind.DebugWindows;
        public override int MenuItemPosition => 1;
        public override bool DefaultIsVisible => false;
        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;
        public override int Order => 10;
        public override IDockableWindowContent View => breakpointsControl;
        public override IToolWindowContentViewModel ViewModel => breakpointsViewModel;
        /// <summary>
        /// The window is enabled only while IsCrossPlatform is true. The value is read again on
        /// every access, not stored.
        /// </summary>
        public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;

        public BreakpointsProvider(ICrossPlatformYesNo crossPlatformYesNo, IProjectManager projectManager, ITabbedEditorManager tabbedEditorManager)
        {
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.projectManager = projectManager;
            this.tabbedEditorManager = tabbedEditorManager;
        }

        /// <summary>
        /// The view model is created first because the control takes it in its constructor. InitUI
        /// is then called to build the control's interface.
        /// </summary>
        public override void Init()
        {
            this.breakpointsViewModel = new BreakpointsViewModel(projectManager);
            this.breakpointsControl = new BreakpointsControl(this.breakpointsViewModel);
            this.breakpointsControl.InitUI();
        }
    }
}
