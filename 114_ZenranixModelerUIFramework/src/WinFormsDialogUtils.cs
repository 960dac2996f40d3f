/*
 * Extension helpers that show Windows Forms dialogs modally over an owner window chosen by a
 * strategy type, and helpers that route dialog calls through Eto's Application.Instance.Invoke.
 */
using Zenranix.Modeler.Utility;
using System.Windows.Forms;
using Application = Eto.Forms.Application;

namespace Zenranix.Modeler.UIFramework
{
	public static class WinFormsDialogUtils
	{
		public static DialogResult ShowAsModalDialog(this Form form) 
		 => form.ShowAsModalDialog<IDefaultOwnerStrategy>();

        public static DialogResult ShowAsModalDialogTopLevel(this Form form)
            => form.ShowAsModalDialog<IMainWindowOwnerStrategy>();

        public static DialogResult ShowAsModalDialog<TStrategy>(this Form form) 
            where TStrategy : class, IDialogOwnerStrategy
        {
			var owner = OwnerWindowStrategyProvider.CreateStrategy<TStrategy>().GetOwnerWindow();
			// With no owner, or when Win32WindowInterop.IsMinOrMaximized is true for the owner
			// handle, the form centers on screen; otherwise it centers on its owner.
			form.StartPosition = owner == null || Win32WindowInterop.IsMinOrMaximized(owner.Handle)
				? FormStartPosition.CenterScreen
				: FormStartPosition.CenterParent;
            return form.ShowDialog(owner);
        }

		public static DialogResult InvokeShowDialog(CommonDialog dialog)
		{
			var strategy = OwnerWindowStrategyProvider.CreateDefaultStrategy();
			// Invoke runs the dialog on Eto's UI thread and returns its DialogResult to the
			// caller. The owner window is looked up inside the lambda, so the lookup also runs on
			// the UI thread.
			return Application.Instance.Invoke(() => dialog.ShowDialog(strategy.GetOwnerWindow()));
		}

		/// <summary>
		/// Shows the spec as a modal dialog through the dialog manager; only OK counts as true.
		/// </summary>
		public static bool ShowDialog(this IFormSpec formSpec)
			 => Application.Instance.Invoke(() => Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>().ShowEtoDialog(formSpec));
	}
}
