/*
 * Property-grid form for a consumed app service document that adds Configuration and Timeout
 * groups after the base named-document properties. The radio groups write through the document's
 * setter methods, and the controls that follow depend on the current values. The Location choice
 * picks between a constant selector, a fixed parameter name or a URL box, and the timeout field is
 * added only when UseTimeOut is true. This branching runs while controls are collected, so the
 * layout reflects the values at that time.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class ConsumedAppServiceGridSpec : NamedDocumentPropertyGridForm<ConsumedAppService>
    {
        public ConsumedAppServiceGridSpec(ConsumedAppService consumedAppService) : base(consumedAppService)
        {
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);

            GroupBoxSpec configGroup = grp.AddGroupBox("Configuration");

            configGroup.AddRadioButtonsEnum<AppServiceLocationEnum>("Location")
                .Get(() => document.AppServiceLocation)
                .Set(v => document.SetAppServiceLocation(v));

            switch (document.AppServiceLocation)
            {
                case AppServiceLocationEnum.Constant:
                    // The selector is given the document name plus 'Location' (for example
                    // 'OrdersLocation' for a document named Orders) together with InitConstant.
                    configGroup.AddIdentifierSelector<ConstantIdentifier, Constant>(document, "Constant",
                        constant => CommonSelectors.SelectDocument(document, constant, true, document.Name + "Location",
                            InitConstant))
                        .Get(() => document.LocationConstantId)
                        .Set(v => document.SetLocationConstantId(v));
                    break;
                case AppServiceLocationEnum.Parameter:
                    // The Parameter case shows the fixed text 'AppServiceLocation', not a value
                    // from the document.
                    configGroup.AddTextBox("Parameter name")
                        .Get(() => string.Format("AppServiceLocation"));
                    break;
                default:
                    configGroup.AddTextBox("URL")
                        .Get(() => document.Location);
                    break;
            }

            GroupBoxSpec timeOutGroup = grp.AddGroupBox("Timeout");
            timeOutGroup.AddRadioButtonsBool("Use timeout on actions")
                .Get(() => document.UseTimeOut)
                .Set(v => document.SetUseTimeOut(v));

            if (document.UseTimeOut)
            {
                // The control is bounded to 1 through int.MaxValue seconds.
                timeOutGroup.AddNumericUpDown("Timeout (s)", 1, int.MaxValue)
                    .Get(() => document.TimeOut)
                    .Set(v => document.SetTimeOut(v));
            }
        }

        /// <summary>
        /// Prepares a constant as a String whose default value is the document's current Location,
        /// and returns true.
        /// </summary>
        private bool InitConstant(IConstant constant)
        {
            constant.DataType = DataType.String;
            constant.DefaultValue = document.Location;
            return true;
        }
    }
}
