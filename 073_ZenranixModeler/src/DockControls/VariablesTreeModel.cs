/*
 * Supplies the variables tree for one debug event and fetches object members and list entries from
 * the debugger only when a node is expanded. Root children come straight from the event. Deeper
 * levels first return a single "(retrieving...)" placeholder while BackgroundUtil runs the fetch;
 * the result is then cached on the node, and OnStructureChanged makes the tree ask for the
 * children again. Fetching reaches two depths: a top-level object or list, and an object inside a
 * top-level list.
 */
using System.Collections;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DockControls
{
    class VariablesTreeModel : TreeModelBase
    {
        private readonly IDebuggerController debuggerController;
        private readonly IDebugEvent debugEvent;
        private readonly bool removeCollapsedNodes;

        public VariablesTreeModel(IDebuggerController debuggerController, IDebugEvent debugEvent, bool removeCollapsedNodes)
        {
            this.debuggerController = debuggerController;
            this.debugEvent = debugEvent;
            this.removeCollapsedNodes = removeCollapsedNodes;
        }

        /// <summary>
        /// When enabled, collapsing an object or list clears its cached children, so GetChildren
        /// sees them as unloaded and fetches them again on the next expansion; the return value
        /// reports whether anything was cleared.
        /// </summary>
        public override bool RemoveCollapsedNode(TreePath treePath)
        {
            if (!removeCollapsedNodes)
                return false;

            var objectValue = treePath.LastNode as ObjectValue;
            if (objectValue != null)
            {
                objectValue.Members = null;
                return true;
            }

            var listValue = treePath.LastNode as ListValue;
            if (listValue != null)
            {
                listValue.Objects = null;
                return true;
            }

            return false;
        }

        public override IEnumerable GetChildren(TreePath treePath)
        {
            if (treePath.IsEmpty())
            {
                return debugEvent.Apply(e => e.GetVariables(), null);
            }

            var objectValue = treePath.LastNode as ObjectValue;
            // Cached children are returned at once; a null Members or Objects means they have not
            // been loaded yet or were cleared on collapse.
            if (objectValue?.Members != null)
                return objectValue.Members;

            var listValue = treePath.LastNode as ListValue;
            if (listValue?.Objects != null)
                return listValue.Objects;

            // Length 1 means a top-level variable, fetched by name; only SimpleValue members are
            // kept, so an object's members never expand further.
            if (treePath.FullPath.Length == 1 && objectValue != null)
            {
                BackgroundUtil.Do(
                    () => debuggerController.GetObject(debugEvent.DebugId, objectValue.Name),
                    result =>
                    {
                        objectValue.Members = result.Object.GetMembers().OfType<SimpleValue>().ToList();
                        // The structure change makes the tree call GetChildren again for this
                        // path, which now returns the cached list instead of the placeholder.
                        OnStructureChanged(new TreePathEventArgs(treePath));
                    },
                    ex => HandleError(ex, $"object variable '{objectValue.Name}'"));

                return GetRetrievingValue();
            }

            if (treePath.FullPath.Length == 1 && listValue != null)
            {
                BackgroundUtil.Do(
                    () => debuggerController.GetList(debugEvent.DebugId, listValue.Name),
                    result =>
                    {
                        listValue.Objects = result.GetObjects().ToList();
                        OnStructureChanged(new TreePathEventArgs(treePath));
                    },
                    ex => HandleError(ex, $"list variable '{listValue.Name}'"));

                return GetRetrievingValue();
            }

            // Length 2 with an object last can only be an element of a top-level list, because
            // object members are filtered to simple values; this is why the first node can be cast
            // to ListValue.
            if (treePath.FullPath.Length == 2 && objectValue != null)
            {
                var otherListValue = (ListValue) treePath.FullPath[0];

                BackgroundUtil.Do(
                    () => debuggerController.GetObjectFromList(debugEvent.DebugId, otherListValue.Name, objectValue.Index),
                    result =>
                    {
                        objectValue.Members = result.Object.GetMembers().OfType<SimpleValue>().ToList();
                        OnStructureChanged(new TreePathEventArgs(treePath));
                    },
                    ex => HandleError(ex, $"object {objectValue.Index + 1} in list variable '{otherListValue.Name}'"));

                return GetRetrievingValue();
            }

            // Any other path, such as a simple value or deeper nesting, has no children.
            return null;
        }

        private static void HandleError(System.Exception exception, string what)
        {
            // Failures of the InvalidStateError type are dropped silently; every other failure
            // opens a top-level error dialog with the full exception text.
            if (exception is DebuggerException && ((DebuggerException)exception).Type == DebuggerExceptionType.InvalidStateError)
                return;

            Dialogs.ErrorTopLevel($"An error occurred while retrieving information for {what}.", exception.ToString());
        }

        private static IEnumerable GetRetrievingValue()
        {
            // A one-element sequence holding a Placeholder SimpleValue; because it is a
            // SimpleValue, IsLeaf keeps it from expanding.
            return new SimpleValue(SimpleValueType.Placeholder, "(retrieving...)", "", "").Singleton();
        }

        public override bool IsLeaf(TreePath treePath)
        {
            // Only simple values are leaves, so objects and lists show an expander even before
            // their children are known.
            return treePath.LastNode is SimpleValue;
        }
    }
}
