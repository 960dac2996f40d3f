/*
 * Builds and sends an error report for an exception. Send first picks the exception for the
 * subject, unwrapping a ProgressException to its inner exception. It may then offer the user the
 * chance to write a description first, and it requires a successful sign-in. Only then does it
 * fill a feedback object from CreateFeedback and return that object's send result. The subject
 * names only the unwrapped exception, while the details carry the description and the full text of
 * the original exception.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UserManagement;
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Main
{
    [Service]
    public class ExceptionFeedbackComposer : IExceptionFeedbackComposer
    {
        private readonly IDialogs dialogs;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly ISignInManager signInManager;

        public ExceptionFeedbackComposer(
            [NotNull] ISignInManager signInManager, 
            [NotNull] IModelerVersionProvider modelerVersionProvider,
            [NotNull] IDialogs dialogs)
        {
            this.signInManager = signInManager ?? throw new ArgumentNullException(nameof(signInManager));
            this.modelerVersionProvider = modelerVersionProvider ?? throw new ArgumentNullException(nameof(modelerVersionProvider));
            this.dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
        }

        public bool Send(string description, Exception exception)
        {
            // A ProgressException with no inner exception yields null here, so Send returns false
            // and nothing is sent.
            var subjectException = exception is ProgressException ? exception.InnerException : exception;
            if (subjectException == null)
            {
                return false;
            }

            // With an empty description the user is asked first; answering Yes lets them go back
            // and write one before anything is sent.
            if (string.IsNullOrWhiteSpace(description) && dialogs.AskQuestion("Before submitting this error report, would you like to describe what you did just before this error occurred? This will help us solve the error faster.", SubmitWithoutDescriptionResponses.Yes) == SubmitWithoutDescriptionResponses.Yes)
            {
                return false;
            }

            // If SignIn returns false nothing is sent; the user name used by CreateFeedback is
            // read only after this point.
            if (!signInManager.SignIn())
            {
                return false;
            }

            var feedback = CreateFeedback();
            feedback.Subject = BuildSubject(subjectException);
            feedback.Details = BuildDetails(description, exception);

            return feedback.Send();
        }

        /// <summary>
        /// Virtual so a subclass can supply another IFeedback; it uses the retrieved user name or
        /// its default value, together with the modeler user agent.
        /// </summary>
        public virtual IFeedback CreateFeedback()
        {
            return new Feedback(signInManager.RetrieveUserName().ValueOrDefault(), modelerVersionProvider.GetModelerUserAgent());
        }

        private static string BuildDetails(string description, Exception exception)
        {
            var newline = Environment.NewLine;
            return $"{description}{newline}{newline}---------{newline}{newline}{exception}";
        }

        private string BuildSubject(Exception subjectException)
        {
            var versionText = modelerVersionProvider.GetRealVersionText();
            // The subject is passed through StringUtil.Truncate with a limit of 200, so a long
            // exception message cannot produce an overlong subject.
            return StringUtil.Truncate($"[{versionText}] Unhandled {subjectException.GetType()}: {subjectException.Message}", 200);
        }
    }
}
