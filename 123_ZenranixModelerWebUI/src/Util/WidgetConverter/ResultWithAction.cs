/*
 * Pairs a Result with a flag saying whether to ignore it.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    public record ResultWithAction(Result Result, bool Ignore = false);
}
