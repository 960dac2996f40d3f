using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.RuntimeConnector;

/// <summary>
/// Shows a failed request to the server's admin interface the way the runtime console does
/// (027's RALMETIXRuntimeControl.ShowErrorDialog): a server-side error with the server's message,
/// cause and stack trace, any other failure with the full exception text. A failure that comes
/// wrapped by a progress dialog is shown by its inner exception.
/// </summary>
[Service]
internal class M2EEErrorHandler : IM2EEErrorHandler
{
	private readonly IDialogs dialogs;

	public M2EEErrorHandler(IDialogs dialogs)
	{
		this.dialogs = dialogs;
	}

	public void Handle(Exception exception)
	{
		if (exception is ProgressException && exception.InnerException != null)
			exception = exception.InnerException;

		if (exception is RALMETIXException ex && ex.IsServerError)
			dialogs.Error("The server was unable to complete the request due to an error.",
				$"Request action: {ex.RequestActionName}\r\nMessage: {ex.ServerMessage}\r\nCause: {ex.ServerCause}\r\nStack trace: {ex.ServerStackTrace}");
		else
			dialogs.Error("An error occurred while communicating with the server.", exception.ToString());
	}
}
