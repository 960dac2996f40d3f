// The contract between the microflow editor (076 MicroflowEditor) and the Logic Bot canvas view of this part;
// written here, in the namespace its callers use, as 076 declares it.
using Zenranix.Modeler.Microflows.Animations;

namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
    public interface IZenranixAssistViewFactory
    {
        /// <summary>
        /// The panel draws its animations through the given manager and reports through the given
        /// reporter.
        /// </summary>
        IZenranixAssistView Create(IZenranixAssistViewContainer zenranixAssistViewContainer, IAnimationRendererManager animationRendererManager, IAssistStatusReporter statusReporter);
    }
}
