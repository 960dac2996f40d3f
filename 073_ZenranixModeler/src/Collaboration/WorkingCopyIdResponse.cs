using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration
{
    /// <summary>
    /// This class is exists for backwards compatibility. 9.2 servers will respond with Id property, 9.3 and above will respond with WorkingCopyId.
    /// </summary>
    internal class WorkingCopyIdResponse
    {
        [UsedImplicitly]
        public string Id { get; set; }

        /// <summary>
        /// Null when the server answers with only Id.
        /// </summary>
        public string WorkingCopyId { get; [UsedImplicitly] set; }
    }
}
