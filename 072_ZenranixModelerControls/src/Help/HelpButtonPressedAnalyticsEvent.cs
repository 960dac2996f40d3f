/*
 * Analytics event that records a help button press. It is reported under the FORM_HELP_BUTTON
 * type, with the form title as source and the help page as context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Controls.Help;

internal class HelpButtonPressedAnalyticsEvent : IAnalyticsEvent
{
    private readonly string formTitle;
    private readonly string helpPageName;

    public HelpButtonPressedAnalyticsEvent(string formTitle, string helpPageName)
    {
        this.formTitle = formTitle;
        this.helpPageName = helpPageName;
    }

    public string EventType => "FORM_HELP_BUTTON";

    public Dictionary<string, string> ToDictionary() =>
        new()
        {
            { "source", formTitle },
            { "context", helpPageName }
        };
}
