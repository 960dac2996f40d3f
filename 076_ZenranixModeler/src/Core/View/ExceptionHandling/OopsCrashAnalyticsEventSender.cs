/*
 * Collects a crash report for an exception and hands it to the analytics event manager, unless
 * market restrictions disable exception feedback. Send records the UI state at the moment of the
 * crash: the main window type, the active editor or tab, the active tool window and any open
 * dialogs. It swallows every failure so it can run while the application is already failing.
 * ForceSend wraps Send in a temporary DPA opt-out override, and ForceSendIsRequired tells callers
 * when offering that forced send makes sense.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.ExceptionHandling;

[Service]
internal class OopsCrashAnalyticsEventSender : IOopsCrashAnalyticsEventSender

{
    private readonly IMarketRestrictions marketRestrictions;
    private readonly IAnalyticsEventManager analyticsEventManager;
    private readonly ITabbedEditorManager tabbedEditorManager;
    private readonly IToolWindowManager toolWindowManager;
    private readonly IDPAStatusManager dpaStatusManager;
    /// <summary>
    /// 102400 is 100 × 1024; it is the limit passed to LimitContentByLength for the exception text.
    /// </summary>
    private const int CRASH_EVENT_DETAILS_MAX_SIZE_IN_BYTES = 102400;

    public OopsCrashAnalyticsEventSender(IMarketRestrictions marketRestrictions, IAnalyticsEventManager analyticsEventManager,
        ITabbedEditorManager tabbedEditorManager, IToolWindowManager toolWindowManager, IDPAStatusManager dpaStatusManager)
    {
        this.marketRestrictions = marketRestrictions;
        this.analyticsEventManager = analyticsEventManager;
        this.tabbedEditorManager = tabbedEditorManager;
        this.toolWindowManager = toolWindowManager;
        this.dpaStatusManager = dpaStatusManager;
    }

    public void Send(Exception exception, bool exceptionDialogShown)
    {
        try
        {
            if (marketRestrictions.ExceptionFeedbackDisabled)
            {
                return;
            }

            // Each call gets a fresh id, so two sends of the same exception produce two distinct
            // crash events.
            var crashId = Guid.NewGuid();
            var message = exception.Message;
            // exception.ToString() carries the type, message, stack trace and inner exceptions, so
            // it is the largest field and the only one that is limited.
            var stackTrace = AnalyticsEventContentUtil.LimitContentByLength(exception.ToString(), CRASH_EVENT_DETAILS_MAX_SIZE_IN_BYTES);
            var mainForm = TryGetMainWindow()?.GetType().Name ?? string.Empty;
            // Prefers the active editor's type name, falls back to the active tab's, then to an
            // empty string.
            var activeTab = tabbedEditorManager.ActiveEditor?.GetType().Name ?? tabbedEditorManager.ActiveTab?.GetType().Name ?? string.Empty;
            var activeToolWindow = toolWindowManager.GetActiveToolWindow()?.Title.OriginalValue ?? string.Empty;
            var activeDialogs = new List<string>();
            foreach (var dialog in GetDialogs())
            {
                if (dialog is IUIFrameworkForm uiFrameworkForm)
                {
                    // Framework forms are reported by their spec name; any other window by its
                    // title.
                    activeDialogs.Add(UIFrameworkDialogUtils.GetFormSpecName(uiFrameworkForm));
                }
                else
                {
                    activeDialogs.Add(dialog.Title);
                }
            }

            var neededDialogs = string.Join(',', activeDialogs);
            // Every value is computed before this call, so the factory lambda only captures
            // finished strings and does not query the UI when it runs.
            analyticsEventManager.SendEvent(() => new OopsCrashAnalyticsEvent(crashId, message, stackTrace, exceptionDialogShown, mainForm, activeTab, activeToolWindow, neededDialogs));
        }
        catch
        {
            // Intentionally keeping! This function is used during panic mode - we can't risk crashing again
        }
    }

    public void ForceSend(Exception exception, bool exceptionDialogShown)
    {
        try
        {
            // The override is set before Send runs, and the finally block clears it again even
            // when Send returns early because feedback is disabled.
            dpaStatusManager.OverrideDpaOptOut = true;
            Send(exception, exceptionDialogShown);
            // Done in the case of DPA being switched on after from the oops dialog
        }
        finally
        {
            dpaStatusManager.OverrideDpaOptOut = false;
        }
    }

    public bool ForceSendIsRequired()
    {
        // True only when both dependencies are present, DPA is currently off, and the market
        // restrictions block neither DPA analytics nor exception feedback; otherwise callers offer
        // no "Send report" option.
        return dpaStatusManager is not null && marketRestrictions is not null && !dpaStatusManager.IsDpaEnabled && !marketRestrictions.DPAAnalyticsDisabled &&
               !marketRestrictions.ExceptionFeedbackDisabled;
    }

    [CanBeNull]
    private static Window TryGetMainWindow()
    {
        return Application.Instance.Windows.FirstOrDefault();
    }

    private static IEnumerable<Window> GetDialogs()
    {
        // With zero or one open window there are no dialogs; with three windows, only the last two
        // are reported.
        var windows = Application.Instance.Windows;
        // Drop the first window because that's considered the main window
        return windows.Count() > 1 ? windows.Skip(1) : Array.Empty<Window>();
    }
}
