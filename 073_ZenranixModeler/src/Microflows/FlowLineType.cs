/*
 * Line styles for flows: bezier curves or orthogonal segments.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using static Zenranix.Modeler.Utility.Result;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows
{
    public enum FlowLineType
    {
        /// <summary>
        /// Both members have implicit values, so BezierCurve is 0 and Orthogonal is 1, and
        /// reordering them changes those values.
        /// </summary>
        BezierCurve, Orthogonal
    }
}
