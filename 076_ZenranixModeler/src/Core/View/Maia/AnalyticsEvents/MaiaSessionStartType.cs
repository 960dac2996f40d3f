/*
 * Two-member enum, Generate and Explain, whose descriptions match their names.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.Maia.AnalyticsEvents;

public enum MaiaSessionStartType
{
    [Description("Generate")]
    Generate,
    [Description("Explain")]
    Explain,
}
