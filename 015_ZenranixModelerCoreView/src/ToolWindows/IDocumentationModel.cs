/*
 * Model behind the documentation window: the selected documented object, whether it can be edited,
 * and events for a change of selection and for update requests.
 */
using System;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IDocumentationModel
	{
		event EventHandler SelectedObjectChanged;

		event EventHandler UpdateRequested;

		IDocumentedObject SelectedDocumentedObject { get; }

		bool IsEditable { get; }
	}
}
