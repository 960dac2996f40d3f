using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Actions;
using Zenranix.Modeler.Core.Domain;
using Zenranix.Modeler.WebUI.Actions;
using Zenranix.Modeler.WebUI.Forms.ActionBindings;
using Zenranix.Modeler.WebUI.Forms.Generation;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Forms;
using Zenranix.Modeler.WebUI.Forms.Widgets.Forms;
using Zenranix.Modeler.WebUI.Forms.Widgets.Forms.Generators;
using Zenranix.Modeler.WebUI.Forms.Widgets.Interfaces;
using Zenranix.Modeler.WebUI.ModelClasses;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.StaticActions;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Modeler.WebUI.Actions.ServerSide;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
    /// <summary>
    /// Controls when a legacy control-bar button is shown. Keep the member order, since the
    /// underlying values follow it.
    /// </summary>
    public enum OldButtonVisibleEnum
    {
        Always,
        /// <summary>
        /// Reached only implicitly, so no direct references appear in code.
        /// </summary>
        [UsedImplicitly]
        OnlyIfAllowed
    }
}
