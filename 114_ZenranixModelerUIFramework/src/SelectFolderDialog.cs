/*
 * Extends the Eto folder picker with a settable caption for its confirm button. The caption is
 * stored in the platform handler, which must implement the extended IHandler, or the cast fails.
 */
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    [Eto.Handler(typeof(IHandler))]
    public class SelectFolderDialog: Eto.Forms.SelectFolderDialog
    {
        public interface IHandler: Eto.Forms.SelectFolderDialog.IHandler
        {
            string OpenButtonText { get;set; }
        }

        private IHandler Handler => (IHandler)base.Handler;

        public string OpenButtonText
        {
            get => Handler.OpenButtonText;
            set => Handler.OpenButtonText = value;
        }
    }
}
