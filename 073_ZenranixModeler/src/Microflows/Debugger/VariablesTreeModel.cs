/*
 * Supplies the rows of the variables tree for one debug event, loading object and list contents
 * lazily from the debugger controller. The root lists the event's variables. Expanding an object
 * or list whose contents are not yet known starts a background fetch and returns a single
 * "(retrieving...)" placeholder. On success the result is stored on the node and a structure
 * change is raised, so the tree asks again and gets the cached contents; failures go to
 * HandleError.
 */
using System;
using System.Collections;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
	internal class VariablesTreeModel : TreeModelBase
	{
		private readonly IDebuggerController debuggerController;
		private readonly IDebugEvent debugEvent;

		public VariablesTreeModel(IDebuggerController debuggerController, IDebugEvent debugEvent)
		{
			this.debuggerController = debuggerController;
			this.debugEvent = debugEvent;
		}

		/// <summary>
		/// Dispatches on path depth: depth 1 is a top-level variable and depth 2 is an element
		/// inside a list variable. Any other path without cached children yields null, meaning it
		/// has no children.
		/// </summary>
		public override IEnumerable GetChildren(TreePath treePath)
		{
			if (treePath.IsEmpty())
				return this.debugEvent.Apply(e => e.GetVariables());

			var objectValue = treePath.LastNode as ObjectValue;
			// A non-null collection counts as loaded even when it is empty, so a fetched empty
			// object or list is not requested again.
			if (objectValue != null && objectValue.Members != null)
				return objectValue.Members;

			var listValue = treePath.LastNode as ListValue;
			if (listValue != null && listValue.Objects != null)
				return listValue.Objects;

			// Object variables are treated as containers so that their members can be retrieved. We cannot determine the
			// type of the variable a priori. As a result, objects will always appear to be containers, even if they
			// have no members.
			if (treePath.FullPath.Length == 1 && objectValue != null)
			{
				BackgroundUtil.Do(
					() => this.debuggerController.GetObject(this.debugEvent.DebugId, objectValue.Name),
					delegate(GetObjectResult result)
					{
						// Only SimpleValue members are kept, and IsLeaf treats those as leaves, so
						// an object's members cannot be expanded further.
						objectValue.Members = result.Object.GetMembers().OfType<SimpleValue>().ToList();
						this.OnStructureChanged(new TreePathEventArgs(treePath));
					},
					delegate(Exception e)
					{
						HandleError(e, "object variable '" + objectValue.Name + "'");
					}
				);

				return GetRetrievingValue();
			}

			if (treePath.FullPath.Length == 1 && listValue != null)
			{
				BackgroundUtil.Do(
					() => this.debuggerController.GetList(this.debugEvent.DebugId, listValue.Name),
					delegate(GetListResult result)
					{
						listValue.Objects = result.GetObjects().ToList();
						this.OnStructureChanged(new TreePathEventArgs(treePath));
					},
					delegate(Exception e)
					{
						HandleError(e, "list variable '" + listValue.Name + "'");
					}
				);

				return GetRetrievingValue();
			}

			if (treePath.FullPath.Length == 2 && objectValue != null)
			{
				// A depth-2 object is read as element Index of the list variable at the root of
				// the path, so that root is assumed to be a ListValue.
				ListValue otherListValue = (ListValue)treePath.FullPath[0];
				BackgroundUtil.Do(
					() => this.debuggerController.GetObjectFromList(this.debugEvent.DebugId, otherListValue.Name, objectValue.Index),
					delegate(GetObjectResult result)
					{
						objectValue.Members = result.Object.GetMembers().OfType<SimpleValue>().ToList();
						this.OnStructureChanged(new TreePathEventArgs(treePath));
					},
					delegate(Exception e)
					{
						// Index is zero-based, so the message adds one: Index 0 is reported as
						// object 1.
						HandleError(e, "object " + (objectValue.Index + 1) + " in list variable '" + otherListValue.Name + "'");
					}
				);

				return GetRetrievingValue();
			}

			return null;
		}

		private static void HandleError(Exception exception, string what)
		{
			var debuggerException = exception as DebuggerException;
			if (debuggerException != null && debuggerException.Type == DebuggerExceptionType.InvalidStateError)
				return; // Suppress this. There is usually a delay between pause and an asynchronous request like this one.

			Dialogs.ErrorTopLevel("An error occurred while retrieving information for " + what + ".", exception.ToString());
		}

		private static IEnumerable GetRetrievingValue()
		{
			// The placeholder is a SimpleValue, so IsLeaf keeps it unexpandable while loading.
			return new SimpleValue(SimpleValueType.Placeholder, "(retrieving...)", "", "", null).Singleton();
		}

		/// <summary>
		/// Only SimpleValue nodes are leaves, so list values also always show as expandable, which
		/// lets GetChildren fetch their contents.
		/// </summary>
		public override bool IsLeaf(TreePath treePath)
		{
			return treePath.LastNode is SimpleValue;
		}
	}
}
