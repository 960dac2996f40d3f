using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DatabaseConnector.BuildExtension
{
	/// <summary>
	/// Model operations used when swapping database connector activities for connector Java action
	/// calls.
	/// </summary>
	public interface IModelGenerator
	{
		/// <summary>
		/// Removes given documents from model and project. Assumes documents to be in project.
		/// </summary>
		public void RemoveDocumentsFromModel(IModel aModel, List<IDocument> aDocuments);

		/// <summary>
		/// Replaces database connector activity with Java action
		/// </summary>
		/// <param name="aModel">Mx model instance</param>
		public void ReplaceAllDatabaseActivityWithJavaActions(IModel aModel, List<IDocument> allDatabaseConnectionDocuments);

		/// <summary>
		/// Checks presence of Database Connector module and JavaActions to call
		/// </summary>
		/// <param name="aModel">Mx model instance</param>
		public void CheckPresenceOfDatabaseConnectorModuleAndJavaAction(IModel aModel);

	}
}
