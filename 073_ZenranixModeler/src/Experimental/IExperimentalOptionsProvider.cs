/*
 * Contract for an experimental options source: Init, add controls to a UI group, then update
 * settings.
 */
namespace Zenranix.Modeler.Experimental
{
	using Zenranix.Modeler.UIFramework;

	public interface IExperimentalOptionsProvider
	{
		bool HasOptions { get; }

		void Init();

		void CollectExperimentalOptionsControls(IGroup group);

		void UpdateSettings();
	}
}
