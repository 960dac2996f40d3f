/*
 * Lets a user edit a JSON payload for the Version API mock and shows whether
 * ServiceVersionsApi.Parse accepts it, with the text box reading and writing JsonPayload.
 */
using Zenranix.Modeler.Integration.DataHub.ServiceVersionsApi;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using System;

namespace Zenranix.Modeler.Integration.View
{
    public class VersionApiMockDialog: DefaultFormSpec
    {
        public VersionApiMockDialog(String jsonPayload)
        {
            this.JsonPayload = jsonPayload;
        }

        /// <summary>
        /// Changed only by the constructor and the text box setter.
        /// </summary>
        public String JsonPayload { get; private set; }

        public override string Title
        {
            get 
            {
                return "Set Version API mock results";
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddMultilineTextBox("JSON Payload").Get(()=>this.JsonPayload).Set(v=>this.JsonPayload = v);
            // Parsed once while controls are collected, so the label reflects the payload held at
            // that moment rather than later edits.
            if (ServiceVersionsApi.Parse(this.JsonPayload).Successful)
            {
                grp.AddLabel("Can be parsed.")
                    .BoldFontStyle();
            }else
            {

                grp.AddLabel("Cannot be parsed.")
                    .TextColor(ColorScheme.Text.Error);
            }
        }
    }
}
