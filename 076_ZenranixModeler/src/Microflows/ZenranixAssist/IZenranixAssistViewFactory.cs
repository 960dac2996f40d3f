/*
 * Builds an assist view bound to its container, an animation renderer manager and a status
 * reporter.
 */
using Zenranix.Modeler.Microflows.Animations;

namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
    public interface IZenranixAssistViewFactory
    {
        IZenranixAssistView Create(IZenranixAssistViewContainer zenranixAssistViewContainer, IAnimationRendererManager animationRendererManager, IAssistStatusReporter statusReporter);
    }
}
