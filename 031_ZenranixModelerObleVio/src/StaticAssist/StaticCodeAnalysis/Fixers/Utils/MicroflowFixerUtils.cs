using System;
using System.Drawing;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Utils
{
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Microflows.Expansion;
    using Zenranix.Modeler.Microflows.Loops;

    static class MicroflowFixerUtils
    {
        /// <summary>
        /// Places the activity one default flow length to the right of the other object's right
        /// edge.
        /// </summary>
        public static void MoveToRightOf(ActionActivity activity, IMicroflowObject other)
        {
            var margin = ExpansionExtensions.FLOW_DEFAULT_LENGTH;
            // The offset is the other object's right edge plus half the activity width plus the
            // margin, rounded to whole pixels. For example, a right edge of 300, width 120 and
            // margin 40 give an offset of 400.
            var xOffset = (int)Math.Round((double)(other.GetRectangle().Right + (activity.Size.Width / 2) + margin));
            var newMiddle = activity.GetMiddlePoint();
            // The offset replaces the x of the current middle point; the y position is kept.
            newMiddle.X = xOffset;
            activity.SetMiddlePoint(newMiddle);
        }
    }
}
