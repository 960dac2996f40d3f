/*
 * Recommends a start event, inheriting all behaviour and adding no members.
 */
using System;
using Zenranix.Modeler.Microflows;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class StartEventRecommendation : NoActionMicroflowObjectRecommendation<StartEvent>
    {
    }
}
