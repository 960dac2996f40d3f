using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	/// <summary>
	/// A panel to show DockableWindow items in.
	/// </summary>
	[Handler(typeof(IDockControlHandler))]
	public class DockControl : Panel
	{
		/// <summary>
		/// Cast of the Eto handler resolved through the Handler attribute; it is only valid when
		/// the platform registers an IDockControlHandler.
		/// </summary>
		private IDockControlHandler DockControlHandler => (IDockControlHandler) Handler;
		
		/// <summary>
		/// Instantiates a new DockControl.
		/// </summary>
		public DockControl(IDockControlViewModel dockControlViewModel)
		{
			// The view model reaches the handler in the constructor, so it is set before Init is
			// called.
			DockControlHandler.DockControlViewModel = dockControlViewModel;
		}

		/// <summary>
		/// Call after construction, once the view model's collections are populated.
		/// </summary>
		public void Init()
		{
			DockControlHandler.Init();
		}

		/// <summary>
		/// Handler for the <see cref="DockControl"/> control.
		/// </summary>
		public interface IDockControlHandler : Panel.IHandler
		{
			IDockControlViewModel DockControlViewModel { get; set; }
			
			void Init();
		}
	}
}
