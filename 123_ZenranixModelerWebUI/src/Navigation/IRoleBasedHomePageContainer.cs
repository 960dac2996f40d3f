using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Navigation
{
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Security;

	/// <summary>
	/// Container of home pages keyed by user role. CreateNewRoleBasedHomePage makes an entry for
	/// the given role; callers should avoid a second entry for the same role.
	/// </summary>
	public interface IRoleBasedHomePageContainer<TContainer, TDocument> : IHasContext
		where TContainer : IRoleBasedHomePage<TDocument>
		where TDocument : ISecuredDocument
	{
		/// <summary>
		/// Gets the name.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the role based home pages.
		/// </summary>
		IList<TContainer> RoleBasedHomePages { get; }

		/// <summary>
		/// Adds new role based home page.
		/// </summary>
		TContainer CreateNewRoleBasedHomePage(UserRoleIdentifier identifier);
	}
}
