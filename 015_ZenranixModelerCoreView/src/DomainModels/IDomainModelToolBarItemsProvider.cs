/*
 * Contract for providers that fill a module's toolbar, each giving a float weight beside its
 * Populate step.
 */
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	[RegisterAll]
	public interface IDomainModelToolBarItemsProvider
	{
		float Weight { get; }

		void Populate(IToolBar toolBar, IModule module);
	}
}
