using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Experimental
{
	[RegisterAll]
	public interface IExperimentalOption
	{
		/// <summary>
		/// The feature this option switches; its controls are grouped under Group.
		/// </summary>
		ExperimentalFeature ExperimentalFeature { get; }

		string Group { get; }

		string Name { get; }

		/// <summary>
		/// Whether the option is offered (on the preferences' New features tab).
		/// </summary>
		bool IsAvailable { get; }

		/// <summary>
		/// Adds this option's controls to the group; UpdateSettings writes their values back.
		/// </summary>
		void CollectControls(IGroup group);
		void Init();
		void UpdateSettings();
	}
}
