using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	/// <summary>
	///     An <see cref="IDynamicMenuProvider" /> can be used to add dynamic menus to the menubar that Zenranix Studio Pro generates.
	/// </summary>
	[RegisterAll]
	public interface IDynamicMenuProvider
	{
		/// <summary>
		///     Called when the main menu view model has been initialized.
		///     The implementation should call add and remove on the <see cref="IMainMenuViewModel" /> to update the top level menu items.
		/// </summary>
		void OnMainMenuViewModelInitialized();
	}
}
