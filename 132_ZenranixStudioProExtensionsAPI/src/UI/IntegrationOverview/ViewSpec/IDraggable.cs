using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec
{
	/// <summary>
	/// Represents an element that can be dragged onto the app.
	/// </summary>
	public interface IDraggable
	{
		/// <summary>
		/// Gets a description of the element.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Determines whether the specified drop target can handle the element or not.
		/// </summary>
		/// <param name="dropTarget">The model element that the element was dropped onto.</param>
		/// <returns>true if the drop target can handle element; otherwise false.</returns>
		bool CanHandle(IAbstractUnit dropTarget);

		/// <summary>
		/// Handles the dropping of a element onto a deployment node.
		/// </summary>
		/// <param name="dropTarget">The model element that the element was dropped onto.</param>
		/// <param name="dropEventArgs">Information about the drop event.</param>
		void OnDrop(IAbstractUnit dropTarget, DropEventArgs dropEventArgs);
	}
}
