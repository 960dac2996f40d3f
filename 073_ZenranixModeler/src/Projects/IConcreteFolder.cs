/*
 * A folder that also supports copy, delete and undo and has a settable Container. Rename returns a
 * bool, and its confirm flag defaults to true.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Projects
{
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Utility;

    public interface IConcreteFolder : IFolder, ICopyable, IDeletable, IUndoManagerProvider
    {
        // > UNDERLYING REFERENCE <
    
        IFolder Container { get;  set; }

        bool Rename(ActionMode mode, string newName, bool confirm = true);
    }
}
