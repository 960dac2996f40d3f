/*
 * Chooses the owner of a WPF dialog from the popup last active over the WinForms main form stored
 * by Init, which must run before SetOwnerWindow. When that handle belongs to a window of the
 * current WPF Application, the dialog gets that window as its WPF Owner. Otherwise the handle is
 * set as the dialog's native owner through WindowInteropHelper, and either way the handle is
 * returned. GetOwnerWindow repeats the lookup and wraps the result as a WPF or WinForms window, or
 * returns null.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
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
	internal class DefaultOwnerStrategy : IDefaultOwnerStrategy
	{
		private System.Windows.Forms.Form mainForm;

		public void Init(object winFormsForm)
		{
			mainForm = ObjectUtil.ThrowIfNull(winFormsForm as System.Windows.Forms.Form);
		}

		public IntPtr SetOwnerWindow(DialogBase dialog)
		{
			var dialogWindow = (Window) dialog.GetNativeWindow();
			return SetOwnerWindow(dialogWindow);
		}

		private IntPtr SetOwnerWindow(Window dialog)
		{
			var lastLoadedDialog = Win32WindowInterop.GetLastActivePopup(mainForm.Handle);
			var wpfWindow = GetWpfWindowByHandle(lastLoadedDialog);
			if (wpfWindow == null)
			{
				var dialogWindowInterop = new WindowInteropHelper(dialog);
				dialogWindowInterop.Owner = lastLoadedDialog;
			}
			else
			{
				dialog.Owner = wpfWindow;
			}
			return lastLoadedDialog;
		}

		private static Window GetWpfWindowByHandle(IntPtr handle)
		{
			// Without a current WPF Application this yields null, so every handle is then treated
			// as non-WPF.
			var wpfWindows = System.Windows.Application.Current?.Windows.OfType<Window>();
			return wpfWindows?.FirstOrDefault(window => new WindowInteropHelper(window).Handle == handle);
		}

		public INativeWindow GetOwnerWindow()
		{
			// Falls back to the Eto main form's handle when Init never ran.
			var handle = (mainForm?.Handle ?? Eto.Forms.Application.Instance.MainForm.NativeHandle);
			var lastLoadedDialog = Win32WindowInterop.GetLastActivePopup(handle);
			var wpfWindow = GetWpfWindowByHandle(lastLoadedDialog);
			if (wpfWindow != null)
			{
				return new WpfNativeWindowWrapper(wpfWindow);
			}
			var winFormsWindow = (System.Windows.Forms.Form) System.Windows.Forms.Control.FromHandle(lastLoadedDialog);
			if (winFormsWindow != null)
			{
				return new WinFormsNativeWindowWrapper(winFormsWindow);
			}
			return null;
		}

		public Eto.Forms.Window GetEtoOwnerWindow()
		{
			return Eto.Forms.Application.Instance.Windows.LastOrDefault();
		}
	}
}
