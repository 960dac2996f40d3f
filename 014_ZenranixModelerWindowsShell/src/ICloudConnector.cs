using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Wrapper around connection to Sprintr. Can be replaced by a dummy implementation.
    /// </summary>
    public interface ICloudConnector
    {
        /// <summary>
        /// Occurs when the <see cref="Apps" /> collection has changed.
        /// </summary>
        event Action AppsChanged;

        /// <summary>
        /// Gets the base URI of the cloud.
        /// </summary>
        /// <value>The base URI of the cloud.</value>
        string BaseUri { get; }

        /// <summary>
        /// Gets the apps the current user can develop.
        /// </summary>
        ReadOnlyList<IAppInfo> Apps { get; }
    }
}
