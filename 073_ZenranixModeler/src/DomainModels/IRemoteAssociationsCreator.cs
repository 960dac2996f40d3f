namespace Zenranix.Modeler.DomainModels
{
	using System.Collections.Generic;

	/// <summary>
	/// Interface IRemoteAssociationsCreator
	/// </summary>
	public interface IRemoteAssociationsCreator
	{
		/// <summary>
		/// Selects the and add remote associations.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <returns>The associations that were added.</returns>
		IEnumerable<AbstractAssociation> SelectAndAddRemoteAssociations(IEntity entity);

		/// <summary>
		/// Searches the associations on the entity and adds them all
		/// </summary>
		/// <param name="entity">The entity.</param>
		void AddAllRemoteAssociations(IEntity entity);
	}
}
