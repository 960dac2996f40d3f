using System.Security;
using System.Text.Json;

namespace Zenranix.Modeler.Controls.WebBrowser
{
	public partial class WebBrowser
	{
		public interface IWebBrowserHandler : Eto.Forms.Control.IHandler
		{
			bool SuspendEnabled { get; set; }
			string Address { get; set; }
			bool AllowReload { get; set; }
			void Reload(bool ignoreCache);
			/// <summary>
			/// Creates the underlying browser, so it starts loading before the control is shown.
			/// </summary>
			void CreateBrowser();
			bool AllowDevTools { get; set; }
			void ShowDevTools();
			bool IsPinchZoomEnabled { get; set; }
			/// <summary>
			/// Implementations serialize data with the options passed in; null options are allowed
			/// by the caller.
			/// </summary>
			void PostMessage(string message, object? data, string channelID, JsonSerializerOptions options);
			void ZoomTo(double zoomFactor);

			/// <summary>
			/// Called when a message cannot be delivered, with a short title and a longer
			/// explanation.
			/// </summary>
			void ReportError(string errorTitle, string errorDetails);

			/// <summary>
			/// The User-Agent header sent with every request; null keeps the browser's own.
			/// </summary>
			string UserAgent { get; set; }

			/// <summary>
			/// Gives the browser its own storage, not shared with the other browsers.
			/// </summary>
			void SetIncognito();

			void SetProxyAuthentication(string username, SecureString password);

			/// <summary>
			/// A script run in each page the browser loads, before the page's own scripts; null runs none.
			/// </summary>
			string PageScript { get; set; }
		}
	}
}
