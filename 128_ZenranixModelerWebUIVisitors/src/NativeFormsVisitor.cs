namespace Zenranix.Modeler.WebUI.Visitors
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
    using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
    using Zenranix.ModelSDK.Client;

    /// <summary>
    /// Collects what is reachable on the native platform; show-page actions count only when the
    /// target page is exported for native.
    /// </summary>
    public class NativeFormsVisitor : ReachableFormsVisitor
    {
        public NativeFormsVisitor()
            : base(SupportedPlatform.Native)
        {
        }

        protected override bool ShouldProcess(IDocumentObject obj)
        {
            var call = obj as ShowPageAction;
            if (call != null)
            {
                // A page that is not a FormBase, or a null page, makes the action unreachable
                // here.
                return call.PageSettings.Page is FormBase formBase && (formBase?.IsNativeExported ?? false);
            }

            /* Can't visit microflow calls because the microflows may be sub-/after-/before-microflows of
             * microflows that are considered to be client-side only. Example: a debug-only sub-microflow
             * of a client microflow. These should not be considered reachable. */
            return !(obj is MicroflowCall) && base.ShouldProcess(obj);
        }
    }
}
