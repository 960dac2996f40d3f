/*
 * Sends an error report for an exception once the user has been asked about a description and
 * signed in. Send unwraps a ProgressException to its inner exception and returns false at each
 * gate: no subject exception, a user who wants to write a description first, or a failed sign-in.
 * It then builds a feedback object through the overridable CreateFeedback, fills in the subject
 * and details, and returns the result of sending it.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.ExceptionHandling;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using IExceptionFeedbackComposer = Zenranix.Modeler.ExceptionHandling.IExceptionFeedbackComposer;


namespace Zenranix.Modeler.Core.View.ExceptionHandling {
	[Service]
	public class ExceptionFeedbackComposer : IExceptionFeedbackComposer {
		private readonly IDialogs dialogs;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly ISignInManager signInManager;

		public ExceptionFeedbackComposer(ISignInManager signInManager, IModelerVersionProvider modelerVersionProvider, IDialogs dialogs) {
			this.signInManager = signInManager;
			this.modelerVersionProvider = modelerVersionProvider;
			this.dialogs = dialogs;
		}

		public bool Send(string description, Exception exception, Guid oopsId) {
			// A ProgressException is treated as a wrapper, so the subject names its inner
			// exception; a null inner exception drops the report.
			var subjectException = exception is ProgressException ? exception.InnerException : exception;
			if (subjectException == null) {
				return false;
			}

			// Ask the user if he provided a description and if we should continue without one
			if (string.IsNullOrWhiteSpace(description) && dialogs.AskQuestion("Before submitting this error report, would you like to describe what you did just before this error occurred? This will help us solve the error faster.", SubmitWithoutDescriptionResponses.Yes) == SubmitWithoutDescriptionResponses.Yes) {
				// The question is only asked when the description is null, empty or whitespace;
				// answering Yes returns false so the user can go back and describe the error.
				return false;
			}

			if (!signInManager.SignIn()) {
				return false;
			}

			var feedback = CreateFeedback();
			feedback.Subject = BuildSubject(subjectException);
			// Details receive the original exception, wrapper included, while the subject uses the
			// unwrapped one.
			feedback.Details = BuildDetails(description, exception, oopsId);

			return feedback.Send();
		}

		/// <summary>
		/// Internal and virtual, so a subclass can supply a different feedback object.
		/// </summary>
		internal virtual IFeedback CreateFeedback() =>
			new Zenranix.Modeler.Main.Feedback(signInManager.RetrieveUserName().ValueOrDefault(), modelerVersionProvider.GetModelerUserAgent());

		private static string BuildDetails(string description, Exception exception, Guid oopsId) {
			var new_line = Environment.NewLine;
			var sep = new_line + new_line + "---------" + new_line + new_line;
			// For "clicked save", the result is that text, the dashed separator framed by blank
			// lines, "Crash ID: " with the GUID, the same separator, then exception.ToString().
			return $"{description}{sep}Crash ID: {oopsId}{sep}{exception}";
		}

		private string BuildSubject(Exception subjectException) {
			var version = modelerVersionProvider.GetRealVersionText();

			var text = $"[{version}] Unhandled {subjectException.GetType()}: {subjectException.Message}";
			// The version prefix plus the exception type and message are passed through
			// Truncate(200) to bound the subject.
			return text.Truncate(200);
		}
	}
}
