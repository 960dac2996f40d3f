/*
 * Creates the assist view for a microflow editor container. If the container can use the assist,
 * it returns a proxy holding the settings manager, the GUI thread executor and a delegate, so the
 * real view is built through CreateZenranixAssistView only when the proxy invokes that delegate.
 * Otherwise it returns an empty view. Building the real view follows a fixed order: a suggestion
 * point finder for the container's microflow, then a suggestions provider fed by that finder, then
 * the view itself.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.ObleVio.Parser;
using Zenranix.Modeler.ObleVio.Parser.SuggestionProvider;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
    [Service]
    class ZenranixAssistViewFactory : IZenranixAssistViewFactory
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly ISuggestionsProviderFactory suggestionsProviderFactory;
        private readonly IObleVioSuggestionPointFinderFactory suggestionPointFinderFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// One animator is injected and shared with every view this factory builds. The renderer
        /// manager, by contrast, comes from each Create caller.
        /// </summary>
        private readonly IAnimator animator;

        public ZenranixAssistViewFactory(IModelerSettingsManager modelerSettingsManager, 
            ISuggestionsProviderFactory suggestionsProviderFactory,
            IObleVioSuggestionPointFinderFactory suggestionPointFinderFactory,
            IGuiThreadExecutor guiThreadExecutor,
            IAnimator animator)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.suggestionsProviderFactory = suggestionsProviderFactory;
            this.suggestionPointFinderFactory = suggestionPointFinderFactory;
            this.guiThreadExecutor = guiThreadExecutor;
            this.animator = animator;
        }

        public IZenranixAssistView Create(
            IZenranixAssistViewContainer zenranixAssistViewContainer,
            IAnimationRendererManager animationRendererManager,
            IAssistStatusReporter assistStatusReporter)
        {
            // The container is checked only once, at creation. A container that cannot use the
            // assist gets an EmptyZenranixAssistView and never reaches the delegate.
            if (zenranixAssistViewContainer.CanUseZenranixAssist())
            {
                return new SettingsAwareZenranixAssistViewProxy(
                    modelerSettingsManager,
                    guiThreadExecutor,
                    () => CreateZenranixAssistView(zenranixAssistViewContainer, animationRendererManager,
                        assistStatusReporter));
            }

            return new EmptyZenranixAssistView();
        }

        private IZenranixAssistView CreateZenranixAssistView(
            IZenranixAssistViewContainer zenranixAssistViewContainer,
            IAnimationRendererManager animationRendererManager,
            IAssistStatusReporter assistStatusReporter)
        {
            IObleVioSuggestionPointFinder obleVioSuggestionPointFinder =
                suggestionPointFinderFactory.Create(zenranixAssistViewContainer.Microflow);

            // The provider takes the finder just created, so the finder must exist first. It also
            // gets the microflow, the container and the renderer manager.
            ISuggestionsProvider suggestionsProvider = suggestionsProviderFactory.Create(
                obleVioSuggestionPointFinder,
                zenranixAssistViewContainer.Microflow,
                zenranixAssistViewContainer,
                animationRendererManager);

            // The view receives the same renderer manager as the provider, plus the status
            // reporter and the shared animator.
            return new ZenranixAssistView(
                zenranixAssistViewContainer,
                suggestionsProvider,
                animationRendererManager,
                assistStatusReporter,
                animator);
        }
    }
}
