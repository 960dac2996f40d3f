namespace Zenranix.Modeler.CloudConnector
{
    /// <summary>
    /// Provider of the cloud service endpoint.
    /// </summary>
    /// <remarks>
    /// This is separated from <see cref="ICloudConnector"/> to allow more flexibility in how the cloud service endpoint
    /// is resolved
    /// </remarks>
    public interface ICloudServiceEndPointProvider
    {
        /// <summary>
        /// Without an explicit address, the generated client falls back to a localhost default.
        /// </summary>
        string EndPointAddress { get; }
    }
}
