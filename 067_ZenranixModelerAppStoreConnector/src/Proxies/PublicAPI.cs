/*
 * Defines publisher kinds and privacy filter choices, each privacy choice carrying a Description
 * caption.
 */
using System.ComponentModel;
using Zenranix.Modeler.AppStoreConnector.AppStoreService;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public enum PublisherType
    {
        Employee, Organisation,
    }
}

namespace Zenranix.Modeler.AppStoreConnector
{
    /// <summary>
    /// Private and Corporate share Company's value. AppOverviewDataSource excludes private apps for
    /// Public and public apps for Company.
    /// </summary>
    public enum PrivacyType
    {
        [Description("All apps")]
        All,
        [Description("Zenranix community apps")]
        Public,
        [Description("My company apps")]
        Company,
        /// <summary>
        /// The name callers use for the same private (company) apps.
        /// </summary>
        Private = Company,
        Corporate = Company
    }
}
