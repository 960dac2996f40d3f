/*
 * Supplies dock button view models, each paired with an integer weight.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	[RegisterAll]
	public interface IMxDockButtonProvider
	{
		IEnumerable<(MxDockButtonViewModel buttonViewModel, int weight)> GetDockButtons();
	}
}
