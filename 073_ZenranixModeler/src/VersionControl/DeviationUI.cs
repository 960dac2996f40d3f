using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.GUI;
using Zenranix.Modeler.Utility.GUI.DataGridUI;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Javascript;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Toolkit;
using Zenranix.Modeler.VersionControl.DeviationAlerts;

namespace Zenranix.Modeler.VersionControl
{
}
