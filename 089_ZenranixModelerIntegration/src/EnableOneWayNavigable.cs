/*
 * A platform support filter that permits one schema Reason, NoNavigationPropertyOnOtherSide,
 * returning a new array holding it on each call.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class EnableOneWayNavigable : IPlatformSupportFilter
    {
        public IEnumerable<Reason> AllowedReasons()
        {
            return new Reason[]
            {
                Reason.NoNavigationPropertyOnOtherSide
            };
        }
    }
}
