namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Text shown for one entry when choosing how to update or switch a contract.
    /// </summary>
    public interface ISwitchSpecInfo
    {
        string Title { get; }       // Human Name
        /// <summary>
        /// Expected to hold a DataHub specification name.
        /// </summary>
        string GroupName { get; }   // the group text, should be a DataHub Specification name.
        string GroupText { get; }   // A group text that indicates when this info makes sense.
    }
}
