using System;

namespace Zenranix.Modeler.WorkingCopyConnector {
    /// <summary>
    /// A sync with the web modeler's working copy that the server refused or that failed.
    /// </summary>
    public class WorkingCopyConnectorException : Exception {
        public WorkingCopyConnectorException(String message) : base(message) {
        }
    }
}
