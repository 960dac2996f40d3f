using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons
{
    /// <summary>
    /// A button on a layout that opens and closes the sidebar on one side. The side, the way it
    /// opens and whether it starts open are kept for the conversions, which move the toggle setting
    /// to the sidebar of the layout's scroll container; the older conversion and the layout regions
    /// read them as Region, Mode and InitiallyOpen.
    /// </summary>
    [ModelClass("Forms", "SidebarToggleButton")]
    [UIName("Sidebar toggle")]
    public class SidebarToggleButton : Button
    {
        public const SidebarToggleRegion DEFAULT_REGION = SidebarToggleRegion.Left;
        public const SidebarToggleMode DEFAULT_MODE = SidebarToggleMode.PushContentAside;
        public const bool DEFAULT_INITIALLY_OPEN = false;

        private readonly UndoAware<SidebarToggleRegion> _region;
        private readonly UndoAware<SidebarToggleMode> _mode;
        private readonly UndoAware<bool> _initiallyOpen;

        public SidebarToggleButton(IWidgetContainer container, bool init = true) : base(container, "", "", init)
        {
            _region = new UndoAware<SidebarToggleRegion>(this, DEFAULT_REGION);
            _mode = new UndoAware<SidebarToggleMode>(this, DEFAULT_MODE);
            _initiallyOpen = new UndoAware<bool>(this, DEFAULT_INITIALLY_OPEN);
        }

        [UsedImplicitly]
        protected SidebarToggleButton(IWidgetContainer container) : this(container, false) { }

        [ModelProperty("Region", RetentionType.Model)]
        public SidebarToggleRegion OldRegion
        {
            get { return _region.Value; }
            set { _region.Value = value; }
        }

        [ModelProperty("Mode", RetentionType.Model)]
        public SidebarToggleMode OldMode
        {
            get { return _mode.Value; }
            set { _mode.Value = value; }
        }

        [ModelProperty("InitiallyOpen", RetentionType.Model)]
        public bool OldInitiallyOpen
        {
            get { return _initiallyOpen.Value; }
            set { _initiallyOpen.Value = value; }
        }

        public SidebarToggleRegion Region
        {
            get { return OldRegion; }
            set { OldRegion = value; }
        }

        public SidebarToggleMode Mode
        {
            get { return OldMode; }
            set { OldMode = value; }
        }

        public bool InitiallyOpen
        {
            get { return OldInitiallyOpen; }
            set { OldInitiallyOpen = value; }
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$SidebarToggleButton";
        }
    }
}
