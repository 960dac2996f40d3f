namespace Zenranix.Modeler.WebUI.Tools
{
	/// <summary>
	/// Publishes changes of a module to the app store.
	/// </summary>
	public interface IModuleUpdater
	{
		/// <summary>
		/// Updates an existing module in the appstore, with the same appstoreId as the package
		/// in our model.
		/// </summary>
		/// <param name="packagedId">The local identifier of the Zenranix module</param>
		/// <param name="appstoreId">The internal AppStore identifier of this module, can be different from the packagedId</param>
		/// <param name="description">A description that describes the changes that we update with. Will show up as 'Product Notes'</param>
		void UpdateModule(int packagedId, string appstoreId, string description);
	}
}
