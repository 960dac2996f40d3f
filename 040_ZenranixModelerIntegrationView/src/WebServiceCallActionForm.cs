/*
 * Builds the properties form for a web service call microflow action by splitting the work across
 * five parts: operation, request header, request body, response and HTTP configuration. The form
 * passes each call on to those parts. CollectControls keeps the UI form it is given, so the HTTP
 * configuration part can trigger a full rebuild through RebuildContents. On OK, four parts commit
 * their pending edits first, and only then does the response part get to veto closing.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class WebServiceCallActionForm : MicroflowActionForm<WebServiceCallAction>
    {
        private readonly WebServiceCallOperationPart operationPart;
        private readonly WebServiceCallRequestPart requestHeader, requestBody;
        private readonly WebServiceCallResponsePart responsePart;
        private readonly HttpConfigurationFormPart httpConfigurationFormPart;

        public WebServiceCallActionForm(WebServiceCallAction action) : base(action)
        {
            operationPart = new WebServiceCallOperationPart(this);
            // Header and body use the same part type; the boolean flag chosen here (true for
            // header, false for body) is all that tells them apart.
            requestHeader = new WebServiceCallRequestPart(this, true);
            requestBody = new WebServiceCallRequestPart(this, false);
            // The response part is built from the action itself rather than from this form.
            responsePart = new WebServiceCallResponsePart(action);
            httpConfigurationFormPart = new HttpConfigurationFormPart(action.HttpConfiguration, RebuildContents);
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            requestHeader.OnShown();
            requestBody.OnShown();
        }
        /// <summary>
        /// uiForm is only set in CollectControls, so this rebuild callback assumes controls have
        /// already been collected at least once.
        /// </summary>
        private void RebuildContents() => uiForm.RebuildContents();

        private IUIFrameworkForm uiForm;

        public override void CollectControls(IGroup form, IUIFrameworkForm newUiForm)
        {
            this.uiForm = newUiForm;
            base.CollectControls(form, newUiForm);
        }

        protected override void CollectActionControls(IGroup form)
        {
            TabControlSpec pageCtl = form.AddTabControl();

            var operationTab = operationPart.CollectControls(pageCtl);
            // The client certificate controls go onto the tab returned by the operation part, not
            // onto a tab of their own.
            httpConfigurationFormPart.CollectClientCertificateControls(operationTab);
            httpConfigurationFormPart.CollectControls(pageCtl);

            requestHeader.CollectControls(pageCtl);
            requestBody.CollectControls(pageCtl);

            responsePart.CollectControls(pageCtl);
        }

        public void ResetHandling()
        {
            requestHeader.ResetHandling();
            requestBody.ResetHandling();
        }

        #region IDefaultModalProperties

        public override bool OnOKPressed()
        {
            operationPart.BeforeCommit();
            httpConfigurationFormPart.BeforeCommit();
            requestHeader.BeforeCommit();
            requestBody.BeforeCommit();

            // The other parts have already run BeforeCommit at this point; a true result here
            // keeps the form open and skips the base commit.
            if (responsePart.OnOKPressed().ShowErrorDialog())
            {
                return false;
            }

            return base.OnOKPressed();
        }

        #endregion
    }
}
