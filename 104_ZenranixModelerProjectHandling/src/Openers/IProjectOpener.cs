/*
 * Declares opening a project from an app store id, a file, or a checkout URL.
 */
using System;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	public interface IProjectOpener
	{
		void OpenAppStoreProject(string appStoreAppId);
		bool OpenFileProject(string projectFilePath);
		void CheckoutAndOpenProject(Uri urlToCheckout, string projectDirectory);
	}
}
