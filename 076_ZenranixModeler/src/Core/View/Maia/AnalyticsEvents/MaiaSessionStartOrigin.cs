/*
 * Enum of three session start origins, each with a description text identical to its member name.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.Maia.AnalyticsEvents;

public enum MaiaSessionStartOrigin
{
    [Description("AppExplorer")]
    AppExplorer,
    [Description("DocumentEditorTopbar")]
    DocumentEditorTopbar,
    [Description("MaiaChatSessionToggle")]
    MaiaChatSessionToggle
}
