/*
 * Holds the usage-event name and properties that arrive as analytics request JSON.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class AnalyticsData
{
    public string? eventName { get; set; }
    public Dictionary<string, string>? eventData { get; set; }
}
