namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public enum PricingType
    { 
        /// <summary>
        /// Ask covers apps whose price is given on request.
        /// </summary>
        Free, Paid, Ask,
        /// <summary>
        /// The name callers use for the same price-on-request apps.
        /// </summary>
        Inquiry = Ask,
    }
}
