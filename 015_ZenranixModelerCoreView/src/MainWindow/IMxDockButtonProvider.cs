/*
 * Supplies dock bar buttons, each paired with an integer index.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	[RegisterAll]
	public interface IMxDockButtonProvider
	{
		IEnumerable<(MxDockButtonViewModel dockButtonViewModel, int Index)> GetDockButtons();
	}
}
