/*
 * Implements IProgressDialog by passing each call straight to the matching ProgressUtil.Do
 * overload.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.Gui
{
	[Service]
	public class ProgressDialogAdapter : IProgressDialog
	{
		public void Do(LocalizableString message, [InstantHandle] Action action)
		{
			ProgressUtil.Do(message, action);
		}

		public T Do<T>(LocalizableString message, [InstantHandle] Func<T> action)
		{
			return ProgressUtil.Do(message, action);
		}

		/// <summary>
		/// Returns whatever ProgressUtil.Do returns, unchanged.
		/// </summary>
		public bool Do(bool reportsProgress, bool supportsCancellation, Action<IProgressInfo> action)
		{
			return ProgressUtil.Do(reportsProgress, supportsCancellation, action);
		}
	}
}
