using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Navigation
{
	using Zenranix.Modeler.Security;

	/// <summary>
	/// Home page for one user role; Document may be null when no page is chosen.
	/// </summary>
	public interface IRoleBasedHomePage<TDocument> where TDocument : ISecuredDocument
	{
		/// <summary>
		/// Gets the home page.
		/// </summary>
		[CanBeNull]
		TDocument Document { get; set; }

		/// <summary>
		/// Gets the user role id.
		/// </summary>
		UserRoleIdentifier UserRoleId { get; }
	}
}
