/*
 * Enumerates three visibility modes for a control-bar button: Always, OnlyIfAllowed and Never.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Constraints;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
    public enum OldButtonVisibleEnum
    {
        /// <summary>
        /// Always has value 0, so an unassigned field of this type reads as Always.
        /// </summary>
        Always,
        [UsedImplicitly]
        OnlyIfAllowed,
        Never
    }
}
