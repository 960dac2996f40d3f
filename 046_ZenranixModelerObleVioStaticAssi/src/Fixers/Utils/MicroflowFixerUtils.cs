/*
 * Shifts an activity horizontally so it sits to the right of another microflow object, one default
 * flow length away, keeping its vertical position.
 */
using Zenranix.Modeler.Microflows;
using System.Drawing;
using Zenranix.Modeler.Microflows.Expansion;
using System;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Utils
{
    internal static class MicroflowFixerUtils
    {
        public static void MoveToRightOf(ActionActivity activity, IMicroflowObject other)
        { 
            var gap = ExpansionExtensions.FLOW_DEFAULT_LENGTH;
            // For example, if the other object ends at 200 and the activity is 120 wide, the
            // middle lands at 260 plus the flow length.
            int newLeft = (int)Math.Round(other.GetRectangle().Right + activity.Size.Width / 2 + gap);
            var p = activity.GetMiddlePoint();
            p.X = newLeft;
            activity.SetMiddlePoint(p);
        }
    }
}
