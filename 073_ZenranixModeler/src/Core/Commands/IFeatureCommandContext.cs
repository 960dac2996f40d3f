using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.Commands
{
	/// <summary>
	/// What a feature command is executed for: where the operation was started and how it runs.
	/// </summary>
	public interface IFeatureCommandContext
	{
		RevOperationSource Source { get; }

		PullMode PullMode { get; set; }

		bool SilentMode { get; }

		void SetSilentMode();
	}
}
