/*
 * Two-way sync contract: copy object state into the model, or back.
 */
namespace Zenranix.Modeler.Integration
{
	public interface IViewModel
	{
		void UpdateModelFromObject();
		void UpdateObjectFromModel();
	}
}
