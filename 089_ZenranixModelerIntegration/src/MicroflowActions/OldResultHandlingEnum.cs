/*
 * Four result handling modes: map, store, both together, or ignore. Each member carries a
 * UsedImplicitly marker.
 */
using System.ComponentModel;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    public enum OldResultHandlingEnum
    {
        [UsedImplicitly]
        Map,
        [UsedImplicitly]
        Store,

        [UsedImplicitly]
        [Description("Map 'n Store™")]
        MapAndStore,

        [UsedImplicitly]
        Ignore
    }
}
