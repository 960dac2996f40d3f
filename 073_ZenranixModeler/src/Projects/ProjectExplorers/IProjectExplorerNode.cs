/*
 * Defines project explorer tree nodes. These are generic tree nodes that also carry an id, a
 * version control status and an inherited status, and they can be activated.
 */
using System;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	public interface IProjectExplorerNode : INode, INode<object>
	{
		Guid Id { get; }
		ProjectStatusKind Status { get; }
		InheritedStatus InheritedStatus { get; }
		
		void ActivateNode();
	}

	public enum InheritedStatus
	{
		Normal,
		Change,
		Conflict
	}
}
