namespace Zenranix.Modeler.DomainModels
{
	using System.Collections.Generic;

	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Interface IRemoteAssociationsCreatorUI
	/// </summary>
	public interface IRemoteAssociationsCreatorUI
	{
		/// <summary>
		/// The user selects which of the remote (schema) associations he wants to add
		/// </summary>
		/// <param name="viewModels">The view models.</param>
		SelectorResult<IList<RemoteAssociationInfo>> SelectSchemaAssociations(IEnumerable<RemoteAssociationInfo> viewModels);
	}
}
