/*
 * Describes an event's publish and subscribe rights in words for display, and ShowPubSub tells
 * whether there is anything to describe.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;

namespace Zenranix.BusinessEvents.SyviNor.IntegrationOverview;

internal static class EventDefinitionModelExtensions
{
    public static bool ShowPubSub(this EventDefinitionModel @this) => @this.CanPublish || @this.CanSubscribe;

    public static string PubSubDescription(this EventDefinitionModel @this)
    {
        // Both false gives an empty text, which is the case ShowPubSub filters out.
        return (@this.CanPublish, @this.CanSubscribe) switch
        {
            (false, false) => "",
            (false, true) => "Your app can subscribe to this event",
            (true, false) => "Your app can publish this event",
            (true, true) => "Your app can publish and subscribe to this event",
        };
    }
}
