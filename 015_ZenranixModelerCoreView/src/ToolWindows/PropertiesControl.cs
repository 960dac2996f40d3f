/*
 * Connects a properties view model to the platform handler: the constructor subscribes the
 * handler's SendKey, SetSelectedObject and Refresh methods to the view model's events, so raising
 * those events drives the control.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Handler(typeof(IPropertiesControlHandler))]
	public class PropertiesControl : ToolWindowControl
	{
		/// <summary>
		/// Casts the base handler, which the Handler attribute ties to IPropertiesControlHandler.
		/// </summary>
		private IPropertiesControlHandler Handler => (IPropertiesControlHandler) base.Handler;

		public PropertiesControl(PropertiesViewModel propertiesViewModel)
		{
			propertiesViewModel.SendKeyEvent += Handler.SendKey;
			propertiesViewModel.SetSelectedObjectEvent += Handler.SetSelectedObject;
			propertiesViewModel.RefreshEvent += Handler.Refresh;
		}
		public new interface IPropertiesControlHandler : Panel.IHandler
		{
			void SetSelectedObject(Selection selection, bool enabled);
			void SendKey(char keyChar);
			void Refresh();
		}
	}
}
