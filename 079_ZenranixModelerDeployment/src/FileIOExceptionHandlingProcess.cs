/*
 * Wraps an IProcess so that each step added through AddStep runs inside a handler for IOException
 * and UnauthorizedAccessException.
 */
using System;
using System.IO;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// Process wrapper that decorates the IProcess implementation
	/// to catch File exceptions which occur during running the
	/// underlying process.
	/// When an exception occurs, a relevant error message will be shown
	/// but the process will continue.
	/// </summary>
	internal class FileIOExceptionHandlingProcess : ProcessWrapper
	{
		private readonly IDialogs dialogs;

		public FileIOExceptionHandlingProcess(IProcess process, IDialogs dialogs) : base(process)
		{
			this.dialogs = dialogs;
		}

		public override void AddStep(LocalizableString title, bool reportsProgress, Action<IProgressInfo> action)
		{
			base.Process.AddStep(title, reportsProgress, info =>
			{
				// On either exception an error dialog shows the message and the step asks its
				// progress info to cancel; exceptions of any other type propagate unchanged.
				if (!CatchDiskException(() => { action(info); }))
				{
					info.RequestCancellation();
				}
			});
		}

		private bool CatchDiskException(Action action)
		{
			try
			{
				action();
				return true;
			}
			catch (IOException ex)
			{
				this.FileError(ex);
			}
			catch (UnauthorizedAccessException ex)
			{
				this.FileError(ex);
			}

			// Reached only after one of the two caught exceptions, which tells the caller to
			// request cancellation.
			return false;
		}
		
		private void FileError(Exception e)
		{
			// The exception message fills the {0} placeholder, on the line after the fixed text.
			dialogs.Error(Localizations.I18n("An error occurred while deploying.\r\n{0}", e.Message));
		}
	}
}
