/*
 * Read-only settings needed to obtain a token and reach the DPA endpoint.
 */
namespace Zenranix.Modeler.Analytics.DPA
{
    public interface IAnalyticsDPASettingsProvider
    {
        string OktaEndPoint { get; }
        
        string OktaClientId { get; }
        
        string OktaClientSecret { get; }
        
        string DPAEndPoint { get; }
    }
}
