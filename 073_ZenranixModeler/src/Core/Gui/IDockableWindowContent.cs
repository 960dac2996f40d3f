using Eto.Forms;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// The content that is shown in a dockable window.
	/// </summary>
	public interface IDockableWindowContent : IBindable
	{
		/// <summary>
		/// Indicates whether the content is visible.
		/// </summary>
		bool Visible { get; }
	}
}
