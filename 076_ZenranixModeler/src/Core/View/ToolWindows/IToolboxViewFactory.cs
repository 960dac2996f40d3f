/*
 * Creates the Eto control that shows a toolbox in a given tab mode.
 */
using Eto.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.ToolWindows;

internal interface IToolboxViewFactory
{
	Control Create(ToolboxTabMode toolboxTabMode);
}
