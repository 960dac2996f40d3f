/*
 * Builds the assist view for a microflow editor container. If the container can't use assist, a
 * do-nothing view is returned. Otherwise a settings-aware proxy gets a delegate that builds the
 * suggestion point finder for the container's microflow, a suggestions provider from it, and the
 * real view. The proxy decides when, and how often, that delegate runs.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Extension;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	[Service]
	internal class ZenranixAssistViewFactory : IZenranixAssistViewFactory
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly ISuggestionsProviderFactory suggestionsProviderFactory;
		private readonly IObleVioSuggestionPointFinderFactory suggestionPointFinderFactory;
		private readonly IGuiThreadExecutor guiThreadExecutor;

		public ZenranixAssistViewFactory(IModelerSettingsManager modelerSettingsManager,
			ISuggestionsProviderFactory suggestionsProviderFactory,
			IObleVioSuggestionPointFinderFactory suggestionPointFinderFactory, IGuiThreadExecutor guiThreadExecutor)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			this.suggestionsProviderFactory = suggestionsProviderFactory;
			this.suggestionPointFinderFactory = suggestionPointFinderFactory;
			this.guiThreadExecutor = guiThreadExecutor;
		}

		public IZenranixAssistView Create(IZenranixAssistViewContainer zenranixAssistViewContainer, IAnimationRendererManager animationRendererManager, IAssistStatusReporter assistStatusReporter)
		{
			if (zenranixAssistViewContainer.CanUseZenranixAssist())
			{
				// The delegate captures the container, animation manager and status reporter, so
				// the proxy can build a view later with the same arguments.
				return new SettingsAwareZenranixAssistViewProxy(modelerSettingsManager, guiThreadExecutor, () =>
					CreateZenranixAssistView(zenranixAssistViewContainer, animationRendererManager, assistStatusReporter));
			}

			return new EmptyZenranixAssistView();
		}
		
		private IZenranixAssistView CreateZenranixAssistView(IZenranixAssistViewContainer zenranixAssistViewContainer, IAnimationRendererManager animationRendererManager, IAssistStatusReporter assistStatusReporter)
		{
			// The finder comes first because the provider is created from it; the view then
			// subscribes to that provider's status events.
			IObleVioSuggestionPointFinder obleVioSuggestionPointFinder = suggestionPointFinderFactory.Create(zenranixAssistViewContainer.Microflow);
			ISuggestionsProvider suggestionsProvider = suggestionsProviderFactory.Create(obleVioSuggestionPointFinder, zenranixAssistViewContainer.Microflow, zenranixAssistViewContainer, animationRendererManager);
			// Each call makes a new provider, which the view owns and disposes.
			return new ZenranixAssistView(zenranixAssistViewContainer, suggestionsProvider, assistStatusReporter);
		}
	}
}
