using System;

namespace Zenranix.Modeler.Common.Recommendations;

/// <summary>
/// On-canvas indicator recommendations provider implementation.
/// </summary>
public interface IOnCanvasIndicatorRecommendationsProvider
{
    /// <summary>
    /// The event that indicates a "show recommendations" change request.
    /// </summary>
    event Action<IDocumentObject> ShowRecommendationsRequested;

    /// <summary>
    /// Indicates whether the recommendation should be shown in the editor.
    /// </summary>
    bool ShowRecommendationsInEditor { get; }

    /// <summary>
    /// Gets the number of recommendations for an object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>The number of recommendations.</returns>
    int GetRecommendationsCount(IDocumentObject obj);

    /// <summary>
    /// Goes to the object's recommendations.
    /// </summary>
    /// <param name="obj">The object.</param>
    void GoToRecommendationsFor(IDocumentObject obj);
}
