/*
 * Developer settings: a dev mode flag, plus an optional impersonated version and an optional
 * overridden DtapEnvironment.
 */
namespace Zenranix.Modeler.Main
{
	using Zenranix.Common;
	using Zenranix.Modeler.Utility;
	using Utility;

	public interface IDevSettingsProvider
	{
		bool IsDevModeEnabled { get; }
		Option<string> ImpersonatedVersion { get; }
		Option<DtapEnvironment> OverriddenDtapEnvironment { get; }
	}
}
