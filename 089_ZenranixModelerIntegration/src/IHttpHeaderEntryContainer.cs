using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Document types that implement this interface contain an HttpHeaderEntry collection.
    /// This interface is used to abstract the full management of this collection away to the HttpHeaderEntries user control.
    /// </summary>
    public interface IHttpHeaderEntryContainer : IDocumentObject, IUndoManagerProvider
    {
        /// <summary>
        /// A list of variables when in scope
        /// </summary>
        IList<Variable> ScopeVariables { get; }
    }
}
