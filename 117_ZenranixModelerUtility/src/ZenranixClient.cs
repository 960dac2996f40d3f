/*
 * Talks to a server over HTTP. Login and Logout post JSON action objects to the xas/ endpoint
 * under the base URI, and DownloadFile streams a GET response into a stream the caller supplies.
 * All requests share one cookie collection per instance: DoHttpRequest stores the cookies each
 * POST response returns, and every later request replays them, so a download made after Login
 * carries the cookies Login received. Failures are reported as Result values, except in Logout,
 * which swallows network errors.
 */
using Zenranix.Modeler.Common;
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using System.Security;

namespace Zenranix.Modeler.Utility
{
	public class ZenranixClient
	{
		private readonly string baseUri;
		/// <summary>
		/// Accumulates cookies from POST responses only and is never cleared by this class.
		/// </summary>
		private readonly CookieCollection cookieJar;
		public ZenranixClient(string baseUri)
		{
			// Ensures a trailing slash so that appending xas/ in DoHttpRequest produces exactly
			// one separator between base and endpoint.
			if (!baseUri.EndsWith("/"))
				baseUri += "/";

			this.baseUri = baseUri;
			cookieJar = new CookieCollection();
		}

		public Result<bool> Login(string userName, SecureString password)
		{
			string json = CreateLoginAction(userName, password);
			try
			{
				DoHttpRequest(json);
				return Result.Success(true);
			}
			catch (WebException webException)
			{
				// A 401 response is reported as a successful result carrying false, meaning
				// rejected credentials; any other web error, including one with no HTTP response,
				// becomes a failure.
				if (webException.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
					return Result.Success(false);
				return Result.Failure<bool>("Error on Login.").WithException(webException);
			}
		}

		public void Logout()
		{
			string json = CreateLogoutAction();
			try
			{
				DoHttpRequest(json);
			}
			catch (WebException)
			{
				// Network errors on logout are ignored
			}
		}

		public Result DownloadFile(string uri, Stream dstStream)
		{
			try
			{
				// Uses the URI exactly as given, not the base URI; stored cookies are sent, but
				// cookies in the download response are not kept.
				var httpRequest = (HttpWebRequest)WebRequest.Create(uri);
				httpRequest.Method = "GET";
				httpRequest.CookieContainer = new CookieContainer();
				httpRequest.UserAgent = "modeler";

				foreach (Cookie cookie in cookieJar)
				{
					httpRequest.CookieContainer.Add(cookie);
				}

				using (var serverStream = ((HttpWebResponse)httpRequest.GetResponse()).GetResponseStream())
				{
					CopyStream(serverStream, dstStream);
				}

				return Result.Success();

			}
			catch (WebException webException)
			{
				// Status 560 maps to a specific not-authorized problem description; every other
				// web error gets the generic message.
				if ((webException.Response as HttpWebResponse)?.StatusCode == (HttpStatusCode)560)
					return Result.Failure(ProblemDescriptions.CE0689__YOU_ARE_CURRENTLY_NOT_AUTHORIZED_TO_DOWNLOAD_APPS_FROM_APP_STORE);
				return Result.Failure("A network error occurred while downloading the app from the App Store.").WithException(webException);
			}
			catch (IOException ioException)
			{
				return Result.Failure("A network error occurred while downloading the app from the App Store.").WithException(ioException);
			}
		}

		private static string CreateLoginAction(string userName, SecureString password)
		{
			StringBuilder sb = new StringBuilder();
			using (JsonWriter writer = new JsonTextWriter(new StringWriter(sb)))
				WriteLoginAction(writer, userName, password);

			return sb.ToString();
		}

		private static void WriteLoginAction(JsonWriter writer, string userName, SecureString password)
		{
			writer.WriteStartObject();
			writer.WritePropertyName("action");
			writer.WriteValue("login");
			writer.WritePropertyName("params");
			writer.WriteStartObject();
			writer.WritePropertyName("username");
			writer.WriteValue(userName);
			writer.WritePropertyName("password");
			writer.WriteValue(SecureStringUtil.ToUnsecuredString(password));
			writer.WriteEndObject();
			writer.WriteEndObject();
		}

		private static string CreateLogoutAction()
		{
			StringBuilder sb = new StringBuilder();
			using (JsonWriter writer = new JsonTextWriter(new StringWriter(sb)))
				WriteLogoutAction(writer);

			return sb.ToString();
		}

		private static void WriteLogoutAction(JsonWriter writer)
		{
			writer.WriteStartObject();
			writer.WritePropertyName("action");
			writer.WriteValue("logout");
			writer.WriteEndObject();
		}

		private static void CopyStream(Stream input, Stream output)
		{
			// Copies in 32 KB chunks until Read returns 0 at end of stream; the output stream is
			// neither flushed nor closed here.
			var buffer = new byte[32768];
			int read;
			while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				output.Write(buffer, 0, read);
			}
		}

		private void DoHttpRequest(string json)
		{
			// Content length comes from the UTF-8 byte count, which differs from the character
			// count when the user name or password contains non-ASCII text.
			byte[] bytes = Encoding.UTF8.GetBytes(json);
			var httpRequest = (HttpWebRequest)WebRequest.Create(baseUri + "xas/");
			httpRequest.Method = "POST";
			httpRequest.ContentType = "application/json";
			httpRequest.ContentLength = bytes.Length;
			httpRequest.CookieContainer = new CookieContainer();
			foreach (Cookie cookie in cookieJar)
			{
				httpRequest.CookieContainer.Add(cookie);
			}
			using (Stream requestStream = httpRequest.GetRequestStream())
			{
				requestStream.Write(bytes, 0, bytes.Length);
				requestStream.Close();
			}
			HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
			// Forces each response cookie's path to the root so it is sent with requests for any
			// path on that host, not only xas/.
			foreach (Cookie cookie in httpResponse.Cookies)
			{
				cookie.Path = "/";
				cookieJar.Add(cookie);
			}
			// Closes the response without reading its body, because only the cookies matter here;
			// GetResponse throws a WebException for error statuses, so they never reach this line.
			httpResponse.Close();
		}
	}
}
