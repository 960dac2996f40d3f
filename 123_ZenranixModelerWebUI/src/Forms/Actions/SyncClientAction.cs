using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Synchronizes the offline data of the app with the server (what the old sync button did).
    /// </summary>
    [ModelClass("Forms", "SyncClientAction", SdkName = "Pages$SyncClientAction")]
    [UIName("Synchronize")]
    public sealed class SyncClientAction : ClientAction
    {
        public SyncClientAction(IActionContainer container) : base(container)
        {
        }

        protected override string ActionType => "sync";
    }
}
