namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Keeps microflow parameters in line with the operation.
    /// </summary>
    public interface IRestOperationParameterUpdater
    {
        /// <summary>
        /// Ensures that all parameters exist in the microflow. Creates any missing parameters, and deletes any that are no longer required.
        /// </summary>
        /// <param name="operation">The operation to update parameters for.</param>
        void UpdateUnknownMicroflowParameters(PublishedRestServiceOperation operation);
    }
}
