/*
 * Builds the assist view for a microflow view container. Containers that cannot use the assist get
 * an EmptyZenranixAssistView. Otherwise a SettingsAwareZenranixAssistViewProxy is returned,
 * holding the modeler settings manager, the GUI thread executor and a delegate that builds the
 * real view. The delegate creates a suggestion point finder for the container's microflow, passes
 * it to a new suggestions provider, and then builds the ZenranixAssistView from the provider and
 * the shared animator.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.Main;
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
        private readonly IAnimator animator;

        public ZenranixAssistViewFactory(
            IModelerSettingsManager modelerSettingsManager, 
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

        public IZenranixAssistView Create(IZenranixAssistViewContainer zenranixAssistViewContainer, IAnimationRendererManager animationRendererManager, IAssistStatusReporter assistStatusReporter)
        {
            // The check runs once, at creation time, and fixes which kind of view this container
            // gets.
            if (zenranixAssistViewContainer.CanUseZenranixAssist())
            {
                // The real view is not built here. The proxy receives a delegate and decides when
                // to call it.
                return new SettingsAwareZenranixAssistViewProxy(
                    modelerSettingsManager, guiThreadExecutor, 
                    () => CreateZenranixAssistView(zenranixAssistViewContainer, animationRendererManager, assistStatusReporter));
            }
            return new EmptyZenranixAssistView();
        }

        /// <summary>
        /// Each call builds a new finder, provider and view. The finder has to exist before the
        /// provider, which takes it as an argument.
        /// </summary>
        private IZenranixAssistView CreateZenranixAssistView(IZenranixAssistViewContainer zenranixAssistViewContainer, IAnimationRendererManager animationRendererManager, IAssistStatusReporter assistStatusReporter)
        {
            IObleVioSuggestionPointFinder suggestionPointFinder = suggestionPointFinderFactory.Create(zenranixAssistViewContainer.Microflow);
            ISuggestionsProvider suggestionsProvider = suggestionsProviderFactory.Create(suggestionPointFinder, zenranixAssistViewContainer.Microflow, zenranixAssistViewContainer, animationRendererManager);
            // The animator comes from this factory's constructor, so every view it builds shares
            // the same instance, while the animation renderer manager and status reporter come
            // from each call.
            return new ZenranixAssistView(zenranixAssistViewContainer, suggestionsProvider, animationRendererManager, assistStatusReporter, animator);
        }
    }
}
