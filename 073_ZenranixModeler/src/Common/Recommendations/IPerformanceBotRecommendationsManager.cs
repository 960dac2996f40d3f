using System;

namespace Zenranix.Modeler.Common.Recommendations
{
	/// <summary>
	/// This interface was created to decouple dependencies between the projects.
	/// </summary>
	public interface IPerformanceBotRecommendationsManager
	{

		/// <summary>
		///	Get number of performance recommendations for a document object.	
		/// </summary>
		int GetRecommendationsCount(IDocumentObject obj);

		/// <summary>
		///	Go to the list of recommendations for a document object, if any exist.	
		/// </summary>
		void GoToRecommendationsFor(IDocumentObject obj);

		/// <summary>
		/// This event is fired when the user is requesting to see recommendations for an element where showing in editor is enabled
		/// </summary>
		event Action<IDocumentObject> ShowRecommendationsRequested;

		/// <summary>
		/// Gets whether we should be showing recommendations in the editor or not.
		/// </summary>
		bool ShowRecommendationsInEditor { get; }
	}
}
