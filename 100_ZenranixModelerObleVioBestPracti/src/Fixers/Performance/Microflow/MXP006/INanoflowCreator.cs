/*
 * Declares a service that builds a nanoflow from a given microflow.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow.MXP006
{
    using Microflow = Zenranix.Modeler.Microflows.Microflow;
    public interface INanoflowCreator
    {
        Nanoflow CreateNanoflowFromMicroflow(Microflow microflow);
    }
}
