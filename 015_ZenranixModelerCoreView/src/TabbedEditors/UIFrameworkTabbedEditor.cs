/*
 * Base for editor tabs whose content is a UI-framework control built from a spec. Subclasses call
 * Init, which creates the control, asks for an optional conflict status bar for the document and
 * stacks it above a scrollable holding the control. Until Init runs the control field is null, so
 * RebuildContents, which the base class queues after commits and structure changes, depends on
 * Init having been called. On resize the content width is matched to the scrollable, and on close
 * the conflict status bar, if any, is disposed before the base cleanup.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Eto.Forms;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
    public abstract class UIFrameworkTabbedEditor : TabbedEditor
    {
        private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        /// <summary>
        /// Holds the conflict status bar when the factory supplied one; empty otherwise.
        /// </summary>
        private Option<Control> conflictStatusBar;

        private IUIFrameworkControl uiFrameworkControl;
        private Control uiFrameworkContent;

        protected UIFrameworkTabbedEditor(
            IDocument document,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IConflictStatusBarFactory conflictStatusBarFactory)
            : base(document, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager)
        {
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        protected void Init(IUIFrameworkControlSpec controlSpec)
        {
            uiFrameworkControl = uiFrameworkControlFactory.Create(controlSpec);
            // The factory's result must also be a Control; the cast throws otherwise.
            uiFrameworkContent = (Control)uiFrameworkControl;
            uiFrameworkContent.Style = "UIFrameworkTabbedEditorStyle";

            conflictStatusBar = 
                conflictStatusBarFactory.CreateStatusBar(Document);

            var viewScaffolding = new StackLayout();

            // The bar keeps its natural height (expand false) above the editor; without one, the
            // scrollable is the only item.
            if (conflictStatusBar.HasValue)
            {
                viewScaffolding.Items.Add(
                    new StackLayoutItem(
                        conflictStatusBar.Value,
                        HorizontalAlignment.Stretch,
                        false));
            }

            // The scrollable is added with expand true, so it takes all remaining height.
            viewScaffolding.Items.Add(
                new StackLayoutItem(
                    new Scrollable
                    {
                        Content = uiFrameworkContent,
                    },
                    HorizontalAlignment.Stretch,
                    true));

            Content = viewScaffolding;
        }

        public override void OnSizeChanged()
        {
            base.OnSizeChanged();

            // Content is the StackLayout set in Init, so the Scrollable is found as the parent
            // of the framework content.
            if (uiFrameworkContent?.Parent is Scrollable scrollable)
            {
                // Even though the scrollable is Dock==Fill, it doesn't automatically keep the content's width synced.
                // Therefore we do that here. The -1 is to cause an automatic height calculation.
                uiFrameworkContent.Size = new Eto.Drawing.Size(scrollable.ClientSize.Width, -1);
            }
        }

        protected override void OnClosed()
        {
            if (conflictStatusBar.HasValue)
            {
                // Only the conflict bar is disposed here, before the base class cleanup runs.
                conflictStatusBar.Value.Dispose();
            }

            base.OnClosed();
        }

        public override void RebuildContents()
        {
            // Delegates to the framework control; the base class's after-commit and
            // structure-change handlers end up here.
            uiFrameworkControl.RebuildContents();
        }
    }
}
