/*
 * Microflow-only activity that shows the configured home page; it has no properties of its own, so
 * its caption never varies and its checks are those of the base action class.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions
{
	/// <summary>
	/// Represents a page action which shows configured home page.
	/// </summary>
	[ModelClass("Microflows", "ShowHomePageAction", SdkName = "Microflows$ShowHomePageAction")]
	[AllowedFlows(AllowedIn.Microflows)]
	public sealed class ShowHomePageAction : MicroflowAction, IShowPageAction
	{
		/// <summary>
		/// Reported as true because showing a page takes effect on the client.
		/// </summary>
		public override bool HasClientSideEffect => true;

		public override string GetCaption()
		{
			return Localizations.I18nWithContext("Show home page", "Microflow activity");
		}

		public ShowHomePageAction(ActionActivity container)
			: base(container)
		{
		}

		/// <inheritdoc/>
		public override string GetHelpPageName()
		{
			return "show-home-page";
		}
	}
}
