/*
 * Anything that can report the Location of its middle point.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.ArrowRenderer
{
    public interface ILine
    {
        Location GetMiddlePoint();
    }
}
