/*
 * Receives text updates for a status panel's dock tab and title.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
	public interface IRevStatusPanelEventListener
	{
		void SetDockTabText(string text);
		void SetDockTitleText(string text);
	}
}
