using System;
using System.Threading.Tasks;
using Eto.Forms;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.UIFramework.Windows
{
	/// <summary>
	/// Runs the invoker's actions on the UI thread, through the Eto application.
	/// </summary>
	[PlatformHandler(typeof(UIFrameworkControlInvoker.IHandler))]
	internal class UIFrameworkControlInvokerHandler : Eto.WidgetHandler<object, UIFrameworkControlInvoker>, UIFrameworkControlInvoker.IHandler
	{
		public void Invoke(Action action)
		{
			Application.Instance.Invoke(action);
		}

		public Task InvokeAsync(Action action)
		{
			return Application.Instance.InvokeAsync(action);
		}
	}
}
