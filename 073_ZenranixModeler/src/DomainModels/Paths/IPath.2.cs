/*
 * Minimal path contract: a path is described only by its sequence of IIdentifier values.
 */
namespace Zenranix.Modeler.DomainModels.Paths
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;
	using System.Collections.Generic;

	/// <summary>
	/// Interface IPath
	/// </summary>
	public interface IPath
	{
		IEnumerable<IIdentifier> Identifiers { get; }
	}
}
