using System.ComponentModel;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Shows and closes the extensions' own modal dialogs: an Eto dialog holding the IDE's web view, which a
    /// WebViewModalDialogViewModel is handed; the view model's CloseDialog closes it.
    /// </summary>
    [Service]
    public class DialogService : IDialogService
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public void ShowDialog(ModalDialogViewModelBase dialog)
        {
            var webView = new WebViewAdapter();
            using var window = new Dialog { Title = dialog.Title, Content = webView, Resizable = true };
            window.ClientSize = new Size(dialog.Width ?? -1, dialog.Height ?? -1);
            // The extension may change the height once its page has loaded.
            PropertyChangedEventHandler resize = (sender, e) =>
            {
                if (e.PropertyName == nameof(ModalDialogViewModelBase.Height))
                    window.ClientSize = new Size(window.ClientSize.Width, dialog.Height ?? -1);
            };
            ((INotifyPropertyChanged)dialog).PropertyChanged += resize;
            window.Closing += (sender, e) => dialog.OnClosing?.Invoke(e);
            window.Closed += (sender, e) => dialog.OnClosed?.Invoke();
            dialog.CloseDialog = window.Close;
            dialog.ExceptionOccurred = exception => LoggerUtil.ErrorException(logger, $"The dialog '{dialog.Title}' failed.", exception);
            try
            {
                (dialog as WebViewModalDialogViewModel)?.InitWebView(webView);
                window.ShowModal();
            }
            finally
            {
                ((INotifyPropertyChanged)dialog).PropertyChanged -= resize;
            }
        }

        public void CloseDialog(ModalDialogViewModelBase dialog) => dialog.CloseDialog?.Invoke();
    }
}
