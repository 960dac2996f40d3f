/*
 * View provider for Nanoflow documents. It supplies only the two icons and forwards its three
 * constructor arguments unchanged to MicroflowBaseViewProvider<Nanoflow>, which provides the rest.
 */
using System.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[Service]
    internal class NanoflowViewProvider : MicroflowBaseViewProvider<Nanoflow>
    {
        /// <summary>
        /// Both the Eto.Drawing and the System.Drawing forms of the icon are supplied.
        /// </summary>
        public override Eto.Drawing.Image EtoIcon => EtoIcons.Nanoflow;
        public override Image Icon => Icons.Nanoflow;

	    public NanoflowViewProvider(IMicroflowEditorFactory microflowEditorFactory, ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory)
		    : base(microflowEditorFactory, crossPlatformYesNo, conflictStatusBarFactory)
	    {
	    }
    }
}
