namespace Zenranix.Modeler.DockControls
{
	/// <summary>
	/// Interface for a dock control container
	/// </summary>
	public interface IDockControlContainer
	{
		/// <summary>
		/// Activates the dock.
		/// </summary>
		/// <param name="dockControl">The dock control.</param>
		void ActivateDock(ModelerDockControl dockControl);

		/// <summary>
		/// Sets the dock title.
		/// </summary>
		/// <param name="dockControl">The dock control.</param>
		/// <param name="title">The title.</param>
		void SetDockTitle(ModelerDockControl dockControl, string title);

		/// <summary>
		/// Sets the dock tab text.
		/// </summary>
		/// <param name="dockControl">The dock control.</param>
		/// <param name="tabText">The tab text.</param>
		void SetDockTabText(ModelerDockControl dockControl, string tabText);
	}
}
