/*
 * Reads and writes text or typed byte data on the clipboard, sending every access through the GUI
 * thread executor and retrying when the clipboard raises COM errors. All four public operations go
 * through the generic retry helper, and SetClipboardInstance swaps the data object they act on.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Clipboard
{
    [Service]
    internal class SystemClipboardProvider : ISystemClipboardProvider
    {
        private IGuiThreadExecutor guiThreadExecutor;
        private IDataObject clipboard;

        public SystemClipboardProvider(IGuiThreadExecutor guiThreadExecutor)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            clipboard = Eto.Forms.Clipboard.Instance;
        }

        public void SetText(string text)
        {
            TryTenTimes(etoClipboard => etoClipboard.Text = text);
        }

        public void SetData(byte[] data, string clipboardType)
        {
            TryTenTimes(etoClipboard => etoClipboard.SetData(data, clipboardType));
        }

        public string GetText()
        {
            return TryTenTimes(etoClipboard => etoClipboard.Text);
        }

        public byte[] GetData(string clipboardType)
        {
            return TryTenTimes(etoClipboard => etoClipboard.GetData(clipboardType));
        }

        private void TryTenTimes(Action<IDataObject> action)
        {
            // Adapts void actions to the generic helper by returning a dummy value.
            TryTenTimes(etoClipboard => { action(etoClipboard); return true; });
        }

        /// <summary>
        /// Makes up to ten attempts: the counter drops before each try, a COMException waits 100 ms
        /// and retries, and the tenth failure rethrows, so the worst case sleeps nine times. Any
        /// other exception propagates at once.
        /// </summary>
        private T TryTenTimes<T>(Func<IDataObject, T> action)
        {
            int tries = 10;
            T response = default;

            while (true)
            {
                try
                {
                    tries--;
                    response = guiThreadExecutor.Execute(() => action(clipboard));
                    break;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    if (tries == 0)
                        throw;

                    System.Threading.Thread.Sleep(100);
                }
            }
            return response;
        }

        public void SetClipboardInstance(IDataObject dataObject)
        {
            clipboard = dataObject;
        }
    }
}
