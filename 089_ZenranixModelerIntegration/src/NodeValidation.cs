/*
 * Three validation scopes for a node: none, only the node itself, or all.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	public enum NodeValidation
	{
		None,
		OnlySelf,
		All
	}
}
