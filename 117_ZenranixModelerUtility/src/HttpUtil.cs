/*
 * Runs an HTTP request asynchronously in two stages and reads a response body as text.
 * DoRequestAsync first obtains the request stream and lets the caller write the body, then starts
 * fetching the response. Each failure goes to onError, except a cancelled request in the response
 * stage, which is dropped without a call. GetResponseText reads the whole body and then closes the
 * response.
 */
using System;
using System.IO;
using System.Net;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Easy Http stuff.
	/// </summary>
	public static class HttpUtil
	{
		/// <summary>
		/// Does stuff.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="handleRequestStream">The handle request stream.</param>
		/// <param name="handleResponse">The handle response.</param>
		/// <param name="onError">The on error.</param>
		public static void DoRequestAsync(HttpWebRequest request, Action<Stream> handleRequestStream, Action<HttpWebResponse> handleResponse, Action<Exception> onError)
		{
			Validate.ArgumentNotNull(request, "request");
			Validate.ArgumentNotNull(handleRequestStream, "handleRequestStream");
			Validate.ArgumentNotNull(handleResponse, "handleResponse");
			Validate.ArgumentNotNull(onError, "onError");

			AsyncCallback responseCallback = delegate(IAsyncResult ar)
			{
				try
				{
					var response = (HttpWebResponse)request.EndGetResponse(ar);
					handleResponse(response);
				}
				catch (Exception e)
				{
					var webException = e as WebException;
					// The RequestCanceled filter applies only to the response stage; the
					// request-stream stage reports every exception.
					if (webException != null && webException.Status == WebExceptionStatus.RequestCanceled) return;
					onError(e);
				}
			};

			AsyncCallback requestCallback = delegate(IAsyncResult ar)
			{
				try
				{
					// The stream is disposed before BeginGetResponse, so the body is complete
					// before the response is requested.
					using (Stream stream = request.EndGetRequestStream(ar))
					{
						handleRequestStream(stream);
					}

					request.BeginGetResponse(responseCallback, null);
				}
				catch (Exception e)
				{
					onError(e);
				}
			};

			request.BeginGetRequestStream(requestCallback, null);
		}

		public static string GetResponseText(HttpWebResponse response)
		{
			// A null response gives an empty string rather than an exception.
			if (null == response)
			{
				return "";
			}

			string text;
			using (var sr = new StreamReader(response.GetResponseStream()))
			{
				text = sr.ReadToEnd();
			}

			response.Close();

			return text;
		}
		
	}
}
