using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.CopyPaste;
using Zenranix.Modeler.CopyPasteAddIn.FlowLines;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Diagram;
using Zenranix.Modeler.Core.Diagram.Objects;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Model;
using Zenranix.Modeler.Microflows.Relative;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.Storage.Elements;
using Zenranix.Modeler.ViewOperations;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Result;
using Zenranix.Modeler.Utility.Strings;
using Zenranix.Modeler.Microflows.SelectionTypes;
using Zenranix.Modeler.Microflows.Conditions;
using Zenranix.Utils;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Core.Logging;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// BezierCurve is the default value 0.
    /// </summary>
    public enum FlowLineType
    {
        BezierCurve, Orthogonal
    }
}
