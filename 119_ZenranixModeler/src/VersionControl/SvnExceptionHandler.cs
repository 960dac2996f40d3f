/*
 * Logs Subversion and version-control exceptions, then either shows an error dialog or turns them
 * into VersionControlError objects. Authorization and authentication failures are always logged
 * but never shown in a dialog, and conversion turns them into AuthenticationError. The log message
 * lists every SvnException in the inner-exception chain together with its Subversion error code.
 */
using System;
using System.Security;
using System.Text;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
	[Service]
	internal partial class SvnExceptionHandler : ISvnExceptionHandler
	{
		public SvnExceptionHandler(IDialogs dialogs, ILogManager logManager)
		{
			this.logger = logManager.GetCurrentClassLogger();
			this.dialogs = dialogs;
		}

		public void HandleSvnException(SvnException exception, string errorMessage)
		{
			this.LogSvnException(exception, errorMessage);

			// Sign-in failures are logged but no dialog is shown.
			if (!IsAuthorizationError(exception))
			{
				this.dialogs.Error(errorMessage, exception.ToString());
			}
		}

		public void HandleVersionControlException(VersionControlException exception, string errorMessage = null)
		{
			this.LogVersionControlException(exception);

			if (!IsAuthorizationError(exception))
			{
				// Without an explicit message, the exception's own message is shown.
				this.dialogs.Error(errorMessage ?? exception.Message, exception.ToString());
			}
		}

		public void LogSvnException(SvnException exception, string errorMessage)
			=> LoggerUtil.ErrorException(this.logger, GenerateMessage(exception, errorMessage), exception);

		public void LogVersionControlException(VersionControlException exception)
			=> LoggerUtil.ErrorException(this.logger, GenerateMessage(exception, exception.Message), exception);

		private static string GenerateMessage(Exception exception, string errorMessage)
		{
			// The message starts from the caller's text and then adds each SvnException found
			// while walking the InnerException chain.
			var message = new StringBuilder(errorMessage);

			var index = 0;
			var currentException = exception;
			while (currentException != null)
			{
				if (currentException is SvnException svnException)
				{
					// Example: text "Update failed" with SvnException A wrapping an ordinary
					// exception B wrapping SvnException C gives "Update failed", a line break, "A
					// (Svn Error Code: a) ---> C (Svn Error Code: c)". B is skipped. With empty
					// text, no leading line break is added.
					if (index != 0)
					{
						message.Append(" ---> ");
					}
					else if (message.Length > 0)
					{
						message.AppendLine();
					}

					message.AppendFormat("{0} (Svn Error Code: {1})", svnException.Message, svnException.SvnErrorCode);
					index++;
				}

				currentException = currentException.InnerException;
			}

			return message.ToString();
		}

		public VersionControlError ConvertToVersionControlError(SvnException exception, string errorMessage)
		{
			// The exception is logged before it is converted, so callers need not log it
			// themselves.
			this.LogSvnException(exception, errorMessage);

			return IsAuthorizationError(exception)
				? new AuthenticationError(errorMessage, exception.ToString())
				: new VersionControlError(errorMessage, exception.ToString());
		}

		/// <summary>
		/// Unlike the SvnException overload above, this one does not log.
		/// </summary>
		public VersionControlError ConvertToVersionControlError(VersionControlException exception)
			=> IsAuthorizationError(exception) ? new AuthenticationError(exception) : new VersionControlError(exception);

		/// <summary>
		/// Only the direct inner exception is checked, so a Subversion sign-in error nested deeper
		/// is not treated as one.
		/// </summary>
		private static bool IsAuthorizationError(VersionControlException versionControlException)
			=> versionControlException.InnerException is SvnException svnException &&
			   IsAuthorizationError(svnException);

		/// <summary>
		/// Subversion reports a refused or missing sign-in as an authorization or an authentication
		/// error.
		/// </summary>
		private static bool IsAuthorizationError(SvnException svnException)
			=> svnException is SvnAuthorizationException || svnException is SvnAuthenticationException;

		private readonly ILogger logger;
		private readonly IDialogs dialogs;
	}
}
