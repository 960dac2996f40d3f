using Eto.Forms;

namespace Zenranix.Modeler.Core.View.VersionControl
{
	/// <summary>
	///     Creates top bars for Version Control, grouping factory methods for all of them.
	/// </summary>
	public interface IVersionControlTopBarFactory
	{
		/// <summary>
		///     Creates top bar with status information, typically shown on home page.
		/// </summary>
		Control CreateStatusTopBar();

		/// <summary>
		///     Creates notification bar informing user of current state, distinct from status bar.
		/// </summary>
		Control CreateNotificationBar();
	}
}
