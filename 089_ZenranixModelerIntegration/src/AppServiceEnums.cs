/*
 * Declares three enums for app services: where a service came from, its publication state, and
 * whether its location is the default, a constant or a parameter.
 */
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public enum AppServiceSource
    {
        /// <summary>
        /// Gives a display text with a space, which the other members do not have.
        /// </summary>
        [Description("App Store")]
        AppStore,

        File,

        Url
    }

    public enum AppServiceState
    {
        Draft,
        Consumable,
        Deprecated
    }

    public enum AppServiceLocationEnum
    {
        Default,
        Constant,
        Parameter
    }
}
