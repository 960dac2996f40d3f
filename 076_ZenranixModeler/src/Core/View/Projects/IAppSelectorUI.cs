/*
 * Shows the app selector as a dialog or as a main form, and closes it.
 */
using Zenranix.Modeler.Core.View.MainForms;

namespace Zenranix.Modeler.Core.View.Projects
{
	public interface IAppSelectorUI
	{
		void CloseAppSelector();
		IMainForm CreateAsMainForm();
		void ShowAsDialog(bool simplifiedMode);
	}
}
