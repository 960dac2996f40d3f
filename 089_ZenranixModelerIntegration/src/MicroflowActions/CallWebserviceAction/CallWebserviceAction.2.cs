/*
 * Two plain enums for the web service call action: OldResultHandlingEnum, whose four members are
 * all marked UsedImplicitly, and RequestHandlingEnum, with Mapping, Simple, Advanced and Custom.
 */
namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
{
    public enum OldResultHandlingEnum
    {
        [Zenranix.Common.UsedImplicitly]
        Map,
        [Zenranix.Common.UsedImplicitly]
        Store,
        [Zenranix.Common.UsedImplicitly]
        [System.ComponentModel.Description("Map 'n Store™")]
        MapAndStore,
        [Zenranix.Common.UsedImplicitly]
        Ignore,
    }

    public enum RequestHandlingEnum
    {
        Mapping,
        Simple,
        Advanced,
        Custom
    }
}
