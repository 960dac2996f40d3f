/*
 * Analytics event for a chosen context menu action, reported under the fixed type
 * CONTEXT_MENU_ACTION with the given name and context as its data.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Controls.Menus;

public class ContextMenuActionAnalyticsEvent : IAnalyticsEvent
{
    private readonly string name;
    private readonly string context;
    public string EventType { get { return "CONTEXT_MENU_ACTION"; } }

    public ContextMenuActionAnalyticsEvent(string name, string context)
    {
        this.name = name;
        this.context = context;
    }

    /// <summary>
    /// A fresh dictionary is built on each call, and a null name or context is stored as a null
    /// value.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
        var analyticsData = new Dictionary<string, string>
        {
            { "name", name },
            { "context", context }
        };

        return analyticsData;
    }
}
