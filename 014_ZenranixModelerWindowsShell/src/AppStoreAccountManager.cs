/*
 * Runs the shell's App Store actions for the signed-in user: downloading an app for import,
 * downloading a version to a file, rating an app and requesting information from its publisher.
 * Each action first calls EnsureSignedInToMxID and returns early when that is false. The two
 * download paths also sign the shared client in and log it out afterwards. Service calls go
 * through the AppStoreDataManager, and the file transfer itself goes through the client. Most
 * failures are shown through Dialogs and end in a null or early return.
 */
using System;
using System.IO;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.WindowsShell
{
	public class AppStoreAccountManager
	{
		readonly IAppStoreContainer appStoreContainer;

		readonly AppStoreDataManager dataManager;

		readonly ZenranixClient client;

		public AppStoreAccountManager(IAppStoreContainer appStoreContainer, AppStoreDataManager dataManager)
		{
			this.appStoreContainer = appStoreContainer;
			this.dataManager = dataManager;
			// The client is bound once to the store's base address, which AppStoreLocation reads
			// from the data manager's configured endpoint.
			client = new ZenranixClient(dataManager.AppStoreLocation);
		}

		private IAppStoreContainer AppStoreContainer
		{
			get { return appStoreContainer; }
		}

		/// <summary>
		/// Returns the file path only when info.PreserveFile is set. Otherwise the temporary file
		/// is deleted after import and null is returned. An unsupported type, a declined sign-in or
		/// a failed login return null before any download.
		/// </summary>
		public string Download(HandlerInfo info)
		{
			if (info.Type == AppType.Unknown)
			{
				Dialogs.Info("The selected App is not supported by this version of the Modeler.");
				return null;
			}

			if (!AppStoreContainer.EnsureSignedInToMxID())
				return null;

			if (!Login())
				return null;

			var canImport = AppStoreContainer.CanImportApp(info);
			// Stays empty when CanImportApp refuses, so a caller that asked to preserve the file
			// then gets the empty string.
			string filePath = "";
			if (canImport.Successful)
			{
				filePath = Path.GetTempFileName();
				info.FilePath = filePath;
				try
				{
					var message = string.Format("Downloading '{0}'...", info.Name);
					var downloadResult = ProgressUtil.Do<Result>(message, () => UglyDownload(info));
					if (downloadResult.Successful)
						AppStoreContainer.ImportApp(info);
					else
						Dialogs.Error(downloadResult.ErrorMessage);
				}
				finally
				{
					// Runs even if the download or import throws, so the temporary file survives
					// only when the caller asked to keep it.
					if (!info.PreserveFile)
						File.Delete(filePath);
				}
			}
			else
			{
				Dialogs.Info(canImport.ErrorMessage);
			}

			client.Logout();

			if (!info.PreserveFile)
				return null;
			return filePath;
		}

		/// <summary>
		/// On success the caller owns the returned temporary file. On a reported failure or an
		/// exception the file is deleted here. The outer finally logs the client out on every path,
		/// including the early return.
		/// </summary>
		public string DownloadToFile(string versionId, string description)
		{
			if (!AppStoreContainer.EnsureSignedInToMxID())
				return null;

			if (!Login())
				return null;

			string tempFilePath = Path.GetTempFileName();
			try
			{
				try
				{
					var message = string.Format("Downloading '{0}'...", description);
					var downloadResult = ProgressUtil.Do<Result>(message, () => ReallyDownload(versionId, tempFilePath));
					if (downloadResult.Successful)
						return tempFilePath;

					Dialogs.Error(downloadResult.ErrorMessage);
					File.Delete(tempFilePath);
				}
				catch
				{
					File.Delete(tempFilePath);
					throw;
				}
			}
			finally
			{
				client.Logout();
			}
			return null;
		}

		public void Rate(string appId)
		{
			if (!AppStoreContainer.EnsureSignedInToMxID())
				return;

			MxReview review = null;
			var obtainResult = SafeProgressDo("Obtaining current review...", () =>
			{
				review = dataManager.GetReview(appId, AppStoreContainer.MxIDUserName);
			});
			if (!obtainResult.Successful)
				return;

			var popup = review == null ? new RatingPopup() : new RatingPopup(review.Rating, review.Text);

			var middle = RectangleUtil.GetMiddlePoint(AppStoreContainer.WindowBounds);
			// Centers the popup over the container window: a middle point at X 800 with a popup
			// 400 wide gives Left 600.
			popup.Left = middle.X - popup.Width / 2;
			popup.Top = middle.Y - popup.Height / 2;
			WpfUtil.ShowDialog(Dialogs.MainForm, popup);

			if (popup.DialogResult == true)
			{
				SafeProgressDo("Submitting review...", () =>
					dataManager.SubmitReview(appId, popup.Rating, popup.ReviewText, AppStoreContainer.MxIDUserName, AppStoreContainer.MxIDPassword));
			}
		}

		internal void RequestInformation(MxApp app)
		{
			if (!AppStoreContainer.EnsureSignedInToMxID())
				return;

			var popup = new RequestInfoPopup(app);
			var middle = RectangleUtil.GetMiddlePoint(AppStoreContainer.WindowBounds);
			popup.Left = middle.X - popup.Width / 2;
			popup.Top = middle.Y - popup.Height / 2;
			WpfUtil.ShowDialog(Dialogs.MainForm, popup);

			if (popup.DialogResult == true)
			{
				SafeProgressDo("Submitting request for information...", () =>
					dataManager.RequestInformation(app.AppId, popup.Subject, popup.Message, AppStoreContainer.MxIDUserName, AppStoreContainer.MxIDPassword));
			}
		}

		/// <summary>
		/// A ProgressException becomes an error dialog plus a failed Result carrying the inner
		/// exception's message. Other exception types still propagate.
		/// </summary>
		private static Result SafeProgressDo(string message, Action action)
		{
			try
			{
				ProgressUtil.Do(message, action);
				return Result.Success();
			}
			catch (ProgressException ex)
			{
				Dialogs.Error("An error occurred while connecting to the Zenranix App Store.", ex.InnerException.ToString());
				return Result.Failure(ex.InnerException.Message);
			}
		}

		private bool Login()
		{
			var loginResult = ProgressUtil.Do<Result<bool>>("Signing in...", () => client.Login(AppStoreContainer.MxIDUserName, AppStoreContainer.MxIDPassword));
			// There are three outcomes: success with true (signed in), success with false
			// (credentials rejected) or failure with an exception. Only the first returns true.
			if (loginResult.Successful && !loginResult.Value)
			{
				Dialogs.Error("Signing in to the Zenranix AppStore failed due to a wrong user name or password.");
				return false;
			}
			if (loginResult.Failed)
			{
				Dialogs.Error("An error occurred while signing in to the Zenranix AppStore.", loginResult.Exception.ToString());
				return false;
			}
			return true;
		}

		private Result UglyDownload(HandlerInfo info)
		{
			var urlResult = GetDownloadUrl(info.DownloadId, AppStoreContainer.MxIDUserName);
			if (urlResult.Failed)
				return urlResult.WithoutValue();

			string url = urlResult.Value;
			// For these app types the download URL itself is the payload, so it is written as text
			// into the file and nothing is fetched.
			if (info.Type == AppType.AppService || info.Type == AppType.AppServiceFromConsumer)
			{
				File.WriteAllText(info.FilePath, url);
				return Result.Success();
			}

			using (var stream = File.OpenWrite(info.FilePath))
			{
				return client.DownloadFile(url, stream);
			}
		}

		private Result ReallyDownload(string versionId, string targetFilePath)
		{
			var urlResult = GetDownloadUrl(versionId, AppStoreContainer.MxIDUserName);
			if (urlResult.Failed)
				return urlResult.WithoutValue();

			string url = urlResult.Value;
			using (var stream = File.OpenWrite(targetFilePath))
			{
				return client.DownloadFile(url, stream);
			}
		}

		/// <summary>
		/// Any exception is logged and replaced by a generic failure message, so callers get a
		/// Result instead of an exception.
		/// </summary>
		private Result<string> GetDownloadUrl(string versionId, string userName)
		{
			try
			{
				return Result.Success(dataManager.GetDownloadUrl(versionId, userName));
			}
			catch (Exception ex)
			{
				LoggerUtil.ErrorException(LogManager.GetCurrentClassLogger(), "Error while communicating with App Store.", ex);
				return Result.Failure<string>("An error occurred while connecting to the App Store. Please try again later.");
			}
		}
	}
}
