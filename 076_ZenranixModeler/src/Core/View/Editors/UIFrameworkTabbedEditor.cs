/*
 * Base for editor tabs whose body is a control generated from a UI specification. Init builds that
 * control, wraps it in a scrollable area, and stacks an optional toolbar and any notification bars
 * above it. Closing disposes the bars and the control, and rebuild and focus requests are
 * forwarded to the control. Subclasses must call Init before the editor is closed, rebuilt or
 * focused, because those methods use the fields it sets.
 */
using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.NotificationBar;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors;

public abstract class UIFrameworkTabbedEditor : TabbedEditor
{

    private readonly IUIFrameworkControlFactory uiFrameworkControlFactory;
    private readonly IEnumerable<INotificationBarFactory> notificationBarFactories;
    private IReadOnlyList<Control> notificationBars;
    private IUIFrameworkControl uiFrameworkControl;

    protected UIFrameworkTabbedEditor(IDocument document, IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, IDialogs dialogs, IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory, IEnumerable<INotificationBarFactory> notificationBarFactories)
        : base(document, projectManager, storageUI, toolWindowManager, clipboard, dialogs, modelerSettingsManager)
    {
        this.uiFrameworkControlFactory = uiFrameworkControlFactory;
        this.notificationBarFactories = notificationBarFactories;
    }

    protected virtual bool AllowEditorContainerScrolling => true;

    protected void Init(IUIFrameworkControlSpec controlSpec)
    {
        uiFrameworkControl = uiFrameworkControlFactory.Create(controlSpec);
        var scrollable = new Scrollable()
        {
            Content = (Control)uiFrameworkControl
        };

        // Make sure the form content is not cut off vertically
        if (!AllowEditorContainerScrolling)
        {
            // The checks run in priority order: disabled scrolling wins over a dynamic-width
            // control, which wins over macOS. In any other case the scrollable keeps its default
            // style.
            scrollable.Style = "ScrollableDisabledScroll";
        }
        else if (uiFrameworkControl.HasDynamicWidth)
        {
            scrollable.Style = "ScrollableVerticalOnly";
        }
        // Fix vertical scroll bars becoming visible on Macs for some reason
        else if (OperatingSystem.IsMacOS())
        {
            scrollable.Style = "ScrollableVerticalOnly";
        }

        var stackLayout = new StackLayout();
        // The spec fills the toolbar first, and the toolbar is added only if that left it with
        // controls.
        controlSpec.CollectToolBarControls(ToolBar);
        if (ToolBar.HasControls)
        {
            stackLayout.Items.Add(new StackLayoutItem(ToolBar, HorizontalAlignment.Stretch, false));
        }

        // The bars are kept in a field so that OnClosed can dispose them.
        notificationBars = NotificationBarHelper.CreateNotificationBars(notificationBarFactories, Document);
        foreach (var notificationBar in notificationBars)
        {
            stackLayout.Items.Add(new StackLayoutItem(notificationBar, HorizontalAlignment.Stretch, false));
        }

        // Added last and the only item set to expand, so the scrollable content takes the height
        // left below the toolbar and bars.
        stackLayout.Items.Add(new StackLayoutItem(scrollable, HorizontalAlignment.Stretch, true));
        Content = stackLayout;
    }

    protected override void OnClosed()
    {
        foreach (var notificationBar in notificationBars)
        {
            notificationBar.Dispose();
        }

        (uiFrameworkControl as IDisposable)?.Dispose();
        base.OnClosed();
    }

    public override void RebuildContents()
    {
        uiFrameworkControl.RebuildContents();
    }

    public override void FocusElement(FocusInfo focusInfo)
    {
        base.FocusElement(focusInfo);
        // The base handling runs before the element to focus is handed to the generated control.
        uiFrameworkControl.FocusElement(focusInfo.Element);
    }
}
