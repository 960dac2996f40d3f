namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// The view model of a dockable window.
	/// </summary>
	public interface IDockableWindowViewModel
	{
		/// <summary>
		/// Gets or sets whether the window is active.
		/// </summary>
		bool IsActive { get; set; }

		/// <summary>
		/// Gets the content of the window.
		/// </summary>
		IDockableWindowContent Content { get; }

		/// <summary>
		/// Gets or sets whether the window is selected.
		/// </summary>
		bool IsSelected { get; set; }

		/// <summary>
		/// Gets or sets the title of the window.
		/// </summary>
		string Title { get; set; }
	}
}
