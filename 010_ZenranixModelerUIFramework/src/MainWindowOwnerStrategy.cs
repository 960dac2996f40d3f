/*
 * Makes the WinForms main form stored by Init the owner of each dialog passed in, whichever popup
 * happens to be active. SetOwnerWindow sets the form's handle as the native owner of the dialog's
 * WPF window and returns that handle. GetOwnerWindow wraps the same form, or the Eto main form
 * when Init has not run.
 */
using System;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.UIFramework.Windows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// This class will decide who becomes the "owner" of the given dialog/window,
	/// depending on different conditions.
	/// </summary>
	[Service]
	internal class MainWindowOwnerStrategy : IMainWindowOwnerStrategy
	{
		private System.Windows.Forms.Form mainForm;

		public void Init(object winFormsForm)
		{
			mainForm = ObjectUtil.ThrowIfNull(winFormsForm as System.Windows.Forms.Form);
		}

		public IntPtr SetOwnerWindow(DialogBase dialog)
		{
			var dialogWindow = (System.Windows.Window) dialog.GetNativeWindow();
			return SetOwnerWindow(dialogWindow);
		}

		private IntPtr SetOwnerWindow(System.Windows.Window dialog)
		{
			var dialogWindow = new System.Windows.Interop.WindowInteropHelper(dialog);
			dialogWindow.Owner = mainForm.Handle;
			return mainForm.Handle;
		}

		public Eto.Forms.Window GetEtoOwnerWindow()
		{
			// Eto callers get the Eto main form directly rather than a wrapped native window.
			return Eto.Forms.Application.Instance.MainForm;
		}

		public INativeWindow GetOwnerWindow()
		{
			if (mainForm == null)
			{
				return new WinFormsNativeWindowWrapper(Eto.Forms.Application.Instance.MainForm);
			}
			else
			{
				return new WinFormsNativeWindowWrapper(mainForm);
			}
		}
	}
}
