/*
 * Drives a start dialog: opening it, closing it with a step name, adding and removing a
 * main-window-shown handler, generating overview pages, resetting to a blank app, and giving app
 * identifiers.
 */
using System;

namespace Zenranix.Modeler.Core.View.StartWithMaia
{
    public interface IStartWithMaiaManager
    {
	    event Action OnClosing;

	    Guid GetDomainModelId();
	    Guid GetHomePageId();
	    string GetAppName();
	    void AddOnMainWindowShownHandler();
		void OpenStartWithMaiaDialog();
		void CloseStartWithMaiaDialog(string step);
		void GenerateOverviewPages();
		void ResetToBlankApp();
		void RemoveOnMainWindowShownHandler();
    }
}
