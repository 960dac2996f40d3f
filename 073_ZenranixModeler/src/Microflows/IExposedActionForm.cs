/*
 * Registered form part that adds controls for a Microflow to a group, and reports its name, weight
 * and visibility.
 */
namespace Zenranix.Modeler.Microflows
{
	using Zenranix.Modeler.UIFramework;
	using Utility;

	[RegisterAll]
	public interface IExposedActionForm
	{
		string Name { get; }
		float Weight { get; }
		bool IsVisible { get; }

		void CollectControls(Microflow element, IGroup group, IUIFrameworkForm form);
	}
}
