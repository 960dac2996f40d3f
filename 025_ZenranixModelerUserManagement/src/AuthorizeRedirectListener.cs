/*
 * Waits on loopback port 8100 for the browser's sign-in redirect, hands each callback request to
 * the callback handler and replies with a built-in HTML page. ListenAsync starts one TcpListener
 * guarded by a lock and a flag, and opens the browser once the port is bound. It then accepts
 * connections until the listener is stopped by a non-empty handler result, by cancellation or by
 * an error. The first line of each request decides whether it is the callback; other requests get
 * a 404 while the listener keeps waiting. Responses are raw HTTP/1.1 text, and the pages come from
 * embedded assembly resources.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UserManagement {
	[Service]
	internal class AuthorizeRedirectListener : IAuthorizeRedirectListener {

		private const int CALL_BACK_PORT = 8100;
		private const string CALL_BACK_PATH = "/auth/callback";

		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private readonly IAuthorizeCallBackHandler authorizeCallBackHandler;

		/// <summary>
		/// Set and cleared under listenerLockObject, so concurrent sign-ins share at most one bound
		/// port.
		/// </summary>
		private bool isListening;
		private readonly object listenerLockObject = new object();

		public AuthorizeRedirectListener(IAuthorizeCallBackHandler authorizeCallBackHandler) {
			this.authorizeCallBackHandler = authorizeCallBackHandler;
		}

		public async Task ListenAsync(Action openExternalBrowser, Func<AuthorizeContext> getAuthorizeContext, CancellationToken cancellationToken) {
			Validate.ArgumentNotNull(openExternalBrowser, "openExternalBrowser");
			Validate.ArgumentNotNull(getAuthorizeContext, "getAuthorizeContext");

			TcpListener listener = null;
			try {
				lock (listenerLockObject) {
					// A second call while a listener runs leaves listener null: it still opens the
					// browser, skips the accept loop, and its StopListen(null) leaves the flag
					// set.
					if (!isListening) {
						LoggerUtil.Debug(logger, "Starting listener for SSO callback request.");
						listener = new TcpListener(IPAddress.Loopback, CALL_BACK_PORT);
						listener.Start();
						isListening = true;
					}
					else {
						LoggerUtil.Debug(logger, "SSO callback listener already started.");
					}
				}

				// Called after Start, so the port is already bound when the browser is redirected
				// back.
				openExternalBrowser();

				// Loops until the listener is stopped; a null handler result or a non-callback
				// request leaves it bound, so the next connection is accepted.
				while (listener?.Server != null && listener.Server.IsBound) {
					TcpClient tcpClient;

					try {
						using (
							cancellationToken.Register(() => {
								listener.Stop();
							})) {
							//  This will throw an InvalidOperationException if it closed due to an explicit call to StopListen
							tcpClient = await listener.AcceptTcpClientAsync().ConfigureAwait(false);
						}
					}
					catch (InvalidOperationException) {
						//  If the server is still bound this is caused by something other that the current thread
						//  stopping the listener, and therefore the exception needs to be rethrown
						if (listener?.Server == null || !listener.Server.IsBound) {
							break;
						}

						throw;
					}

					//  Start handling callback request
					await HandleIncomingConnectionAsync(listener, tcpClient, getAuthorizeContext, cancellationToken);
				}
			}
			catch (OperationCanceledException) {
				LoggerUtil.Debug(logger, "SSO has been canceled.");
			}
			catch (SocketException ex) {
				// Port 8100 held elsewhere is recorded on the context as AddressAlreadyInUse;
				// other socket error codes end the listen with no error state set.
				if (ex.SocketErrorCode == SocketError.AddressAlreadyInUse) {
					LoggerUtil.Debug(logger, "SocketException: Address already in use.");
					getAuthorizeContext().ErrorState = SignInErrorState.AddressAlreadyInUse;
				}
			}
			catch (ObjectDisposedException) {
				//  AcceptTcpClientAsync will throw this when the listener stops.
				//  -> just ignore for the moment
			}
			finally {
				// Runs on every exit path, releasing the port and resetting the flag whenever this
				// call created the listener.
				StopListen(listener);
			}
		}

		/// <summary>
		/// Accepts null and may run more than once for the same listener, e.g. from the callback
		/// path and again from ListenAsync's finally block; the flag is cleared only when a
		/// listener is given.
		/// </summary>
		private void StopListen(TcpListener listener) {
			lock (listenerLockObject) {
				LoggerUtil.Debug(logger,"Stopping the listener for SSO callback requests.");
				if (listener != null) {
					listener.Stop();
					isListening = false;
				}
			}
		}

		private async Task HandleIncomingConnectionAsync(TcpListener listener, TcpClient client, [NotNull]Func<AuthorizeContext> getAuthorizeContext, CancellationToken cancellationToken) {
			LoggerUtil.Debug(logger, "Handling incoming SSO callback connection.");

			var isSsoCallback = false;
			while (client.Connected && !isSsoCallback) {
				var callBackUrl = "";

				// Read the first line of the current http request
				using (var clientStream = client.GetStream()) {
					if (cancellationToken.IsCancellationRequested) {
						StopListen(listener);
						WriteOkResponse(clientStream, "SignInError.html");
						break;
					}

					using (var readRequestStream = new MemoryStream()) {
						try {
							// Reads chunks the size of the client's receive buffer until a read
							// returns nothing or no more data is waiting; only the first line is
							// used afterwards.
							var requestBuffer = new byte[client.ReceiveBufferSize];
							int bytesRead;
							do {
								bytesRead = await clientStream.ReadAsync(requestBuffer, 0, requestBuffer.Length, cancellationToken);
								if (bytesRead > 0) {
									readRequestStream.Write(requestBuffer, 0, bytesRead);
								}
							} while (bytesRead > 0 && clientStream.DataAvailable);
						}
						catch (IOException) {
							//  The receive buffer may not be large enough to read the complete request
							//  We only need the fist line anyway, so this can be ignored
						}

						// Rewinds the buffer so the reader starts at the first received byte.
						readRequestStream.Position = 0L;
						using (var streamReader = new StreamReader(readRequestStream)) {
							var incomingRequestFirstLine = streamReader.ReadLine();

							//  Match the beginning of the http request to ensure it is an sso callback request, if so parse the callback url from the first line
							isSsoCallback = incomingRequestFirstLine != null && incomingRequestFirstLine.StartsWith("GET " + CALL_BACK_PATH);
							if (isSsoCallback) {
								callBackUrl =
									string.Format(
										CultureInfo.InvariantCulture,
										"http://localhost:{0}{1}",
										CALL_BACK_PORT,
										incomingRequestFirstLine.Substring(4, incomingRequestFirstLine.Length - 4 - 9));

								// Only the part before "?" is logged, so code and state values do
								// not reach the log.
								var callBackUrlWithoutQuery = callBackUrl.Contains("?") ? callBackUrl.Substring(0, callBackUrl.IndexOf("?", StringComparison.Ordinal)) : callBackUrl;
								LoggerUtil.Info(logger,"SSO callback request received from external browser on url: " + callBackUrlWithoutQuery + ".");
							}
						}
					}

					// Checked again after the read; a cancelled sign-in answers with the error
					// page and stops listening.
					if (cancellationToken.IsCancellationRequested) {
						StopListen(listener);
						WriteOkResponse(clientStream, "SignInError.html");
						break;
					}

					if (isSsoCallback) {
						try {
							var authorizeContext = getAuthorizeContext();
							LoggerUtil.Debug(logger, "Processing the SSO callback request.");

							var redirectUrl = authorizeCallBackHandler.Handle(authorizeContext, callBackUrl);
							// A non-empty result is a final page, so the listener stops; null
							// leaves it bound for another request.
							if (!string.IsNullOrEmpty(redirectUrl)) {
								StopListen(listener);
							}

							// Success needs both the success URL and no error message on the
							// retrieve context; anything else shows the error page.
							var isSuccessfulSsoCallback = redirectUrl == authorizeContext.SsoRedirectSuccessUrl && string.IsNullOrEmpty(authorizeContext.RetrieveContext.ErrorMessage);

							LoggerUtil.Debug(logger, "Sending the HTML response to the SSO callback request.");
							WriteOkResponse(clientStream, isSuccessfulSsoCallback ? "SignInSuccess.html" : "SignInError.html");
						}
						catch (Exception ex) {
							LoggerUtil.ErrorException(logger,"An error occurred while processing the SSO callback request.", ex);
							WriteOkResponse(clientStream, "SignInError.html");
						}
					}
					else {
						// Any other request line, such as a request for a different path, gets a
						// 404 while the outer loop keeps accepting.
						LoggerUtil.Debug(logger, "Unexpected request received, sending 404 response.");
						WriteNotFoundResponse(clientStream);
					}
				}
			}
			client.Close();
		}

		/// <summary>
		/// Sends status 200 with a Content-Length equal to the page's UTF-8 byte count and a Date
		/// header in RFC 1123 form.
		/// </summary>
		private static void WriteOkResponse(Stream clientStream, string resourceName) {
			WriteResponse(
				clientStream,
				stringBuilder => {
					var html = GetHtmlFromResource(resourceName);
					var htmlBytes = Encoding.UTF8.GetBytes(html);
					stringBuilder.AppendLine("HTTP/1.1 200 OK");
					stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "Date: {0:R}", DateTime.Now));
					stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "Content-Length: {0}", htmlBytes.Length));
					stringBuilder.AppendLine("Content-Type: text/html; charset=UTF-8");
					stringBuilder.AppendLine();
					stringBuilder.AppendLine(html);
				});
		}

		private static void WriteNotFoundResponse(Stream clientStream) {
			WriteResponse(
				clientStream,
				stringBuilder => {
					stringBuilder.AppendLine("HTTP/1.1 404 Not Found");
					stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "Date: {0:R}", DateTime.Now));
					stringBuilder.AppendLine("Content-Length: 0");
					stringBuilder.AppendLine();
				});
		}

		/// <summary>
		/// The callback fills the whole response text, which is then written as UTF-8 in a single
		/// write; the stream is not closed here.
		/// </summary>
		private static void WriteResponse(Stream clientStream, Action<StringBuilder> getResponseData) {
			var responseMessageBuilder = new StringBuilder();
			getResponseData(responseMessageBuilder);

			var responseMessage = responseMessageBuilder.ToString();
			var responseMessageBytes = Encoding.UTF8.GetBytes(responseMessage);
			clientStream.Write(responseMessageBytes, 0, responseMessageBytes.Length);
		}

		private static string GetHtmlFromResource(string resourceName) {
			var executingAssembly = typeof(AuthorizeRedirectListener).Assembly;
			using (var stream = executingAssembly.GetManifestResourceStream(executingAssembly.GetName().Name + ".Resources." + resourceName)) {
				if (stream == null) {
					throw new InvalidOperationException("Failed to get the resource '" + resourceName + "' from the assembly resources.");
				}
				using (var streamReader = new StreamReader(stream, Encoding.UTF8)) {
					return streamReader.ReadToEnd();
				}
			}
		}
	}
}
