/*
 * Immutable analytics event describing one crash. The event is type "OOPS_CRASH", and its fields
 * are turned into a flat string dictionary for sending.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    public class OopsCrashAnalyticsEvent : IAnalyticsEvent
    {
        private Guid crashId;
        private string message;
        private string stacktrace;
        private bool exceptionDialogShown;
        private string mainForm;
        private string activeTab;
        private string activeToolWindow;
        private string activeDialogs;

        /// <summary>
        /// All values are stored as given; strings that are null stay null in the dictionary.
        /// </summary>
        public OopsCrashAnalyticsEvent(Guid crashId, string message, string stacktrace, bool exceptionDialogShown, string mainForm, string activeTab, string activeToolWindow, string activeDialogs)
        {
            this.crashId = crashId;
            this.message = message;
            this.stacktrace = stacktrace;
            this.exceptionDialogShown = exceptionDialogShown;
            this.mainForm = mainForm;
            this.activeTab = activeTab;
            this.activeToolWindow = activeToolWindow;
            this.activeDialogs = activeDialogs;
        }

        public string EventType => "OOPS_CRASH";

        /// <summary>
        /// The Guid uses the default hyphenated format, and the bool becomes "True" or "False". The
        /// keys are fixed snake_case names that receivers of the event match on.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["crash_id"] = crashId.ToString(),
                ["exception_message"] = message,
                ["exception_stacktrace"] = stacktrace,
                ["oops_dialog_shown"] = exceptionDialogShown.ToString(),
                ["main_form"] = mainForm,
                ["active_tab"] = activeTab,
                ["active_tool_window"] = activeToolWindow,
                ["active_dialogs"] = activeDialogs
            };
        }
    }
}
