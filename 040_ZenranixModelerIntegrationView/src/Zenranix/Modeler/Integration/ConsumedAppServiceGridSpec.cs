/*
 * Builds the property grid for a consumed app service document, adding Configuration and Timeout
 * groups to the named-document controls. The location control depends on AppServiceLocation at the
 * moment CollectControls runs: a constant selector, a fixed parameter-name box, or the URL.
 * Likewise, the timeout box is added only when UseTimeOut is already true. InitConstant is handed
 * to the constant selector as a callback that prepares a constant.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	public class ConsumedAppServiceGridSpec : NamedDocumentPropertyGridForm<ConsumedAppService>
	{
		public ConsumedAppServiceGridSpec(ConsumedAppService consumedAppService)
			: base(consumedAppService)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			base.CollectControls(grp, uiForm);

			var configuration = GroupUtil.AddGroupBox(grp, "Configuration");
			configuration.AddRadioButtonsEnum<AppServiceLocationEnum>("Location").Get(() => document.AppServiceLocation).Set(v => document.AppServiceLocation = v);

			switch (document.AppServiceLocation)
			{
				case AppServiceLocationEnum.Constant:
					// The selector gets the name document.Name + "Location", so a service named
					// Orders gives OrdersLocation. It also gets InitConstant and the
					// ExecutionEnvironment module category.
					configuration.AddIdentifierSelector<ConstantIdentifier, Constant>(document, "Constant", constant => CommonSelectors.SelectDocument(document, constant, true, document.Name + "Location", InitConstant, ModuleCategory.ExecutionEnvironment))
						.Get(() => document.LocationConstantId).Set(v => document.LocationConstantId = v);
					break;

				case AppServiceLocationEnum.ParameterOnCall:
					// The box always shows the literal text AppServiceLocation, since the format
					// string has no placeholders.
					configuration.AddTextBox("Parameter name").Get(() => string.Format("AppServiceLocation"));
					break;

				default:
					configuration.AddTextBox("URL").Get(() => document.Location);
				break;
			}

			var timeout = GroupUtil.AddGroupBox(grp, "Timeout");
			timeout.AddRadioButtonsBool("Use timeout on actions", "Yes", "No", is2ArgumentClass: false, defaultOption: 0)
				.Get(() => document.UseTimeOut).Set(v => document.UseTimeOut = v);

			if (document.UseTimeOut)
				timeout.AddNumericUpDown("Timeout (s)", 1, int.MaxValue).Get(() => document.TimeOut).Set(v => document.TimeOut = v);
		}

		private bool InitConstant(IConstant constant)
		{
			// The constant becomes a string whose default is the service's current Location, and
			// the callback reports true.
			constant.DataType = DataType.String;
			constant.DefaultValue = document.Location;
			return true;
		}
	}
}
