using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Services
{
	/// <summary>
	/// Provides access to Zenranix Studio Pro document viewing capabilities.
	/// </summary>
	public interface IDocumentViewService
	{
		/// <summary>
		/// Opens the specified document in Zenranix Studio Pro.
		/// </summary>
		/// <param name="document">The document object that can be found on the selection provider or application.</param>
		void EditDocument(IDocument document);
		/// <summary>
		/// Opens the domain model of the specified entity in Zenranix Studio Pro, focusing on the entity.
		/// </summary>
		/// <param name="entity">The entity object that can be found on the selection provider or application.</param>
		void EditDomainModel(IEntity entity);
	}
}
