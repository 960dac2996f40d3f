/*
 * Asks for confirmation before a list of tab view models is closed.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	internal interface IDocumentCloseBehavior
	{
		bool AskConfirmationForClosing(List<ITabViewModel> existingViewModels);
	}
}
