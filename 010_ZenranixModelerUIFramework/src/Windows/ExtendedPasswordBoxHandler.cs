/*
 * Extends Eto's WPF password box handler with the native control's SecurePassword and a SelectAll
 * that selects its whole content.
 */
using System.Security;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.UIFramework.Windows
{
	[PlatformHandler(typeof(ExtendedPasswordBox.IExtendedPasswordBoxHandler))]
	public class ExtendedPasswordBoxHandler : PasswordBoxHandler, ExtendedPasswordBox.IExtendedPasswordBoxHandler
	{
		public SecureString SecurePassword { get { return Control.SecurePassword; } }
		public void SelectAll()
		{
			Control.SelectAll();
		}
	}
}
